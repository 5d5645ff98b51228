/*
 * Options screen that applies each control's change at once to screen, quality or audio settings
 * and copies it into an OptionsSave, which the save button writes as JSON. OnEnable snapshots
 * current settings, registers listeners, fills the resolution list and then loads the file, so
 * values set by loading pass through the same listeners.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class OptionsMenu : MonoBehaviour
{
    public Toggle fullScreenToggle;
    public Dropdown TextureQualityDropdown;
    public Dropdown vSyncDropdown;
    public Dropdown antiAlliasingDropdown;
    public Dropdown resolutionDropdown;
    public Dropdown GraphicsQuality;

    public Slider musicVolume;

    public OptionsSave optionSave;
    public Button SaveChanges;
    public AudioSource MasterSound;

    public Resolution[] resolutions;

    private void OnEnable()
    {
        // Starts from the settings in use, so saving keeps those the player leaves untouched.
        optionSave = new OptionsSave { FullScreen = Screen.fullScreen, TextureQuality = QualitySettings.masterTextureLimit,
            vSync = QualitySettings.vSyncCount, antiAliasing = QualitySettings.antiAliasing, resolutionIndex = resolutionDropdown.value,
            musicVolume = AudioListener.volume, GraphicsLevel = QualitySettings.GetQualityLevel() };   // INSTANCIATING OPTION SAVE
        

        // Listeners are added before LoadSettings runs, so values it puts into the controls are
        // applied through these handlers when they change a control.
        fullScreenToggle.onValueChanged.AddListener(delegate { OnFullScreenToggle(); } );       // ADDING DELLEGATE ON FULLSCREEN
        TextureQualityDropdown.onValueChanged.AddListener(delegate { OnTextureQualityChange(); });   // ADDING A DELLEGATE FUCNTION ON DROPDONE
        vSyncDropdown.onValueChanged.AddListener(delegate { OnVSyncChange(); });
        antiAlliasingDropdown.onValueChanged.AddListener(delegate { OnAAChange(); });
        resolutionDropdown.onValueChanged.AddListener(delegate { OnResolutionChange(); });
        musicVolume.onValueChanged.AddListener(delegate { OnMusicVoChange(); });
        SaveChanges.onClick.AddListener(delegate { SaveSettings(); });
        GraphicsQuality.onValueChanged.AddListener(delegate { OnGraphicsChange(); });

        fullScreenToggle.isOn = Screen.fullScreen;              // SAVING FULL SCREEN

        // The dropdown index is used directly as an index into this array, so a saved
        // resolutionIndex matches only while the platform reports the same list in the same order.
        resolutions = Screen.resolutions;                       // SAVING IN ARRAY ALL AVAILIBLE RESOLTIONS
        resolutionDropdown.options.Clear();                     // CLEARING OPTIONS ADDED ON AN EARLIER ENABLE
        foreach(Resolution resolution in resolutions)           // FOREACH OF ARRAY 
        {
            resolutionDropdown.options.Add(new Dropdown.OptionData(resolution.ToString()));   //ADD TO DROPDOWN MENU OPTION DATA OF RESOLUTION TO STRING
        }

        LoadSettings();              // LOAD SAVED SETTINGS
    }

    public void OnFullScreenToggle()
    {
        optionSave.FullScreen = Screen.fullScreen = fullScreenToggle.isOn;          // APPLICATION -> IN OPTIONS SAVE FOLD -> SET VALUE TO BE SAVE
    }




    public void OnTextureQualityChange()
    {
        // The dropdown index becomes the texture limit as is: 0 is full resolution, 1 half.
        QualitySettings.masterTextureLimit = optionSave.TextureQuality = TextureQualityDropdown.value;  
    }

    public void OnVSyncChange()
    {
        QualitySettings.vSyncCount = optionSave.vSync = vSyncDropdown.value;
    }

    public void OnAAChange()
    {
        // Index i becomes 2^i samples: 0, 1, 2, 3 give 1, 2, 4, 8; LoadSettings reverses it with a
        // base-2 log.
        QualitySettings.antiAliasing =  optionSave.antiAliasing = (int)Mathf.Pow(2 ,antiAlliasingDropdown.value ); 
    }

    public void OnResolutionChange()
    {
        // Keeps the current full-screen state while changing size.
        Screen.SetResolution(resolutions[resolutionDropdown.value].width, resolutions[resolutionDropdown.value].height, Screen.fullScreen);
        optionSave.resolutionIndex = resolutionDropdown.value;
    }

    public void OnMusicVoChange()
    {
        AudioListener.volume = optionSave.musicVolume = musicVolume.value;
    }
    public void OnGraphicsChange()
    {
        QualitySettings.SetQualityLevel(GraphicsQuality.value);
        optionSave.GraphicsLevel = GraphicsQuality.value;
        
    }

    public void SaveSettings()
    {
        string json = JsonUtility.ToJson(optionSave, true);                                         // SAVE JASON AS TEXT STRING
        // Pretty-printed JSON goes to persistentDataPath, replacing any earlier file.
        File.WriteAllText(Application.persistentDataPath + "/Game Settings.json", json);            // WRITE TEXT STRING IN FILE
    }

    public void LoadSettings()
    {
        // Without a file the snapshot from OnEnable stays and the controls keep their values.
        if (!File.Exists(Application.persistentDataPath + "/Game Settings.json"))
        {
            return;
        }

        optionSave = JsonUtility.FromJson<OptionsSave>(File.ReadAllText(Application.persistentDataPath + "/Game Settings.json"));  // LOAD SAVED JSON AND SERIALIZED DATA

        musicVolume.value = optionSave.musicVolume;
        TextureQualityDropdown.value = optionSave.TextureQuality;
        vSyncDropdown.value = optionSave.vSync;
        antiAlliasingDropdown.value = (int)Mathf.Log(optionSave.antiAliasing, 2);
        fullScreenToggle.isOn = optionSave.FullScreen;
        resolutionDropdown.value = optionSave.resolutionIndex;
        GraphicsQuality.value = optionSave.GraphicsLevel;
        
              

        // The option list was rebuilt in OnEnable, so the caption is refreshed to show the chosen
        // entry.
        resolutionDropdown.RefreshShownValue();
    }

}
