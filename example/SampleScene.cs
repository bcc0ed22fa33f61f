// The host's part for the scene SampleScene and the prefabs Chara0..Chara12, which Unity would load
// from the editor's files with every Inspector field set: built here in code, with blank
// placeholder art (sprites and clips that carry only a name).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds everything the scripts would find set in the Inspector: AddPrefabs registers the Chara
/// prefabs once, and Build makes the scene's objects and wires their fields each time the scene is
/// loaded.
/// </summary>
public static class SampleScene
{
    /// <summary>
    /// One count serves the prefabs, the part rows, the Select buttons and the prefab names, so
    /// index i means the same character in each.
    /// </summary>
    const int Characters = 13;
    /// <summary>
    /// A prefab and a row both hold this many groups, built with the same PartCount, so their group
    /// and part indices line up.
    /// </summary>
    const int Groups = 8;
    /// <summary>
    /// Made once and shared by the part buttons of every build, both as their starting images and
    /// as their ButtonSetting sprites.
    /// </summary>
    static readonly Sprite color = Art("color"), gray = Art("gray");

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // Groups 0 to 2 are single-select with parts 0 to 2; groups 3 to 7 multi-select with parts
    // 0 to 5. A single-select group shows part 0 at first; a multi-select one turns part 0 on at
    // Reset (defaultOnParts).
    static int PartCount(int group)
    {
        // PartCount(2) is 3 and PartCount(3) is 6; a row and a prefab call it alike, so they agree
        // on each group's length.
        return group < 3 ? 3 : 6;
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        // The object is parented with worldPositionStays false and activated only after the parent
        // is set; active false leaves it built but inactive, as the rows are.
        GameObject made = new GameObject(name) { tag = tag };
        if (parent != null) made.transform.SetParent(parent.transform, false);
        made.SetActive(active);
        return made;
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject made = Make(name, parent, active: active);
        made.AddComponent<Image>();
        Button button = made.AddComponent<Button>();
        // A null onClick leaves the button without listeners, for callers that add them
        // afterwards, as Credits does.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    // A label tagged LangItem that LangManager switches between its JPN and ENG sprites.
    static void Label(Button owner, string text)
    {
        // For "Reset" this makes ResetLabel under the button, with the sprites Reset-JPN and
        // Reset-ENG, showing the JPN one at first.
        GameObject label = Make(text + "Label", owner.gameObject, "LangItem");
        LangSetting setting = label.AddComponent<LangSetting>();
        setting.JPN_lang = Art(text + "-JPN");
        setting.ENG_lang = Art(text + "-ENG");
        label.AddComponent<Image>().sprite = setting.JPN_lang;
    }

    static AudioSource Speaker(string name, string clip, string tag = "Untagged")
    {
        AudioSource source = Make(name, tag: tag).AddComponent<AudioSource>();
        // The SE speaker gets no clip of its own; SoundSeScript plays the clip it is handed by
        // PlayOneShot.
        source.clip = clip == null ? null : new AudioClip { name = clip };
        return source;
    }

    public static void AddPrefabs()
    {
        for (int chara = 0; chara < Characters; chara++)
        {
            // Roots are tagged PrefabObj, and Resources.Add below keeps each prefab apart from the
            // scene.
            GameObject root = Make("Chara" + chara, tag: "PrefabObj");
            PrefabManager prefabManager = root.AddComponent<PrefabManager>();
            prefabManager.prefabNodeManager = new PrefabNodeManager[Groups];
            for (int group = 0; group < Groups; group++)
            {
                PrefabNodeManager node = Make("Layer" + group, root).AddComponent<PrefabNodeManager>();
                node.isOtherParts = group >= 3;
                node.movieList = new MovieSetting[PartCount(group)];
                for (int part = 0; part < node.movieList.Length; part++)
                {
                    GameObject sprite = Make("Sprite" + group + "-" + part, node.gameObject, "PartsItem");
                    // Only part 0 of a single-select group starts drawn: in group 1, Sprite1-0 is
                    // on and Sprite1-1 off; in group 5 all are off, and Sprite5-0 is the
                    // defaultOnParts one.
                    sprite.AddComponent<SpriteRenderer>().enabled = !node.isOtherParts && part == 0;
                    sprite.AddComponent<Animator>();
                    node.movieList[part] = sprite.AddComponent<MovieSetting>();
                    node.movieList[part].defaultOnParts = node.isOtherParts && part == 0;
                    if (group == 0 && part == 0)
                    {
                        // Only Sprite0-0 of each prefab carries a SoundFlame, with three clips
                        // named se0 to se2.
                        sprite.AddComponent<SoundFlame>().soundSe1 = new[] { new AudioClip { name = "se0" }, new AudioClip { name = "se1" }, new AudioClip { name = "se2" } };
                    }
                }
                prefabManager.prefabNodeManager[group] = node;
            }
            // The key is the root's name, which Build repeats in prefabNames and
            // prehub.prefabName.
            Resources.Add("Chara" + chara, root);
        }
    }

    static GiveIdManager MakeRow(int chara, GameObject ui, CharaManager charaManager)
    {
        // Rows start inactive and point back at the scene's CharaManager.
        GiveIdManager row = Make("Row" + chara, ui, active: false).AddComponent<GiveIdManager>();
        row.charaManager = charaManager;
        row.giveIdNodeManager = new GiveIdNodeManager[Groups];
        for (int group = 0; group < Groups; group++)
        {
            GiveIdNodeManager node = Make("Group" + group, row.gameObject).AddComponent<GiveIdNodeManager>();
            node.isOtherParts = group >= 3;
            node.giveIdPartsManager = new GiveIdPartsManager[PartCount(group)];
            for (int part = 0; part < node.giveIdPartsManager.Length; part++)
            {
                Button button = MakeButton("Part" + group + "-" + part, node.gameObject, null);
                // The starting image follows the same rule as the prefab's SpriteRenderer: color
                // only for part 0 of a single-select group, gray elsewhere, defaultOnParts parts
                // included.
                button.GetComponent<Image>().sprite = !node.isOtherParts && part == 0 ? color : gray;
                ButtonSetting setting = button.gameObject.AddComponent<ButtonSetting>();
                setting.colorParts = color;
                setting.grayParts = gray;
                node.giveIdPartsManager[part] = button.gameObject.AddComponent<GiveIdPartsManager>();
                node.giveIdPartsManager[part].defaultOnParts = node.isOtherParts && part == 0;
                if (group == 4 && part == 1)
                {
                    // Only Part4-1 in each row carries this script.
                    TmpGiveButtonId linked = button.gameObject.AddComponent<TmpGiveButtonId>();
                    linked.partsManagerId = 4;
                    linked.partsId = 2;
                    linked.forceOff = true;
                    linked.doOnlyOn = true;
                    // An Inspector listener: it is on the button before GiveIdPartsManager.Start adds its own.
                    button.onClick.AddListener(linked.ChangeParts);
                }
            }
            row.giveIdNodeManager[group] = node;
        }
        return row;
    }

    public static void Build()
    {
        Make("MainCamera", tag: "MainCamera").AddComponent<Camera>();
        GameObject movieParent = Make("MovieParent", tag: "MovieParent");
        AudioSource bgm = Speaker("BGM", "bgm");
        SoundBgmScript soundBgmScript = bgm.gameObject.AddComponent<SoundBgmScript>();
        bgm.gameObject.AddComponent<DontDestroy>();
        SoundTapScript soundTapScript = Speaker("TapSE", "tap").gameObject.AddComponent<SoundTapScript>();
        Speaker("SE", null, "SoundItem").gameObject.AddComponent<SoundSeScript>();

        // Eighteen finish videos, each 60 frames at 30 a second, so 2 seconds long, all handed to
        // CharaManager below.
        VideoPlayer[] videos = new VideoPlayer[18];
        for (int i = 0; i < videos.Length; i++)
        {
            videos[i] = Make("Finish" + i).AddComponent<VideoPlayer>();
            videos[i].frameCount = 60;
            videos[i].frameRate = 30;
        }
        GameObject fadePanel = Make("FadePanel");
        Image white = fadePanel.AddComponent<Image>();
        white.sprite = Art("white");
        // The white panel starts fully transparent, alpha 0 of 255, with FadeIn on the same
        // object.
        white.color = new Color32(255, 255, 255, 0);
        FadeIn fadeIn = fadePanel.AddComponent<FadeIn>();
        GameObject alphaPanel = Make("AlphaPanel", active: false);

        CharaManager charaManager = Make("CharaManager", tag: "CharaManager").AddComponent<CharaManager>();
        Make("FirstAction").AddComponent<FirstAction>();
        KeyConfig keyConfig = Make("KeyConfig").AddComponent<KeyConfig>();
        LangManager langManager = Make("LangManager").AddComponent<LangManager>();
        createPrehub prehub = Make("Prehub").AddComponent<createPrehub>();
        prehub.parentObject = movieParent;
        prehub.prefabName = "Chara0";

        GameObject ui = Make("UI");
        SetActiveScript uiSwitch = ui.AddComponent<SetActiveScript>();
        // ShowUI is a root outside UI and starts inactive; clicking HideUI activates it, and
        // clicking ShowUI deactivates it again.
        Button showUI = MakeButton("ShowUI", null, () => uiSwitch.setActive(true), false);
        showUI.onClick.AddListener(() => showUI.gameObject.SetActive(false));
        Button hideUI = MakeButton("HideUI", ui, () => uiSwitch.setActive(false));
        hideUI.onClick.AddListener(() => showUI.gameObject.SetActive(true));

        SetActiveScript[] menuSwitches = new SetActiveScript[3];
        // The lambda reads menuSwitches only when clicked, so the array can be filled after the
        // buttons are made; it calls setInverse on the MenuPanel, OpenedMenu and ClosedMenu
        // switches alike.
        UnityAction flipMenu = () => { foreach (SetActiveScript menuSwitch in menuSwitches) menuSwitch.setInverse(); };
        Button openedMenu = MakeButton("OpenedMenu", ui, flipMenu);
        Button closedMenu = MakeButton("ClosedMenu", ui, flipMenu, false);
        foreach (Button menuButton in new[] { openedMenu, closedMenu })
        {
            HobberScript hobber = menuButton.gameObject.AddComponent<HobberScript>();
            hobber.onImage = Art(menuButton.gameObject.name + "-on");
            hobber.offImage = Art(menuButton.gameObject.name + "-off");
            // Each menu button starts on its -on sprite, OpenedMenu-on for the first.
            menuButton.GetComponent<Image>().sprite = hobber.onImage;
        }
        GameObject menu = Make("MenuPanel", ui);
        menuSwitches[0] = menu.AddComponent<SetActiveScript>();
        menuSwitches[1] = openedMenu.gameObject.AddComponent<SetActiveScript>();
        menuSwitches[2] = closedMenu.gameObject.AddComponent<SetActiveScript>();

        Button reset = MakeButton("ResetButton", menu, charaManager.Reset);
        Label(reset, "Reset");
        Button finish = MakeButton("FinishButton", menu, charaManager.FadeInFinish);
        Label(finish, "Finish");
        for (int i = 0; i < Characters; i++)
        {
            // A copy is made on each pass because the lambdas would otherwise share i and all see
            // 13 after the loop; with the copy, Select5 calls UnloadObject(5).
            int id = i;
            MakeButton("Select" + i, menu, () => charaManager.UnloadObject(id));
        }
        Slider slider = Make("SpeedSlider", menu).AddComponent<Slider>();
        slider.maxValue = 30;
        // The value is set to 3, within 0 to 30, before setSpeed listens, so building calls no
        // speed listener.
        slider.value = 3;
        SpeedSliderScript speed = slider.gameObject.AddComponent<SpeedSliderScript>();
        slider.onValueChanged.AddListener(speed.setSpeed);
        MakeButton("SpeedMax", menu, speed.setSpeedMax);
        MakeButton("SpeedNormal", menu, speed.setSpeedZero);
        MakeButton("SpeedDefault", menu, speed.setSpeedDef);
        MakeButton("Japanese", menu, langManager.setJpn);
        MakeButton("English", menu, langManager.setEng);
        Button credits = MakeButton("Credits", menu, null);
        // The OpenUrlScript is added in the same statement, and its OpenUrl is the button's only
        // listener.
        credits.onClick.AddListener(credits.gameObject.AddComponent<OpenUrlScript>().OpenUrl);
        // The config window starts inactive, with its close button inside it.
        GameObject configWindow = Make("ConfigWindow", ui, active: false);
        SetActiveScript configSwitch = configWindow.AddComponent<SetActiveScript>();
        Button config = MakeButton("ConfigButton", menu, () => configSwitch.setActive(true));
        Button debugSep = MakeButton("DebugSep", menu, prehub.CreateObject);
        MakeButton("DebugUnload", menu, prehub.UnloadObject);
        Button configClose = MakeButton("ConfigClose", configWindow, () => configSwitch.setActive(false));
        Label(configClose, "Close");

        // rows[i] and prefabNames[i] are built together, so in both arrays index i stands for
        // Chara i.
        GiveIdManager[] rows = new GiveIdManager[Characters];
        string[] prefabNames = new string[Characters];
        for (int i = 0; i < Characters; i++)
        {
            rows[i] = MakeRow(i, ui, charaManager);
            prefabNames[i] = "Chara" + i;
        }

        // Fields are wired last, once every object they name exists; SceneNameForRefresh equals
        // the name Host registers with Engine.AddScene.
        charaManager.soundTapScript = soundTapScript;
        charaManager.speedSliderScript = speed;
        charaManager.soundBgmScript = soundBgmScript;
        charaManager.giveIdManager = rows;
        charaManager.prefabNameList = prefabNames;
        charaManager.fadeInWhite = fadeIn;
        charaManager.AlphaPanelForFinish = alphaPanel;
        charaManager.finishVideoPlayerList = videos;
        charaManager.uiVisibleButton = showUI;
        charaManager.uiInvisibleButton = hideUI;
        charaManager.finishButton = finish.gameObject;
        charaManager.SceneNameForRefresh = "SampleScene";

        // KeyConfig gets the same buttons the menu uses, DebugSep included.
        keyConfig.charaManager = charaManager;
        keyConfig.speedSliderScript = speed;
        keyConfig.openedMenuButton = openedMenu;
        keyConfig.closedMenuButton = closedMenu;
        keyConfig.configWindowButton = config;
        keyConfig.configCloseButton = configClose;
        keyConfig.resetButton = reset;
        keyConfig.finishButton = finish;
        keyConfig.uiInvisibleButton = hideUI;
        keyConfig.uiVisibleButton = showUI;
        keyConfig.debugSepButton = debugSep;
    }
}
