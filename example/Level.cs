/*
 * Builds the whole level in code and drives it by text. Build first unloads any earlier scene. It
 * then creates and wires every object while the engine is unloaded, so no Awake runs while fields
 * are still being set; only its closing Engine.Load runs Awake and Start over the finished scene.
 * Build also makes itself the scene loader for BuildIndex, so a restart through
 * SceneManager.LoadScene builds the level anew. Do and Show need Build to have run first, because
 * both use the player collider it stores: Do sends it with trigger messages and Show reads the
 * selected weapon from it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Does Unity's part: builds the story level's objects and wires their fields and buttons as the
/// scene would, then turns commands into the player's touches, clicks and waits.
/// </summary>
public static class Level
{
    /// <summary>
    /// Only a LoadScene call with this index rebuilds the level; any other index is reported and
    /// ignored.
    /// </summary>
    public const int BuildIndex = 2;
    /// <summary>
    /// Null until Build runs. Every enter, stay and exit command passes this collider, even though
    /// the Player object it sits on starts inactive.
    /// </summary>
    static Collider player;

    public static void Build()
    {
        // Without this, objects of a previous build would stay in the scene, and GameObject.Find
        // could return the old copy of a name.
        Engine.Unload();
        // Assigned again on every build, which undoes any loader a caller set in between.
        SceneManager.loader = index =>
        {
            if (index == BuildIndex) Build();
            else Console.WriteLine("scene " + index + " is not in this build");
        };

        // Obj calls SetActive, which would wake behaviours, but Unload left the engine unloaded,
        // so these components get no Awake until Engine.Load.
        var gc = Obj("GameController").AddComponent<GameController>();
        Obj("IntegrationManager").AddComponent<IntegrationManager>();
        var ui = Obj("UIController").AddComponent<UIController>();
        var car = Obj("CarToFPSSwitcher").AddComponent<CarToFPSSwitcher>();

        gc.cutScenesCanvas = Obj("cutScenes", null, false);
        Btn("skip", gc.cutScenesCanvas, gc.OnClickSkipBtn);
        gc.clip1 = Clip("clip1", gc.cutScenesCanvas);
        gc.clip2 = Clip("clip2", gc.cutScenesCanvas);
        gc.clip3 = Clip("clip3", gc.cutScenesCanvas);

        var hud = gc.canvasRef = Obj("HUD");
        gc.objectiveTextBox = Txt("objective", hud);
        ui.cashText = Txt("cash", hud);
        ui.goldText = Txt("gold", hud);
        ui.healthSlider = Obj("health", hud).AddComponent<Slider>();
        ui.thirstSlider = Obj("thirst", hud).AddComponent<Slider>();
        ui.hungerSlider = Obj("hunger", hud).AddComponent<Slider>();
        Btn("pause", hud, ui.OnClickPauseBtn);
        gc.miniMap = Obj("miniMap", hud, false);
        var openChest = Btn("openChest", hud, null, false);
        Txt("openChestPrice", openChest.gameObject);
        // Set reaches private fields by name; a name that GameController does not declare makes
        // GetField return null, and the call throws.
        Set(gc, "btn_OpenChestBox", openChest);
        gc.notCash = Obj("notEnoughCash", hud, false);
        car.carEnterButton = Btn("enterCar", hud, car.OnCarEnterBtnFn, false).gameObject;
        car.carExitButton = Btn("exitCar", hud, car.OnCarExitBtnFn, false).gameObject;

        ui.pausePanel = Obj("pausePanel", null, false);
        Btn("resume", ui.pausePanel, ui.OnClickResumeBtn);
        Btn("mainMenu", ui.pausePanel, ui.OnClickMainMenuBtn);
        Btn("restart", ui.pausePanel, ui.OnClickRestartBtn);
        ui.gameCompletePanel = Obj("gameComplete", null, false);
        ui.gameFailedPanel = Obj("gameFailed", null, false);
        ui.loadingScreen = Obj("loading", null, false);

        var body = Obj("Player", null, false);
        // Other scripts check this tag on the collider they receive, so ChestBox, for one,
        // registers only when the Player touches it.
        body.tag = "Player";
        player = body.AddComponent<BoxCollider>();
        gc.fpsPlayerWeapons = body.AddComponent<PlayerWeapons>();
        // The chained assignment gives both scripts the same Transform.
        gc.fpsPlayer = car.playerPos = body.transform;
        gc.startPos = Obj("startPos").transform;
        gc.startPos.position = new Vector3(10, 0, 5);
        Obj("Player Character Model(Clone)");
        car.fpsItems = new[] { body };
        car.rckItems = new[] { Obj("carControls", null, false) };
        gc.jeep = Obj("jeep", null, false);
        gc.jeep.transform.position = new Vector3(60, 0, 40);
        car.carPos = gc.jeep.transform;
        Trigger<CarDoorScript>("carDoor", gc.jeep);

        Pickup("ammo", ObjectiveItems.FindAmmo1, true);
        gc.miniMapObject = Pickup("map", ObjectiveItems.FindMap2);
        gc.battery = Pickup("battery", ObjectiveItems.FindKey4);
        gc.objective6 = Trigger<DestinationReached>("destination", null, false).gameObject;
        gc.cutScene1 = Obj("girlArea", null, false);
        Trigger<GirlBehaviour>("girl", gc.cutScene1);
        gc.girlMission = Obj("girlMission", null, false);
        gc.fader = Obj("fader", null, false);
        gc.fader.AddComponent<Animator>();
        gc.finalCube = Trigger<LastMission>("safeZone", null, false).gameObject;
        // Creates spawner1 to spawner7, each stored in the GameController field of the same name
        // and inactive until the game turns it on.
        for (int i = 1; i <= 7; i++)
        {
            var spawner = Obj("spawner" + i, null, false);
            spawner.AddComponent<NPCSpawner>().huntPlayer = true;
            Set(gc, "spawner" + i, spawner);
        }
        gc.gold3DObject = Obj("gold3D");

        // The chest's first child must be chestSign: ChestBox.OnTriggerEnter activates
        // GetChild(0), and only then can GetComponentInChildren find the sign's TextMesh. The
        // gifts are added after it for this reason.
        var chest = Trigger<ChestBox>("chest");
        chest.openPrice = 100;
        Obj("chestSign", chest.gameObject, false).AddComponent<TextMesh>();
        chest.giftItems = new[] { Obj("gift1", chest.gameObject, false), Obj("gift2", chest.gameObject, false) };

        var arsenal = Obj("Arsenal").AddComponent<GameArsenal>();
        // Each private Text field of GameArsenal gets a child Text named after the field, so Show
        // prints lines such as txt_WeaponName with the field's name.
        foreach (var field in typeof(GameArsenal).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Text)))
            field.SetValue(arsenal, Txt(field.Name, arsenal.gameObject));
        // The numbers follow the field order in Weapon: for the pistol, 4 upgrades, damage 20 of
        // at most 45, accuracy 60, range 30 and magazine 12.
        Weapon(arsenal.gameObject, "pistol", 4, 20, 45, 60, 30, 12);
        Weapon(arsenal.gameObject, "rifle", 6, 35, 80, 75, 90, 30);
        var upgrades = Obj("upgradesPanel", arsenal.gameObject).AddComponent<WeaponUpgradesPanel>();
        Set(upgrades, "pnl_ParentObj", Obj("upgradeItems", upgrades.gameObject).transform);
        // The template sits under an inactive parent, so it is neither found by name nor listed by
        // Show, while its clones are.
        Set(upgrades, "upgradeItem", Obj("upgradeItem", Obj("prefabs", null, false)));

        Engine.Load();
    }

    /// <summary>wait SECONDS, enter/stay/exit NAME, click NAME or show.</summary>
    public static void Do(string line)
    {
        // The limit of 2 keeps everything after the first space as the name, so a name may itself
        // contain spaces.
        var words = line.Trim().Split(' ', 2);
        // With no name, Find gets an empty string, and wait then fails in float.Parse with a
        // FormatException.
        string name = words.Length > 1 ? words[1].Trim() : "";
        // Find sees only active objects, so an inactive target gives null and falls to the "no ...
        // to" messages below.
        var target = GameObject.Find(name);
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "6.9" parse the same under every locale.
                Engine.Step(float.Parse(name, CultureInfo.InvariantCulture));
                break;
            case "enter":
            case "stay":
            case "exit":
                var trigger = target ? target.GetComponent<Collider>() : null;
                // Builds the message name from the command: "stay" becomes "OnTriggerStay". The
                // target's collider must exist and be enabled.
                if (trigger && trigger.enabled) target.SendMessage("OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1), player);
                else Console.WriteLine("no trigger to touch: " + name);
                break;
            case "click":
                var button = target ? target.GetComponent<Button>() : null;
                if (button) button.onClick.Invoke();
                else Console.WriteLine("no button to click: " + name);
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, enter NAME, stay NAME, exit NAME, click NAME, show");
                break;
        }
    }

    /// <summary>What the screen shows: each active text that is not empty, the active objects and the selected weapon.</summary>
    public static string Show()
    {
        var shown = new StringBuilder();
        // One snapshot serves both the text lines and the active list, so they describe the same
        // moment.
        var active = Engine.Objects(true).ToList();
        foreach (var g in active)
        {
            // A Text with an empty string is not null, so ?? does not fall through to a TextMesh
            // on the same object, and that object shows nothing.
            var text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
            // Escaping newlines keeps each text on one line, e.g. Open Mystery Box \n[cost: 100].
            if (!string.IsNullOrEmpty(text)) shown.AppendLine(g.name + ": \"" + text.Replace("\n", "\\n") + "\"");
        }
        // Names that repeat are counted, so five clones print once as upgradeItem(Clone) x5.
        shown.AppendLine("active: " + string.Join(", ", active.GroupBy(g => g.name).Select(n => n.Count() > 1 ? n.Key + " x" + n.Count() : n.Key)));
        shown.AppendLine("selected weapon: " + player.GetComponent<PlayerWeapons>().selectedWeapon);
        return shown.ToString();
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // Passing false keeps the child's own position instead of adjusting it for the parent.
        if (parent) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    static T Trigger<T>(string name, GameObject parent = null, bool active = true) where T : MonoBehaviour, new()
    {
        // The collider is added before T, so the enabled-collider check in Do finds it.
        var g = Obj(name, parent, active);
        g.AddComponent<BoxCollider>();
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Pickups start hidden unless asked otherwise; only the ammo is built active.
    /// </summary>
    static GameObject Pickup(string name, ObjectiveItems objective, bool active = false)
    {
        var item = Trigger<PickableItems>(name, null, active);
        item.objective = objective;
        return item.gameObject;
    }

    static GameObject Clip(string name, GameObject parent)
    {
        var clip = Obj(name, parent, false);
        // With 0.05-second frames, a 4-second clip ends after 80 frames, so a "wait 4" is just
        // enough to reach its end.
        clip.AddComponent<VideoPlayer>().length = 4;
        return clip;
    }

    static Text Txt(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// A null onClick leaves the button without a listener, for script code to wire.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action onClick, bool active = true)
    {
        var button = Obj(name, parent, active).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static void Weapon(GameObject parent, string name, params int[] stats)
    {
        var weapon = Obj(name, parent).AddComponent<GameWeaponItem>();
        Set(weapon, "weaponName", name);
        var fields = new[] { "weaponUpgradesCount", "weaponDefaultDamage", "weaponMaxDamage", "weaponAccuracy", "weaponRange", "weaponMagazine" };
        // stats needs at least six values, one per field in this order; fewer makes the index run
        // out of range.
        for (int i = 0; i < fields.Length; i++) Set(weapon, fields[i], stats[i]);
        Set(weapon, "btn_Upgrades", Btn(name + "Upgrades", weapon.gameObject, null));
    }

    /// <summary>Sets a field as the scene's loading does, private [SerializeField] fields too.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
