// The game's scenes, built in code as Unity's scene files would hold them; clips, shaders and
// materials are blank placeholders with names.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Engine.Load destroys every existing object and then calls the builder, so each builder
        // starts from an empty scene. These keys are also the names the nextScene fields give.
        Engine.scenes["Preloader"] = BuildPreloader;
        Engine.scenes["Menu"] = BuildMenu;
        Engine.scenes["Level"] = BuildLevel;
        Engine.scenes["Wheel"] = BuildWheel;
    }

    static void BuildPreloader()
    {
        Make("Fader").AddComponent<CanvasGroup>();
        var preloader = Make("Preloader").AddComponent<Preloader>();
        // The object goes in slider and its Slider component in TheSlider. The object is
        // deactivated right after, so it starts hidden.
        preloader.slider = Make("LoadingSlider");
        preloader.TheSlider = preloader.slider.AddComponent<Slider>();
        preloader.slider.SetActive(false);
        preloader.pourentage = Label("Percentage", "");
        preloader.LoadingText = Label("LoadingText", "");
        // Engine.Load throws for a name that is not registered in Register.
        preloader.nextScene = "Menu";
    }

    static void BuildMenu()
    {
        Make("Fader").AddComponent<CanvasGroup>().alpha = 0;
        var title = Make("Title").AddComponent<AnyKeyPress>();
        title.PressText = Make("PressText");
        // The prompt is a child of PressText, so deactivating PressText hides it too.
        title.TheText = Label("Text", "Press Enter", title.PressText.transform);
        title.Panel = Make("Panel");
        title.MenuPanel = title.Panel.AddComponent<Image>();
        title.MenuPanel.rectTransform.sizeDelta = new Vector2(100, 400);
        title.ButtonsHolder = Make("Buttons", title.Panel.transform);

        var menu = Make("ButtonsManager").AddComponent<ButtonsManager>();
        // The manager gets the very objects the title built, so both scripts act on one panel and
        // one button holder.
        menu.Panel = title.Panel;
        menu.ButtonsHolder = title.ButtonsHolder;
        menu.nextScene = "Level";
        // Buttons are wired in code, and their object names are what the host's click step looks
        // up, as in "click NewGame".
        menu.ContinueGame = Make("Continue", menu.ButtonsHolder.transform).AddComponent<Button>();
        menu.ContinueGame.onClick.AddListener(menu.Continue);
        Make("NewGame", menu.ButtonsHolder.transform).AddComponent<Button>().onClick.AddListener(() => menu.NewGame("Level"));
        Make("Options", menu.ButtonsHolder.transform).AddComponent<Button>().onClick.AddListener(menu.Option);
        Make("Quit", menu.ButtonsHolder.transform).AddComponent<Button>().onClick.AddListener(menu.QuitGame);
        menu.slider = Make("LoadingSlider");
        menu.slider.AddComponent<Slider>();
        menu.pourentage = Label("Percentage", "");
        menu.LoadingText = Label("LoadingText", "");

        var music = Make("Music");
        music.AddComponent<AudioSource>();
        // The three clips last 5, 6 and 7 seconds.
        music.AddComponent<MusicHandler>().backgroundMusic = new[] { Clip("Track 1", 5), Clip("Track 2", 6), Clip("Track 3", 7) };

        menu.OptionsPanel = Make("OptionsPanel");
        var panel = menu.OptionsPanel.transform;
        var options = menu.OptionsPanel.AddComponent<OptionsMenu>();
        options.fullScreenToggle = Make("FullScreen", panel).AddComponent<Toggle>();
        // Option order fixes the indices a dropdown's value means: TextureQuality 0 to 3, VSync 0
        // to 2, AntiAliasing 0 to 3, GraphicsQuality 0 to 5. Resolution gets none here.
        options.TextureQualityDropdown = Choice("TextureQuality", panel, "Full", "Half", "Quarter", "Eighth");
        options.vSyncDropdown = Choice("VSync", panel, "Off", "Every V Blank", "Every Second V Blank");
        options.antiAlliasingDropdown = Choice("AntiAliasing", panel, "Off", "2x", "4x", "8x");
        options.resolutionDropdown = Choice("Resolution", panel);
        options.GraphicsQuality = Choice("GraphicsQuality", panel, "Very Low", "Low", "Medium", "High", "Very High", "Ultra");
        options.musicVolume = Make("MusicVolume", panel).AddComponent<Slider>();
        options.musicVolume.value = 1;
        options.SaveChanges = Make("SaveChanges", panel).AddComponent<Button>();
        options.MasterSound = music.GetComponent<AudioSource>();

        // These are deactivated before the first frame, so behaviours under them, such as
        // OptionsMenu, get no Awake or OnEnable until activated, since Wake skips inactive
        // objects.
        foreach (var hidden in new[] { title.ButtonsHolder, title.Panel, menu.slider, menu.OptionsPanel }) hidden.SetActive(false);
    }

    static void BuildLevel()
    {
        // Engine.Load does not reset render settings, so fog and this skybox remain if another
        // scene is loaded later; only Engine.Reset clears them.
        RenderSettings.fog = true;
        RenderSettings.skybox = new Material(new Shader("Skybox/Procedural")) { name = "Sky" };
        Make("SkyBox").AddComponent<SkyBoxRotaion>();

        var player = Make("Player");
        player.tag = "Player";
        var controls = player.AddComponent<PlayerControls>();
        var manager = player.AddComponent<PlayerManager>();
        // The camera sits 1.6 above the player's origin and, as a child, moves and turns with it.
        var cam = Make("MainCam", player.transform, new Vector3(0, 1.6f, 0));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        controls.StepSounds = new[] { Clip("Step 1", 0.3f), Clip("Step 2", 0.3f), Clip("Step 3", 0.3f) };
        controls.jumpSound = Clip("Jump", 0.5f);
        controls.landingSound = Clip("Landing", 0.5f);
        // Set as Unity's serializer sets private serialized fields.
        foreach (var (field, value) in new[] { ("m_StepInterval", 5f), ("m_RunstepLenghten", 0.7f) })
            typeof(PlayerControls).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controls, value);

        // Flashlight and weapon holder are children of the camera, so they follow where the player
        // looks.
        manager.flashlight = Shown("Flashlight", cam.transform, new Vector3(0.3f, -0.2f, 0.3f));
        manager.WeaponHolder = Make("WeaponHolder", cam.transform, new Vector3(0.4f, -0.3f, 0.6f)).transform;
        manager.SpawnPoint = Make("SpawnPoint").transform;
        manager.TorchOn = Clip("Torch On", 0.2f);
        manager.TorchOff = Clip("Torch Off", 0.2f);
        manager.OpenChestSound = Clip("Chest Open", 1);
        var hud = Make("HUD").transform;
        manager.InteractionText = Label("InteractionText", "", hud);
        // It is disabled, so Show leaves it out until something enables it.
        manager.InteractionText.enabled = false;
        manager.InfoText = Label("InfoText", "", hud);

        // Along +Z from the spawn point: the chest with the key by it, the axe, the skeleton's trigger.
        var chest = Shown("Chest", null, new Vector3(0, 0, 10));
        chest.AddComponent<SphereCollider>().radius = 1;
        manager.ChestAnim = chest.AddComponent<Animation>();
        // The key is one unit to the side of the chest at z 10.
        manager.TheKey = Shown("Key", null, new Vector3(1, 0, 10));
        var axe = Shown("Axe", null, new Vector3(0, 0, 22));
        axe.tag = "Weapon";
        axe.AddComponent<SphereCollider>();
        var trigger = Make("SkeletonTrigger", null, new Vector3(0, 0, 35));
        var zone = trigger.AddComponent<SphereCollider>();
        // This trigger sphere of radius 2 is centred at z 35. The SkeletonAnim on the same object
        // holds the skeleton at z 40, which starts inactive.
        zone.isTrigger = true;
        zone.radius = 2;
        var skeleton = trigger.AddComponent<SkeletonAnim>();
        skeleton.Skeleton = Shown("Skeleton", null, new Vector3(0, 0, 40));
        skeleton.Skeleton.SetActive(false);
    }

    static void BuildWheel()
    {
        var wheel = Make("Wheel");
        wheel.AddComponent<Rigidbody>();
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 20;
        // Show prints this renderer's material name, plus _MotionAmount when it is not zero.
        controller.motionVectorRenderer = wheel.AddComponent<Renderer>();
        controller.motionVectorRenderer.material = new Material(new Shader("Hidden/Motion Vectors")) { name = "Motion Vectors" };
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var g = new GameObject(name);
        // The parent is set before localPosition, so the given position is relative to the parent,
        // or world when there is none: MainCam at (0, 1.6, 0) under a player at the origin ends at
        // world height 1.6.
        g.transform.parent = parent;
        g.transform.localPosition = position;
        return g;
    }

    static GameObject Shown(string name, Transform parent, Vector3 position)
    {
        var g = Make(name, parent, position);
        // Each material is named after its object, so Show's line carries that name.
        g.AddComponent<Renderer>().material = new Material(new Shader("Standard")) { name = name };
        return g;
    }

    static Text Label(string name, string text, Transform parent = null)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Dropdown Choice(string name, Transform parent, params string[] options)
    {
        var dropdown = Make(name, parent).AddComponent<Dropdown>();
        foreach (var option in options) dropdown.options.Add(new Dropdown.OptionData(option));
        return dropdown;
    }

    /// <summary>
    /// Samples are seconds times 44100, truncated, so 0.3 s gives 13230 and 5 s gives 220500.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 2, 44100, false);
}
