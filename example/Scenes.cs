/*
 * Build runs one scene method by its name, and each method makes objects with Obj, which puts them
 * in the running scene. Add attaches components to those objects, and Set fills their fields by
 * looking each field up by name through reflection. Templates such as the ball, pin and sparkle
 * are taken out of the running scene with Engine.Prefab once their parts are attached, so the
 * frame loop never updates them and they are only copied. The frame loop wakes and updates
 * behaviours in the order the objects were made.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built from its classes when the engine loads them, with the fields marked
/// [SerializeField] set as a scene sets them. A scene is a method here, not a file.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        // Names are matched case-sensitively, so the rule scene must be loaded as "rule". A name
        // with no case builds nothing, and the loaded scene then holds only objects that
        // DontDestroyOnLoad kept.
        switch (name)
        {
            case "Boot": Boot(); break;
            case "rule": Rule(); break;
            case "Title": Title(); break;
            case "Game": Game(); break;
        }
    }

    static void Boot()
    {
        Add<GameSettings>(Obj("GameSettings"));
        var database = Obj("SkillDatabase");
        // The three skill objects are children of the database, so they are destroyed or kept on
        // load along with it.
        Add<SkillDatabase>(database, "skills", new[] { Obj("Giant", database), Obj("Split", database), Obj("Continuity", database) });
        Add<ImmortalObject>(Obj("ImmortalObject"));
    }

    static void Rule()
    {
        Add<GameStartButton>(Obj("GameStartButton"), "gameStartButton", Btn("StartButton"));
    }

    static void Title()
    {
        Add<SceneSelecter>(Obj("SceneSelecter"), "toGameScene", Btn("GameButton"), "toDesciptor", Btn("RuleButton"));
        // Add returns the component, so the camera's transform can be placed in the same
        // statement.
        Add<Camera>(Obj("Main Camera")).transform.position = new Vector3(0, 1, -10);
        var effect = Obj("Sparkle");
        // From here on Sparkle cannot be found with GameObject.Find and gets no Update. The vfx
        // field holds the only reference to it.
        Engine.Prefab(effect);
        Add<TouchEffect>(Obj("TouchEffect"), "vfx", effect);
        Add<RotateViewer>(Obj("Model"));
    }

    /// <summary>The rack comes before the UI, so a pin count shows in the frame it changes.</summary>
    static void Game()
    {
        var camera = Add<Camera>(Obj("Main Camera"));
        var parameter = Add<GameParameter>(Obj("GameParameter"), "RoundThrowNumber", 2);
        var inputObj = Obj("InputManager");
        // The VectorSaver sits on the InputManager's own object and is handed to it directly, not
        // looked up.
        var input = Add<InputManager>(inputObj, "vectorSaver", Add<VectorSaver>(inputObj));
        var mpObj = Obj("MPBar");
        var hpBar = Add<HealthController>(mpObj, "hpBar", Add<Slider>(mpObj));
        // The Text and the HPtext share the "MP" object, and health points at the HealthController
        // on MPBar.
        Add<HPtext>(Add<Text>(Obj("MP")).gameObject, "health", hpBar);

        var ball = Ball("MainBall", hpBar);
        ball.transform.position = new Vector3(0, 0.7f, -9);
        // Engine.Copy redirects only references that point into the copied tree, so every copy of
        // this template keeps hpBar pointing at the live bar.
        var ballPrefab = Ball("Ball", hpBar);
        Engine.Prefab(ballPrefab);
        var pin = Obj("Pin");
        Add<pinScript>(pin);
        // The Rigidbody comes after pinScript on the object, and copies keep that order.
        // GetComponent then still finds it by type.
        Add<Rigidbody>(pin);
        Engine.Prefab(pin);

        var lane = Obj("GatterLane");
        Add<gatterSafe>(lane);
        Obj("Left", lane);
        Obj("Right", lane);
        var spawner = Add<pinSpawner>(Obj("pinSpawner"), "pinPrefab", pin, "ballObj", ball, "gatterlane", lane, "PinSetPos", new Vector3(0, 0, 10));
        // The ruler, controller and skill manager are made bare here and wired further down,
        // because they refer to objects made after them and to each other.
        var ruler = Add<GameRuler>(Obj("GameRuler"));
        var controller = Add<BallController>(Obj("BallController"));
        var skillObj = Obj("SkillManager");
        var skillManager = Add<SkillManager>(skillObj);

        var ui = Add<UIController>(Obj("UIController"));
        // The result view and its two texts start inactive, so they are neither updated nor
        // printed as shown until something activates the view.
        var result = Obj("ResultView", null, false);
        Add<Image>(result);
        var resultView = Add<ResultView>(result, "resultText", Add<Text>(Obj("Result", result)), "scoreText", Add<Text>(Obj("AllScore", result)));
        var option = Obj("OptionWidget", null, false);
        Add<Image>(option);
        // Strike and Spare are images that start inactive. The fields are set in name and value
        // pairs, and the boolean true goes to gatterOnOff.
        Set(ui, "resultView", resultView, "optionController", Add<OptionController>(option),
            "menuOpenButton", Btn("MenuButton"), "activeDeathblowButton", Btn("DeathBlowButton"), "gatterOnOffButton", Btn("GatterButton"),
            "helperButton", Btn("HelperButton"), "showScoreBoardButton", Btn("ScoreBoardButton"),
            "strike", Add<Image>(Obj("Strike", null, false)), "spare", Add<Image>(Obj("Spare", null, false)),
            "roundView", Add<Text>(Obj("Round")), "combo", Add<Text>(Obj("Combo")), "score", Add<Text>(Obj("Score")),
            "gatterOnOff", true, "gameParameter", parameter, "ballController", controller, "gatterLane", lane);

        var viewerObj = Obj("SkillViewer");
        // The slot buttons and cost texts are children of the viewer, so deactivating the viewer
        // hides all six.
        var viewer = Add<SkillViewer>(viewerObj, "skillManager", skillManager,
            "slots", new[] { Btn("Slot1", viewerObj), Btn("Slot2", viewerObj), Btn("Slot3", viewerObj) },
            "mpView", new[] { Add<Text>(Obj("Cost1", viewerObj)), Add<Text>(Obj("Cost2", viewerObj)), Add<Text>(Obj("Cost3", viewerObj)) });
        // All three skill behaviours live on the SkillManager's object, next to the manager.
        var giant = Add<GiantBall>(skillObj);
        var sprit = Add<SpritBall>(skillObj, "ballController", controller, "mainBall", ball, "BallPrefab", ballPrefab);
        var rapidFire = Add<RapidFireBall>(skillObj, "ballController", controller, "BallPrefab", ballPrefab);
        Set(skillManager, "mainBall", ball, "controller", controller, "sprit", sprit, "rapidFire", rapidFire, "giant", giant,
            "cutin1", CutIn("CutInGiant"), "cutin2", CutIn("CutInSplit"), "cutin3", CutIn("CutInRapid"), "skillViewer", viewer, "hpBar", hpBar);

        var info = Obj("InfoWidget");
        Add<Image>(info);
        var infoView = Add<UserInfomationViewer>(info, "inputManager", input, "gameParameter", parameter, "pinSpawner", spawner,
            "mainColumn", Add<Text>(Obj("InfoColumn", info)), "mainArticle", Add<Text>(Obj("InfoArticle", info)));
        // This wiring closes the loops between the spawner, the ruler, the controller and the UI,
        // which is why it could not be done when those objects were made.
        Set(spawner, "Ruler", ruler, "UIcontroll", ui);
        Set(ruler, "gameParameter", parameter, "ballObj", ball, "ballController", controller, "missionObserver", Add<MissionObserver>(ruler.gameObject),
            "userInfomationViewer", infoView, "spawner", spawner, "uicontroll", ui, "skillManager", skillManager, "hpBar", hpBar);
        Set(controller, "selectedBallObj", ball, "inputManager", input, "gameParameter", parameter, "spritBall", sprit,
            "rapidFireBall", rapidFire, "skillManager", skillManager);
        Add<StartUpEventer>(Obj("StartUpEventer"), "mainCamera", camera, "startPosition", new Vector3(0, 10, -30),
            "endPosition", new Vector3(0, 3, -16), "infoView", infoView, "ballController", controller);
        Add<UserHelper>(Obj("UserHelper"), "gameParameter", parameter);
    }

    /// <summary>A ball with a Rigidbody of mass 10 and its special-shot effects.</summary>
    static GameObject Ball(string name, HealthController hpBar)
    {
        var ball = Obj(name);
        Add<Rigidbody>(ball, "mass", 10f);
        var deathBlow = Obj("DeathBlow", ball);
        Add<DeathBlowPlayer>(deathBlow, "hpBar", hpBar, "consumptionPoint", 20);
        // The three effect objects start inactive under DeathBlow, and each ball copy gets its own
        // set.
        foreach (var effect in new[] { "bachibachi", "Spred", "WildFire" }) Obj(effect, deathBlow, false);
        return ball;
    }

    static GameObject CutIn(string name)
    {
        var cutIn = Obj(name, null, false);
        Add<Image>(cutIn);
        // Each cut-in starts hidden and gets a destoryTime of 2.
        Add<DeferedDestoryObject>(cutIn, "destoryTime", 2);
        return cutIn;
    }

    static Button Btn(string name, GameObject parent = null)
    {
        var obj = Obj(name, parent);
        Add<Image>(obj);
        // A button object carries an Image before its Button.
        return Add<Button>(obj);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        // A null parent leaves the object at the root, where Engine.Load can destroy it.
        obj.transform.parent = parent?.transform;
        // An inactive object also hides all of its children, because activeInHierarchy checks
        // every parent.
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// The new component gets its Awake on the next frame, not here.
    /// </summary>
    public static T Add<T>(GameObject obj, params object[] fields) where T : Component, new() => Set(obj.AddComponent<T>(), fields);

    /// <summary>Sets fields by name, in pairs of name and value.</summary>
    public static T Set<T>(T component, params object[] fields) where T : Component
    {
        // Fields are looked up on the static type T. An odd number of arguments throws on the last
        // name, and a misspelled name makes GetField return null, so the call throws.
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        // Returning the component lets Add and Set be nested or chained.
        return component;
    }
}
