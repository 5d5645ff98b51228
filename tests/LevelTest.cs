/*
 * Plays the Level scene through scripted input steps and checks what the player does and sees. The
 * constructor loads the scene and lets 0.1 s pass, so each test starts with the player at the
 * origin and facing +z. Steps go through SceneTest.Run one at a time, and Find looks objects up by
 * name. Several tests expect null from Find for an object that is hidden or removed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTest : SceneTest
{
    public LevelTest()
    {
        Engine.Load("Level");
        Run("wait 0.1");
    }

    static Transform Player => Find<PlayerControls>("Player").transform;
    static Text Interaction => Find<Text>("InteractionText");
    static string Info => Find<Text>("InfoText").text;

    [Fact]
    public void PlayerWalksRunsSneaksLooksJumpsStepsAndFreesTheCursor()
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        try { Run("wait 3 W"); }
        finally { Console.SetOut(stdout); }
        var steps = output.ToString().Split('\n').Where(l => l.StartsWith("Player plays Step")).ToList();
        // A step every 5 / (6 + 6) s from the first frame.
        Assert.Equal(8, steps.Count);
        // Each pair of consecutive step sounds must differ, so no clip plays twice in a row.
        Assert.DoesNotContain(steps.Zip(steps.Skip(1)), pair => pair.First == pair.Second);
        // Walking covers 6 units a second, 18 in 3 s; then LeftShift adds 8 in 1 s (to 26) and
        // LeftAlt adds 4 (to 30).
        Assert.Equal(18, Player.position.z, 1);
        Run("wait 1 W LeftShift");
        Assert.Equal(26, Player.position.z, 1);
        Run("wait 1 W LeftAlt");
        Assert.Equal(30, Player.position.z, 1);

        // 45 mouse units turn the player a quarter turn to face +x, and the camera's pitch stops
        // at 75 degrees down.
        Run("mouse 45 0", "mouse 0 -100");
        Assert.Equal(1, Player.forward.x, 3);
        Assert.Equal(-Math.Sin(75 * Math.PI / 180), Player.Find("MainCam").forward.y, 3);

        // A second Space in the air does not jump again; the jump lasts as at the physics rate,
        // 22 steps of 0.02 s.
        Run("Space");
        // Timed from the first Space, so the second Space, 0.1 s later, comes while the player is
        // in the air.
        var start = Time.time;
        Run("wait 0.1", "Space");
        var peak = 0f;
        // Takes one empty step at a time until the player is back at y = 0, at most 60 steps, and
        // keeps the highest y seen.
        for (var i = 0; i < 60 && Player.position.y > 0; i++, Run("")) peak = Math.Max(peak, Player.position.y);
        Assert.InRange(peak, 0.5f, 1f);
        Assert.InRange(Time.time - start, 0.42f, 0.48f);
        Assert.True(Find<CharacterController>("Player").isGrounded);

        Run("Escape", "");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Run("Mouse0", "");
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void FTurnsTheFlashlightOffThenOn()
    {
        Run("F");
        // Find gives null for the flashlight's renderer while the light is off.
        Assert.Null(Find<Renderer>("Flashlight"));
        Run("", "F");
        Assert.NotNull(Find<Renderer>("Flashlight"));
    }

    [Fact]
    public void ChestOpensWhenFacedThenTheKeyIsPicked()
    {
        // 0.8 s of walking at 6 units a second is 4.8 units, where the open prompt must show.
        Run("wait 0.8 W", "wait 3");
        Assert.Equal("(E) To Open", Interaction.text);
        // Turned a quarter away from the chest, E neither opens it nor leaves the prompt enabled.
        Run("mouse 45 0", "wait 2.6", "E");
        Assert.False(Interaction.enabled);
        Assert.False(Find<Animation>("Chest").isPlaying);

        Run("mouse -45 0", "E");
        Assert.True(Find<Animation>("Chest").isPlaying);
        Assert.Equal("Chest Opened", Info);
        Assert.NotNull(Find<Renderer>("Key"));
        Run("wait 2.6");
        Assert.Equal("(E) Pick Key", Interaction.text);
        Run("E");
        Assert.Null(Find<Renderer>("Key"));
        Assert.Equal("You Picked a Key", Info);
    }

    [Fact]
    public void AxeIsPickedIntoTheWeaponHolderOnlyWhenFaced()
    {
        // 2.4 s of walking is 14.4 units; turned a quarter away, E leaves the axe without a parent
        // and the prompt off.
        Run("wait 2.4 W", "mouse 45 0", "E");
        var axe = Find<Renderer>("Axe").transform;
        Assert.Null(axe.parent);
        Assert.False(Interaction.enabled);

        Run("mouse -45 0");
        Assert.Equal("(E) Pick Axe", Interaction.text);
        // Another 0.5 s of walking must keep the axe's prompt showing.
        Run("wait 0.5 W");
        Assert.Equal("(E) Pick Axe", Interaction.text);
        Run("E");
        Assert.Equal(Player.Find("MainCam").Find("WeaponHolder"), axe.parent);
        // Picking the axe parents it to the camera's WeaponHolder with no offset and no turn.
        Assert.Equal((Vector3.zero, Quaternion.identity), (axe.localPosition, axe.localRotation));
        Assert.Equal("You Picked An Axe", Info);
    }

    [Fact]
    public void PReturnsToTheSpawnPointOnceInTheCooldown()
    {
        // After 1 s of walking (6 units), P returns the player to the origin; the second P comes
        // 0.5 s later, inside the cooldown, so the player keeps the 3 units walked since.
        Run("wait 1 W", "P");
        Assert.Equal(Vector3.zero, Player.position);
        Run("wait 0.5 W", "P");
        Assert.Equal(3, Player.position.z, 1);
    }

    [Fact]
    public void ConsoleCommands()
    {
        foreach (var (command, check) in new (string, Func<bool>)[]
        {
            ("NoFog", () => !RenderSettings.fog), ("SetFog", () => RenderSettings.fog),
            ("Give_Light", () => RenderSettings.ambientIntensity == 5), ("Less_Light", () => RenderSettings.ambientIntensity == 0.2f),
        })
        {
            // RightShift with Return opens the console with an empty field and a time scale of 0,
            // so game time stands still while typing.
            Run("", "RightShift Return");
            Assert.Equal(("", 0), (Engine.textField, Time.timeScale));
            Run("type " + command, "Return", "");
            Assert.True(check(), command);
            // A null field means no text field was drawn after the command ran.
            Assert.Null(Engine.textField);
        }

        // SS asks for a value instead of closing the console; Fly is not a command, and QQQ quits.
        Run("RightShift Return", "type SS", "Return", "");
        Assert.Equal("Enter FOV", Engine.textField);
        Run("RightShift Return", "", "RightShift Return", "type Fly", "Return", "");
        Assert.Equal("Command Unknown, Try Another Command", Engine.textField);
        Run("RightShift Return", "", "RightShift Return", "type QQQ", "Return");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SkeletonShowsOnEnteringItsTriggerForTenSeconds()
    {
        // 5.4 s of walking (32.4 units) stays short of the skeleton's trigger, and 0.2 s more
        // (33.6) enters it; the skeleton is still shown 9.7 s later and gone 0.2 s after that.
        Run("wait 5.4 W");
        Assert.Null(Find<Renderer>("Skeleton"));
        Run("wait 0.2 W", "wait 9.7");
        Assert.NotNull(Find<Renderer>("Skeleton"));
        Run("wait 0.2");
        Assert.Null(Find<Renderer>("Skeleton"));
    }

    [Fact]
    public void SkyboxRotatesFiveDegreesASecond()
    {
        Run("wait 2");
        // The assertion uses exact equality, so the rotation must be set from Time.time at 5
        // degrees a second.
        Assert.Equal(5 * Time.time, RenderSettings.skybox.GetFloat("_Rotation"));
    }
}
