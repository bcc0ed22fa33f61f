/*
 * Runs xUnit checks on the scene the example host builds: every test calls Boot with a character
 * number, which resets the statics of src/ and the engine, captures console output and starts the
 * host, then sends text commands through Run, such as click, key, slide, hover, event and wait.
 * The static helpers read back what the player would meet: whether an object is active in the
 * hierarchy, the sprite name on an Image, whether a SpriteRenderer draws, the finish VideoPlayers
 * and the character clones under MovieParent. Sounds and the browser call are checked as lines in
 * the captured output.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// The statics of src/ outlive a scene load, so tests run one at a time and each boots afresh.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the scene that example/ builds with the host's commands and checks what the
// player would see and hear.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for every test, so each test reads only the output
    /// of its own boots.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    void Boot(int chara)
    {
        // The statics are set before Host.Start because the startup reads them; the number chosen
        // here decides which character and row the scene builds.
        NumberOfNowScript.SetNumber(chara);
        NumberOfNowScript.SetIsFirst(true);
        NumberOfNowScript.SetIsFinishingNow(false);
        LangSetting.langNumber = 0;
        // Sets DontDestroy's private static created field back to false through reflection, since
        // Engine.Clear does not reach the statics of src/.
        typeof(DontDestroy).GetField("created", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Engine.Clear();
        // Redirected before Host.Start so that the sound lines written during startup, such as the
        // one StartUpBuildsTheStoredCharacter checks, are captured.
        Console.SetOut(output);
        Host.Start();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    /// <summary>
    /// activeInHierarchy makes an object under a hidden parent count as hidden too.
    /// </summary>
    static bool Shown(string name) => Host.Find(name).activeInHierarchy;
    static string Image(string name) => Host.Find(name).GetComponent<Image>().sprite.name;
    /// <summary>
    /// Checks only whether the renderer draws, not whether its object is active.
    /// </summary>
    static bool Drawn(string name) => Host.Find(name).GetComponent<SpriteRenderer>().enabled;
    static VideoPlayer Video(int number) => Host.Find("Finish" + number).GetComponent<VideoPlayer>();
    static CharaManager Manager() => Host.Find("CharaManager").GetComponent<CharaManager>();
    static string[] Characters()
    {
        Transform parent = Host.Find("MovieParent").transform;
        // Child names in order; instantiated prefabs carry the "(Clone)" suffix, as in
        // "Chara3(Clone)".
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject.name).ToArray();
    }

    // The button and the sprite of one part agree.
    static void AssertPart(string part, bool on)
    {
        // A part is on when its button shows the "color" sprite and its sprite draws, and off when
        // the button shows "gray" and the sprite is hidden.
        Assert.Equal(on ? "color" : "gray", Image("Part" + part));
        Assert.Equal(on, Drawn("Sprite" + part));
    }

    [Fact]
    public void StartUpBuildsTheStoredCharacter()
    {
        Boot(3);
        Assert.Contains("BGM plays bgm", output.ToString());
        Assert.True(Shown("Row3"));
        Assert.False(Shown("Row0"));
        GiveIdPartsManager part = Host.Find("Part4-2").GetComponent<GiveIdPartsManager>();
        Assert.Equal((4, 2), (part.partsManagerId, part.partsId));
        Assert.False(Shown("FinishButton"));
        Assert.Equal(new[] { "Chara3(Clone)" }, Characters());
        Assert.True(Video(17).isPrepared);
    }

    [Fact]
    public void PartButtonsChangeRowAndPrefabTogether()
    {
        Boot(0);
        // Clicking Part0-1 twice leaves it on and Part0-0 off, so row 0 keeps one choice; row 3
        // takes 3-0 and 3-2 together, and a second click on 3-0 turns only that one off.
        Run("click Part0-1", "click Part0-1", "click Part3-0", "click Part3-2");
        Assert.Contains("TapSE plays tap", output.ToString());
        AssertPart("0-0", false);
        AssertPart("0-1", true);
        AssertPart("3-0", true);
        AssertPart("3-2", true);
        Run("click Part3-0");
        AssertPart("3-0", false);
        AssertPart("3-2", true);
    }

    [Fact]
    public void LinkedButtonForcesItsPartOnlyWhenAllowed()
    {
        Boot(0);
        Run("click Part4-2", "click Part4-1");
        AssertPart("4-2", true);
        AssertPart("4-1", true);
        // A second click on the linked button turns off Part4-2 together with itself.
        Run("click Part4-1");
        AssertPart("4-2", false);
        AssertPart("4-1", false);

        TmpGiveButtonId linked = Host.Find("Part4-1").GetComponent<TmpGiveButtonId>();
        // The flags are changed on the scene's component between clicks, so each following click
        // runs under the new settings.
        linked.doOnlyOn = false;
        linked.forceOn = true;
        Run("click Part4-1");
        AssertPart("4-2", true);

        linked.doOnlyOff = true;
        linked.forceOn = false;
        Run("click Part4-2", "click Part4-1");
        AssertPart("4-2", false);
    }

    [Fact]
    public void ResetReturnsPartsToDefaults()
    {
        Boot(0);
        Run("click Part0-2", "click Part3-1");
        // Group5 is hidden by hand to show that the reset brings it back as well as the parts.
        Host.Find("Group5").SetActive(false);
        Run("key R");
        Assert.True(Shown("Group5"));
        AssertPart("0-0", true);
        AssertPart("0-2", false);
        AssertPart("3-0", true);
        AssertPart("3-1", false);
    }

    [Fact]
    public void CharacterSwitchReloadsTheSceneWithTheNewCharacter()
    {
        Boot(0);
        Run("click SpeedMax", "click Part3-0");
        // References from before the switch are kept to check the state in which the old scene's
        // objects are left after the reload.
        GameObject oldRow = Host.Find("Row0"), oldPart = Host.Find("Part3-0"), oldSprite = Host.Find("Sprite0-0");
        Run("click Select2");
        Assert.False(oldRow.activeSelf);
        Assert.Equal("color", oldPart.GetComponent<Image>().sprite.name);
        // The old sprite's speed was raised by SpeedMax, yet it reads 1 after the switch.
        Assert.Equal(1f, oldSprite.GetComponent<Animator>().speed, 3);
        Assert.Equal(2, NumberOfNowScript.GetNumber());
        Assert.True(Shown("Row2"));
        Assert.False(Shown("Row0"));
        Assert.Equal(new[] { "Chara2(Clone)" }, Characters());
        // Exactly one BGM object after the reload shows that the object kept across the load is
        // not duplicated.
        Assert.Single(Engine.All(), o => o.name == "BGM");
        Assert.False(Video(0).isPrepared);
    }

    [Fact]
    public void SpeedFollowsSliderAndButtons()
    {
        Boot(0);
        Run("slide SpeedSlider 14");
        // Sprite5-3 and Sprite0-0 are both checked, so the speed is seen to reach more than one
        // sprite.
        Assert.Equal(2.1f, Host.Find("Sprite5-3").GetComponent<Animator>().speed, 3);
        (string command, float speed)[] steps = { ("click SpeedMax", 3.7f), ("click SpeedNormal", 1f), ("click SpeedDefault", 1.6f), ("key W", 1.7f), ("key S", 1.6f) };
        foreach ((string command, float speed) in steps)
        {
            Run(command);
            Assert.Equal(speed, Host.Find("Sprite0-0").GetComponent<Animator>().speed, 3);
        }
    }

    [Fact]
    public void SpeedKeysStepAtOnceAfter40FramesThenEvery20()
    {
        Boot(0);
        Slider slider = Host.Find("SpeedSlider").GetComponent<Slider>();
        // By the rule in the test's name, 61 frames of W step once at the press, once after 40
        // frames and once 20 later, three steps that end at 6; 40 frames of S give only the step
        // at the press, down to 5.
        Run("key W 61");
        Assert.Equal(6, slider.value);
        Run("key S 40");
        Assert.Equal(5, slider.value);
    }

    [Fact]
    public void FinishVideoFadesAroundPlaybackWithEffectsSilent()
    {
        Boot(0);
        // The animation event arrives after the finish has begun, so its effect sound must stay
        // silent; the finish also turns Part3-1 off.
        Run("click Part3-1", "key F", "event Sprite0-0 runSoundMethod 2");
        AssertPart("3-1", false);
        Assert.NotEqual(0, Host.Find("FadePanel").GetComponent<Image>().color.a);
        Assert.False(Shown("UI"));
        Assert.True(Shown("AlphaPanel"));
        Assert.DoesNotContain("SE plays se2", output.ToString());
        // After one wait the video is playing, and after four more it has stopped and the fade, UI
        // and AlphaPanel have returned to their state before the finish.
        Run("wait 1");
        Assert.True(Video(0).isPlaying);
        Run("wait 4");
        Assert.False(Video(0).isPlaying);
        Assert.Equal(0, Host.Find("FadePanel").GetComponent<Image>().color.a);
        Assert.True(Shown("UI"));
        Assert.False(Shown("AlphaPanel"));
        Assert.False(Shown("ShowUI"));
    }

    [Fact]
    public void FinishVideoFollowsCharacterAndParts()
    {
        (int chara, string[] parts, int video)[] cases =
        {
            (0, new string[0], 0), (5, new string[0], 5), (8, new string[0], 14), (11, new string[0], 17),
            (2, new string[0], 1), (2, new[] { "0-0" }, 2), (4, new string[0], 4), (4, new[] { "0-0" }, 3),
            (6, new string[0], 8), (6, new[] { "3-0" }, 9), (6, new[] { "3-0", "5-0" }, 7), (6, new[] { "5-0" }, 6),
            (12, new string[0], 12), (12, new[] { "3-0" }, 13), (12, new[] { "3-0", "5-0" }, 11), (12, new[] { "5-0" }, 10),
            (9, new string[0], 15), (9, new[] { "3-0" }, 16),
            (1, new[] { "2-1" }, 999), (3, new string[0], 999), (7, new string[0], 999), (10, new string[0], 999),
        };
        // Each case is the character, the parts clicked and the expected video number; for
        // character 6, no parts give 8, Part3-0 gives 9, 3-0 with 5-0 gives 7 and 5-0 alone gives
        // 6.
        foreach ((int chara, string[] parts, int video) in cases)
        {
            // Boot inside the loop gives every case a fresh scene, though the output writer keeps
            // growing.
            Boot(chara);
            Run(parts.Select(part => "click Part" + part).ToArray());
            Assert.Equal(video, CustomFinish.getFinishMovieNumber(Manager().giveIdManager));
            Assert.Equal(video != 999, Shown("FinishButton"));
            // 999 means no finish video: the button is hidden, pressing F leaves the UI up with
            // none of Finish0 to Finish17 playing, and the clicked parts stay on.
            if (video != 999) continue;
            Run("key F", "wait 1");
            Assert.True(Shown("UI"));
            Assert.DoesNotContain(Enumerable.Range(0, 18), i => Video(i).isPlaying);
            foreach (string part in parts) AssertPart(part, true);
        }
    }

    [Fact]
    public void ForcedPartsStayWhereTheyAreSet()
    {
        Boot(0);
        CharaManager manager = Manager();
        manager.changePartsForceOn(3, 1);
        // Forcing twice leaves the part on and forcing off twice leaves it off, so these calls set
        // a state rather than toggle it.
        manager.changePartsForceOn(3, 1);
        AssertPart("3-1", true);
        manager.changePartsForceOff(3, 1);
        manager.changePartsForceOff(3, 1);
        AssertPart("3-1", false);
    }

    [Fact]
    public void AnimationEventsPlayEffectSounds()
    {
        Boot(0);
        Run("event Sprite0-0 runSoundMethod 1");
        Assert.Contains("SE plays se1", output.ToString());
    }

    [Fact]
    public void LanguageSwitchesActiveLabelsOnly()
    {
        Boot(0);
        Run("click English");
        // CloseLabel keeps its Japanese image after the switch, which the test's name ties to only
        // active labels changing.
        Assert.Equal("Reset-ENG", Image("ResetLabel"));
        Assert.Equal("Close-JPN", Image("CloseLabel"));
        Run("click Japanese");
        Assert.Equal("Reset-JPN", Image("ResetLabel"));
    }

    [Fact]
    public void KeysOpenAndCloseMenusAndUI()
    {
        Boot(0);
        // C opens the config window; Space closes it and the menu together, and a second Space
        // reopens only the menu.
        Run("key C");
        Assert.True(Shown("ConfigWindow"));
        Run("key Space");
        Assert.False(Shown("ConfigWindow"));
        Assert.False(Shown("MenuPanel"));
        Assert.True(Shown("ClosedMenu"));
        Run("key Space");
        Assert.True(Shown("MenuPanel"));
        Assert.False(Shown("ClosedMenu"));
        Run("key Q");
        Assert.False(Shown("UI"));
        Run("key Q");
        Assert.True(Shown("UI"));
        // X adds a second Chara0 clone under MovieParent rather than replacing the first.
        Run("key X");
        Assert.Equal(new[] { "Chara0(Clone)", "Chara0(Clone)" }, Characters());
    }

    [Fact]
    public void HoverSwapsImages()
    {
        Boot(0);
        Run("hover OpenedMenu");
        Assert.Equal("OpenedMenu-off", Image("OpenedMenu"));
        Run("leave OpenedMenu");
        Assert.Equal("OpenedMenu-on", Image("OpenedMenu"));
        Run("hover OpenedMenu");
        // Reset called while hovered puts the "-on" image back without a leave event.
        Host.Find("OpenedMenu").GetComponent<HobberScript>().Reset();
        Assert.Equal("OpenedMenu-on", Image("OpenedMenu"));
    }

    [Fact]
    public void CreditsGoToTheBrowser()
    {
        Boot(0);
        Run("click Credits");
        Assert.Contains("OpenURL: https://credits.example/gamecredit02/", output.ToString());
    }

    [Fact]
    public void DebugLoaderAddsAndDropsThePrefab()
    {
        Boot(4);
        Run("click DebugSep");
        // The debug load puts the Chara0 clone after the stored character's clone.
        Assert.Equal(new[] { "Chara4(Clone)", "Chara0(Clone)" }, Characters());
        GameObject oldParent = Host.Find("MovieParent");
        Run("click DebugUnload");
        // The unload replaces MovieParent with a new object, which leaves only the stored
        // character's clone under it.
        Assert.NotSame(oldParent, Host.Find("MovieParent"));
        Assert.Equal(new[] { "Chara4(Clone)" }, Characters());
    }
}
