/*
 * Drives the Preloader and Menu scenes through scripted steps and checks fades, buttons, options
 * and music. Most tests start with OpenMenu, which presses Return and waits so the menu buttons
 * exist before any click. The options tests save settings into the data folder that SceneTest
 * gives each test. After Engine.Reset, they check that reopening the options reads those settings
 * back into the controls and into QualitySettings, Screen and AudioListener.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTest : SceneTest
{
    static void OpenMenu()
    {
        Engine.Load("Menu");
        // The buttons appear 0.15 s after Return, as the panel test shows, so a 0.2 s wait leaves
        // them ready for a click.
        Run("Return", "wait 0.2");
    }

    [Fact]
    public void PreloaderFadesThenLoadsTheMenu()
    {
        Engine.Load("Preloader");
        var fader = Find<CanvasGroup>("Fader");
        Run("wait 2");
        // The fader is near half at 2 s, clear at 3 s and near half again at 4 s.
        Assert.InRange(fader.alpha, 0.4f, 0.6f);
        Run("wait 1");
        Assert.Equal(0, fader.alpha);
        Run("wait 1");
        Assert.InRange(fader.alpha, 0.4f, 0.6f);
        Run("wait 0.5");
        var progress = new List<float>();
        var shown = "";
        // Stops once the scene leaves Preloader or after 60 frames; the slider is read only on
        // frames where it exists.
        for (var i = 0; i < 60 && Engine.scene == "Preloader"; i++, Run(""))
            if (Find<Slider>("LoadingSlider") is var slider && slider)
            {
                progress.Add(slider.value);
                shown = Find<Text>("Percentage").text + " " + Find<Text>("LoadingText").text;
            }
        // The list equals its own distinct, sorted copy only if each reading is larger than the
        // one before it.
        Assert.Equal(progress.Distinct().OrderBy(v => v), progress);
        // There must be more than five readings, ending at exactly 1, with "100 % Done !" shown
        // last.
        Assert.Equal((true, 1, "100 % Done !"), (progress.Count > 5, progress.Last(), shown));
        Assert.Equal("Menu", Engine.scene);
        Assert.NotNull(Find<AnyKeyPress>("Title"));
    }

    [Fact]
    public void ReturnShowsThePanelWhichWidensThenTheButtons()
    {
        Engine.Load("Menu");
        Run("wait 0.1", "Return");
        var panel = Find<Image>("Panel");
        Assert.Null(Find<Text>("Text"));
        Assert.Equal(150, panel.rectTransform.rect.width);
        Assert.Null(Find<Button>("NewGame"));
        Run("wait 0.15");
        Assert.Equal(600, panel.rectTransform.rect.width);
        Assert.NotNull(Find<Button>("NewGame"));
    }

    [Fact]
    public void ContinueLoadsTheLevelOnlyWithASaveFile()
    {
        OpenMenu();
        Assert.False(Find<Button>("Continue").interactable);
        // A Continue button that is not interactable ignores the click, so 5 s later the scene is
        // still Menu.
        Run("click Continue", "wait 5");
        Assert.Equal("Menu", Engine.scene);
        File.WriteAllText(Application.persistentDataPath + "/File.sav", "");
        // One frame after the save file appears, Continue must be interactable.
        Run("");
        Assert.True(Find<Button>("Continue").interactable);
        Run("click Continue", "wait 1.5");
        Assert.Equal("Level", Engine.scene);
    }

    [Fact]
    public void NewGameFadesFromTheClickThenLoadsTheLevel()
    {
        OpenMenu();
        // Waiting 5 s before the click shows that the fade is timed from the click and not from
        // the scene load.
        Run("wait 5", "click NewGame", "wait 0.5");
        Assert.InRange(Find<CanvasGroup>("Fader").alpha, 0.4f, 0.6f);
        Run("wait 1");
        Assert.Equal("Level", Engine.scene);
    }

    [Fact]
    public void QuitQuits()
    {
        OpenMenu();
        Run("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void OptionsApplyEachSettingAndLoadThemBack()
    {
        OpenMenu();
        Assert.Null(Find<Toggle>("FullScreen"));
        Run("click Options", "set FullScreen false", "set TextureQuality 1", "set VSync 2", "set AntiAliasing 2",
            "set Resolution 1", "set MusicVolume 0.5", "set GraphicsQuality 4");
        AssertApplied();
        Run("click SaveChanges");
        Assert.True(File.Exists(Application.persistentDataPath + "/Game Settings.json"));

        // After Engine.Reset, the reopened options must show these values again, read from Game
        // Settings.json.
        Engine.Reset();
        OpenMenu();
        Run("click Options");
        AssertApplied();
        Assert.False(Find<Toggle>("FullScreen").isOn);
        Assert.Equal(new[] { 1, 2, 2, 1, 4 }, new[] { "TextureQuality", "VSync", "AntiAliasing", "Resolution", "GraphicsQuality" }.Select(n => Find<Dropdown>(n).value));
        Assert.Equal(0.5f, Find<Slider>("MusicVolume").value);
    }

    [Fact]
    public void OptionsOpenedAgainListEachResolutionOnceAndSaveTheSettingsLeftUntouched()
    {
        OpenMenu();
        Run("click Options", "set VSync 1");
        // As the panel's back button would.
        Find<OptionsMenu>("OptionsPanel").gameObject.SetActive(false);
        Run("click Options", "click SaveChanges");
        // Opening the options twice must not list the resolutions twice.
        Assert.Equal(Screen.resolutions.Length, Find<Dropdown>("Resolution").options.Count);

        Engine.Reset();
        OpenMenu();
        Run("click Options");
        // Only VSync was set, yet the save must keep vSyncCount at 1 and the volume at 1.
        Assert.Equal((1, 1f), (QualitySettings.vSyncCount, AudioListener.volume));
    }

    /// <summary>
    /// Resolution option 1 is the stub's second mode, 1280 by 720, and AntiAliasing option 2 gives
    /// 4 samples; TextureQuality, VSync and GraphicsQuality take their index as it is.
    /// </summary>
    static void AssertApplied()
    {
        Assert.False(Screen.fullScreen);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.Equal((1, 2, 4, 4), (QualitySettings.masterTextureLimit, QualitySettings.vSyncCount, QualitySettings.antiAliasing, QualitySettings.GetQualityLevel()));
        Assert.Equal(0.5f, AudioListener.volume);
    }

    [Fact]
    public void MusicPlaysStepsWithBackspaceAndMovesOnWhenAClipEnds()
    {
        Engine.Load("Menu");
        Run("");
        var source = Find<AudioSource>("Music");
        var clips = new List<string> { source.clip.name };
        foreach (var step in new[] { "Backspace", "", "Backspace", "", "Backspace", "", "Backspace" })
        {
            Run(step);
            clips.Add(source.clip.name);
        }
        // Backspace moves to the next track at once and wraps from Track 3 to Track 1; empty steps
        // change nothing.
        Assert.Equal(new[] { "Track 1", "Track 2", "Track 2", "Track 3", "Track 3", "Track 1", "Track 1", "Track 2" }, clips);
        Run("wait 5.1");
        Assert.True(source.isPlaying);
    }
}
