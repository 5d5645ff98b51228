/// <summary>
/// Plain field bag that OptionsMenu fills, writes to JSON and loads back.
/// </summary>
public class OptionsSave
{
    public bool FullScreen;
    public int TextureQuality;
    public int vSync;
    public int antiAliasing;
    public int resolutionIndex;
    public float musicVolume;
    public int GraphicsLevel;
}
