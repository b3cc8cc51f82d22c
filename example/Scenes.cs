/*
 * Builds the two scenes the host can load. Register lists them in build order, and each builder
 * creates named GameObjects and assigns them to script fields as the inspector would. Create, Add,
 * Objects and Materials make the named pieces. Wire then fills every public GameObject, Text or
 * AudioClip field still unset with an object named after that field, so commands can reach it by
 * that name. Host.Load runs a builder while Awake is held back, so scripts wake only after all
 * their references are in place.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build's two scenes, Main_Menu and Level: every object a script's fields point at, named
/// after that field and wired as the inspector would, with placeholder materials and clips.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Application.identifier = "com.example.citygame";
        // Clearing first keeps a second registration from duplicating entries; list order makes
        // Main_Menu index 0 and Level index 1, the indices LoadLevelAsync and LoadScene take.
        Host.Scenes.Clear();
        Host.Scenes.Add(("Main_Menu", MainMenu));
        Host.Scenes.Add(("Level", Level));
    }

    static void MainMenu()
    {
        Common();
        VehicleSelection garage = Add<VehicleSelection>("VehicleSelection");
        garage.vehicleMaterialList = Materials("vehicleMaterialList", 5);
        garage.vehicleList = Objects("vehicleList", 5);
        garage.vehicleBodyList = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Each body renderer is a child of its vehicle, named vehicleBodyList0 to
            // vehicleBodyList4, so deactivating a vehicle hides its body too.
            garage.vehicleBodyList[i] = Add<MeshRenderer>("vehicleBodyList" + i, garage.vehicleList[i]).gameObject;
            // Each vehicle gets its own Material_changer with one child renderer and five
            // materials.
            Material_changer changer = garage.vehicleList[i].AddComponent<Material_changer>();
            changer.MateriaList = new[] { Add<MeshRenderer>("MateriaList" + i, garage.vehicleList[i]) };
            changer.matList = Materials("matList", 5);
        }
        garage.vehicle_LowerLockList = Objects("vehicle_LowerLockList", 5);
        garage.ColorBtnList = Objects("ColorBtnList", 5);
        garage.ColorList = Objects("ColorList", 5);
        foreach (GameObject color in garage.ColorList)
        {
            color.AddComponent<Button>();
        }
        garage.StatsList = Objects("StatsList", 5);
        garage.continueBtn = Add<Button>("continueBtn").gameObject;
        // The pop-up starts inactive, and Host.Load enables only active root objects, so its Awake
        // waits until something activates it.
        garage.purchasingPopUp = Add<PurchasingPopUp>("purchasingPopUp", null, false).gameObject;
        garage.loadingPanel = Create("loadingPanel", null, false);
        Loading loading = garage.loadingPanel.AddComponent<Loading>();
        loading.SceneName = "Level";
        loading.bar = Add<Image>("bar", garage.loadingPanel);
        // Wire must come after the manual assignments, since it leaves set fields alone; of the
        // fields it fills, MsgPopUp and mainCam start inactive.
        Wire(garage, "MsgPopUp mainCam");

        SkinStoreManger store = Add<SkinStoreManger>("SkinStoreManger");
        store.rCPopupImg = Objects("rCPopupImg", 3);
        // Only rCPopupImg0 stays active.
        store.rCPopupImg[1].SetActive(false);
        store.rCPopupImg[2].SetActive(false);
        Wire(store, string.Empty);
    }

    static void Level()
    {
        Common();
        LevelManager level = Add<LevelManager>("LevelManager");
        // The twelfth checkpoint is a child of LevelManager; its BoxCollider is what checkPoint
        // turns off once entered.
        checkPoint mission = Add<checkPoint>("checkPoint", level.gameObject);
        mission.gameObject.AddComponent<BoxCollider>();
        mission.levelObjNo = 12;
        mission.missionState = LevelManager.LevelState.Start;
        LevelPoints points = Add<LevelPoints>("LevelPoints", level.gameObject);
        points.points = new[] { Create("points0", points.gameObject), Create("points1", points.gameObject) };
        // Rampage1 to Rampage11 are separate root objects, each with its own collider for the same
        // switch-off.
        for (int i = 1; i <= 11; i++)
        {
            checkPoint rampage = Add<checkPoint>("Rampage" + i);
            rampage.gameObject.AddComponent<BoxCollider>();
            rampage.levelObjNo = i;
            // Objectives 4, 6, 7 and 10 are drives; the others are fights.
            rampage.missionState = i == 4 || i == 6 || i == 7 || i == 10 ? LevelManager.LevelState.Start : LevelManager.LevelState.GangsterFight;
        }

        GameObject player = Create("Player");
        player.tag = "Player";
        // Host.Touch hands the toucher's Collider to OnTriggerEnter, so the player needs one for
        // checkPoint's tag check to get an argument.
        player.AddComponent<Collider>();
        // The same Animator goes to PlayerDamage, which sets its Player integer on death.
        player.AddComponent<PlayerDamage>().anim = player.AddComponent<Animator>();
        player.AddComponent<PlayerController>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<ThirdPersonUserControl>();
        player.AddComponent<SkinnedMeshRenderer>().material = new Material("playerMaterial");
        player.AddComponent<SkinChanger>().skinMaterial = Materials("skinMaterial", 3);
        level.Player = player;

        // Prefab takes Police out of the scene's object list, so it is never found, woken or
        // updated; its tag is still set on that object.
        level.policeMan = Host.Prefab(Create("Police"));
        level.policeMan.tag = "Human";
        level.PlayerPos = Objects("PlayerPos", 5);
        for (int i = 0; i < 5; i++)
        {
            // Spawn points lie on z = 50 at x = 100, 200, 300, 400 and 500.
            level.PlayerPos[i].transform.position = new Vector3(100f * (i + 1), 0f, 50f);
        }
        level.policeManInst = Objects("policeManInst", 2).Select(g => g.transform).ToArray();
        // Twelve texts, Objective 1 to Objective 12, as many as the checkpoint numbers above.
        level.LevelObj = Enumerable.Range(1, 12).Select(i => "Objective " + i).ToArray();
        level.missionTarget = Objects("missionTarget", 2);
        level.ref_CheckTrigger = Add<CheckTrigger>("goal");
        // tempVehicle and police are left null instead of being given objects.
        Wire(level, "ObjectivePanel gameOverObj1 timerGameOverObj policeActiveImg CivilianKillImage time_UI", "tempVehicle police");

        UIManager ui = Add<UIManager>("UIManager");
        ui.controlSettings = Host.Prefab(Create("controlSettings"));
        ui.controlSettings.AddComponent<VehicleSettings>();
        // The task panel moves from the origin to (0, 200, 0) in half a second when played.
        ui.taskDesPanel = Add<TweenPosition>("taskDesPanel");
        ui.taskDesPanel.to = new Vector3(0f, 200f, 0f);
        ui.taskDesPanel.duration = 0.5f;
        Wire(ui, "gameOver levelComplete pause taskTimerPanel crashPopUp Rate_us");

        Add<DamageManger>("Enemy");
        Add<DriveVehicle>("DriveVehicle");
        Add<GameControl>("GameControl");
        GameObject vehicle = Create("Vehicle");
        vehicle.tag = "Vehicle";
        vehicle.AddComponent<BoxCollider>();
        vehicle.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// What both scenes hold: the sound controller with its clips and the ads manager.
    /// </summary>
    static void Common()
    {
        // SoundController fetches this AudioSource in Awake; Wire then gives each AudioClip field
        // a clip named after the field.
        SoundController sound = Add<SoundController>("SoundController");
        sound.gameObject.AddComponent<AudioSource>();
        Wire(sound, string.Empty);
        Add<AdsManager>("AdsManager");
    }

    static GameObject Create(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays is false, and the active flag is applied only after parenting.
            go.transform.SetParent(parent.transform, false);
        }
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Create(name, parent, active).AddComponent<T>();
    }

    static GameObject[] Objects(string name, int count)
    {
        // The index is appended to the name: Objects("vehicleList", 5) makes vehicleList0 to
        // vehicleList4, all active root objects.
        return Enumerable.Range(0, count).Select(i => Create(name + i)).ToArray();
    }

    static Material[] Materials(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Material(name + i)).ToArray();
    }

    /// <summary>
    /// Gives each public GameObject, Text and AudioClip field of script that is still unset an
    /// object named after the field; the hidden ones start inactive, the skipped ones stay unset.
    /// </summary>
    static void Wire(Component script, string hidden, string skipped = "")
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // A field already assigned keeps its value, and any name in skipped stays null; both
            // lists are space-separated.
            if (field.GetValue(script) != null || skipped.Split(' ').Contains(field.Name))
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                // The object is active unless its field name is in hidden.
                field.SetValue(script, Create(field.Name, null, !hidden.Split(' ').Contains(field.Name)));
            }
            else if (field.FieldType == typeof(Text))
            {
                // A Text field gets its own active object carrying a Text component, both named
                // after the field.
                field.SetValue(script, Add<Text>(field.Name));
            }
            else if (field.FieldType == typeof(AudioClip))
            {
                // Fields of any other type are left as they are.
                field.SetValue(script, new AudioClip(field.Name));
            }
        }
    }
}
