/*
 * Builds each scene in code. Register maps the names that Host.Load and SceneManager.LoadScene use
 * to builder methods; each builder creates GameObjects with Make, adds components and fills their
 * fields through Set. Host.Load runs a builder while its loading flag is up, so AddComponent and
 * SetActive send no Awake during the build. Every reference that Set wires is therefore in place
 * before Awake reaches the new root objects once the builder returns. Objects made under
 * Host.Prefab stay outside the scene and get no messages until Instantiate copies them.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity's scene files: each scene built in code with the objects,
/// components and serialized field values that the scripts imply.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// If a name has no entry here, Host.Load logs an error and leaves the current scene standing;
    /// registering a name again replaces the earlier builder.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["First"] = First;
        Host.Scenes["rule"] = Rule;
        Host.Scenes["Title"] = Title;
        Host.Scenes["Game"] = Game;
    }

    public static void First()
    {
        Make("GameSettings").AddComponent<GameSettings>();
        // SkillDatabase gets an empty array, so its skills field holds zero entries rather than
        // null.
        Set(Make("SkillDatabase").AddComponent<SkillDatabase>(), "skills", new GameObject[0]);
        Make("ImmortalObject").AddComponent<ImmortalObject>();
    }

    public static void Rule()
    {
        Set(Make("Rule").AddComponent<GameStartButton>(), "gameStartButton", Make("start").AddComponent<Button>());
    }

    public static void Title()
    {
        Set(Make("Menu").AddComponent<SceneSelecter>(), "toGameScene", Make("play").AddComponent<Button>(), "toDesciptor", Make("rule").AddComponent<Button>());
        Make("Logo").AddComponent<RotateViewer>();
    }

    public static void Game()
    {
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        GameParameter parameter = Make("GameParameter").AddComponent<GameParameter>();
        // RoundThrowNumber is written directly, which needs it to be accessible from this class;
        // Set below reaches non-public fields by reflection instead.
        parameter.RoundThrowNumber = 2;
        GameObject player = Make("Player");
        VectorSaver vectorSaver = player.AddComponent<VectorSaver>();
        InputManager input = player.AddComponent<InputManager>();
        BallController ballController = player.AddComponent<BallController>();
        StartUpEventer intro = Make("Intro").AddComponent<StartUpEventer>();
        GameRuler ruler = Make("GameRuler").AddComponent<GameRuler>();
        HealthController hp = Make("MPBar").AddComponent<HealthController>();
        Slider slider = hp.gameObject.AddComponent<Slider>();
        GameObject mainBall = Ball(Make("MainBall"), hp);
        // The prefab ball gets the same Rigidbody, position and DeathBlow child as MainBall, but
        // its root is marked prefab, so it takes no messages until cloned. After cloning, its
        // DeathBlowPlayer's hpBar still points at the scene's MPBar, because that object lies
        // outside the copied tree.
        GameObject ballPrefab = Ball(Host.Prefab("Ball"), hp);

        GameObject skills = Make("Skills");
        GiantBall giant = skills.AddComponent<GiantBall>();
        SpritBall sprit = skills.AddComponent<SpritBall>();
        RapidFireBall rapid = skills.AddComponent<RapidFireBall>();
        SkillManager skillManager = skills.AddComponent<SkillManager>();
        GameObject[] cutins = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The cut-ins start inactive, so their DeferedDestoryObject gets neither Awake nor
            // Start until something activates them.
            cutins[i] = Make("CutIn" + (i + 1), null, false);
            Set(cutins[i].AddComponent<DeferedDestoryObject>(), "destoryTime", 1);
        }
        SkillViewer skillViewer = Make("SkillSlots").AddComponent<SkillViewer>();
        // Slots and cost labels are listed in the same order, giant, split, rapid, so slots[i] and
        // mpView[i] pair up by position.
        Button[] slots = { Slot("giant", skillViewer), Slot("split", skillViewer), Slot("rapid", skillViewer) };
        Text[] costs = { Label("giantCost", skillViewer), Label("splitCost", skillViewer), Label("rapidCost", skillViewer) };

        GameObject pinPrefab = Host.Prefab("Pin");
        pinPrefab.AddComponent<Rigidbody>();
        // PinEffect is a child inside the pin prefab, so when Instantiate clones a pin, the
        // clone's effect field is remapped to the clone's own PinEffect rather than the prefab's.
        Set(pinPrefab.AddComponent<pinScript>(), "effect", Make("PinEffect", pinPrefab));
        Make("Lane_comp");
        GameObject gutter = Make("Gutter");
        gutter.AddComponent<gatterSafe>();
        // Left and Right sit at x = -2.2 and x = 2.2; Transform stores world positions, so these
        // hold whatever Gutter's own position is.
        Make("Left", gutter).transform.position = new Vector3(-2.2f, 0, 0);
        Make("Right", gutter).transform.position = new Vector3(2.2f, 0, 0);
        pinSpawner spawner = Make("pinSpawner").AddComponent<pinSpawner>();

        HPtext hpText = Make("MPText").AddComponent<HPtext>();
        hpText.gameObject.AddComponent<Text>();
        UIController ui = Make("UI").AddComponent<UIController>();
        ResultView result = Make("Result").AddComponent<ResultView>();
        OptionController option = Make("Option").AddComponent<OptionController>();
        GameObject missions = Make("Missions");
        MissionManager missionManager = missions.AddComponent<MissionManager>();
        MissionStructer missionStructer = missions.AddComponent<MissionStructer>();
        MissionObserver missionObserver = missions.AddComponent<MissionObserver>();
        MissionViewer missionViewer = Make("MissionWidget").AddComponent<MissionViewer>();
        UserInfomationViewer info = Make("StageInfo").AddComponent<UserInfomationViewer>();
        Set(Make("Helper").AddComponent<UserHelper>(), "gameParameter", parameter);
        Set(Make("TouchEffect").AddComponent<TouchEffect>(), "vfx", Host.Prefab("Spark"));

        // The camera is placed before the intro is wired because startPosition receives a copy of
        // the Vector3 struct; set afterwards, it would read (0, 0, 0).
        camera.transform.position = new Vector3(0, 20, -40);
        Set(intro, "mainCamera", camera, "startPosition", camera.transform.position, "endPosition", new Vector3(0, 8, -22), "infoView", info, "ballController", ballController);
        // If type is an enum field, Set converts the int to it: 1 when
        // Application.isMobilePlatform is true, otherwise 0.
        Set(input, "type", Application.isMobilePlatform ? 1 : 0, "vectorSaver", vectorSaver);
        Set(ballController, "selectedBallObj", mainBall, "inputManager", input, "gameParameter", parameter, "spritBall", sprit, "rapidFireBall", rapid, "skillManager", skillManager);
        Set(ruler, "gameParameter", parameter, "ballObj", mainBall, "ballController", ballController, "missionObserver", missionObserver, "userInfomationViewer", info,
            "spawner", spawner, "uicontroll", ui, "skillManager", skillManager, "hpBar", hp);
        Set(hp, "hpBar", slider);
        Set(sprit, "ballController", ballController, "mainBall", mainBall, "BallPrefab", ballPrefab);
        Set(rapid, "ballController", ballController, "BallPrefab", ballPrefab);
        Set(skillManager, "mainBall", mainBall, "controller", ballController, "sprit", sprit, "rapidFire", rapid, "giant", giant,
            "cutin1", cutins[0], "cutin2", cutins[1], "cutin3", cutins[2], "skillViewer", skillViewer, "hpBar", hp);
        Set(skillViewer, "skillManager", skillManager, "slots", slots, "mpView", costs);
        Set(spawner, "pinPrefab", pinPrefab, "ballObj", mainBall, "Ruler", ruler, "gatterlane", gutter, "UIcontroll", ui, "PinSetPos", new Vector3(0, 0, 20));
        Set(hpText, "health", hp);
        // The UI buttons and labels are children of UI, so deactivating UI hides them through
        // activeInHierarchy, and Live then stops returning them to Program's click and show
        // commands.
        Set(ui, "resultView", result, "menuOpenButton", Push("menu", ui), "activeDeathblowButton", Push("deathblow", ui), "gatterOnOffButton", Push("gutter", ui),
            "helperButton", Push("helper", ui), "showScoreBoardButton", Push("scoreboard", ui), "strike", Make("Strike", ui.gameObject).AddComponent<Image>(),
            "spare", Make("Spare", ui.gameObject).AddComponent<Image>(), "roundView", Label("Round", ui), "combo", Label("Combo", ui),
            "score", Label("Score", ui), "gameParameter", parameter, "optionController", option, "ballController", ballController, "gatterLane", gutter);
        Set(result, "column", Label("Rounds", result), "resultScore", Label("Total", result), "reStart", Push("retry", result),
            "quit", Push("title", result), "effect", Make("ResultEffect", result.gameObject));
        Set(option, "gameParameter", parameter, "inputManager", input, "closeWidgetButton", Push("close", option), "quitGameButton", Push("quit", option),
            "audio", new AudioClip { name = "bgm" });
        Set(missionStructer, "missionManager", missionManager, "pinSpawner", spawner);
        Set(missionObserver, "missionManager", missionManager, "missionViewer", missionViewer);
        Set(missionViewer, "missionManager", missionManager, "missionColumn", Label("Mission", missionViewer), "inputManager", input);
        Set(info, "inputManager", input, "gameParameter", parameter, "pinSpawner", spawner, "mainColumn", Label("Stage", info), "mainArticle", Label("Pins", info));
    }

    /// <summary>A ball: Rigidbody of mass 10, a child with DeathBlowPlayer and its three effects.</summary>
    static GameObject Ball(GameObject ball, HealthController hp)
    {
        // Every ball starts at (0, 5, -9); for the prefab, clones inherit this position unless
        // Instantiate is given one.
        ball.transform.position = new Vector3(0, 5, -9);
        ball.AddComponent<Rigidbody>().mass = 10;
        GameObject deathBlow = Make("DeathBlow", ball);
        // Each ball, MainBall and the prefab, gets its own DeathBlowPlayer with consumptionPoint
        // 30, and both are wired to the same HealthController.
        Set(deathBlow.AddComponent<DeathBlowPlayer>(), "consumptionPoint", 30, "hpBar", hp);
        foreach (string name in new[] { "bachibachi", "Spred", "WildFire" })
        {
            Make(name, deathBlow, false);
        }
        return ball;
    }

    /// <summary>
    /// Slot differs from Push only by the added Image, which makes slot buttons appear in Program's
    /// image list.
    /// </summary>
    static Button Slot(string name, Component parent)
    {
        Button button = Push(name, parent);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    static Button Push(string name, Component parent)
    {
        return Make(name, parent.gameObject).AddComponent<Button>();
    }

    static Text Label(string name, Component parent)
    {
        return Make(name, parent.gameObject).AddComponent<Text>();
    }

    /// <summary>
    /// The parent is set before SetActive because SetActive calls Wake: during a build Wake returns
    /// at once, and outside a build it wakes the new object only if the object and all its parents
    /// are active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the root, where Host.Load destroys it on the next
        // scene change unless it was kept.
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>Serialized fields, set by name as Unity sets them from the scene file.</summary>
    public static void Set(object component, params object[] fields)
    {
        // fields alternates name and value: entry i names a public or non-public instance field on
        // the component's runtime type, and entry i + 1 holds its value.
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Enum fields get the value through Enum.ToObject, so an int such as 1 becomes the
            // enum member with that number; other values are stored as given and must already
            // match the field type, or SetValue throws ArgumentException.
            field.SetValue(component, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, fields[i + 1]) : fields[i + 1]);
        }
    }
}
