// The start, doing Unity's part as host: builds what the menu and level scenes would hold, creates the
// game's scripts on them, runs frames and delivers presses and contacts, then prints what the scripts did.
// Usage: dotnet run --project example -- LEVEL (0 to 9)
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main plays a short run in the order a player would: the menu first, then one level chosen from
/// the argument, then a replay. Each call that stands for a tap or key is followed by a Host.Frame,
/// because scripts only react inside frames and Input.Press lasts only until the end of the next
/// frame.
/// </summary>
public static class Program {
    public static void Main(string[] args) {
        // Menu only builds objects. The Awake and Start of Home and AdManager first run in the
        // Frame(0) below, which moves time by nothing but still runs the whole loop, so the icons
        // are read after it.
        Home home = Menu();
        Host.Frame(0);
        Console.WriteLine("icons: " + home.musicImage.sprite.name + ", " + home.soundImage.sprite.name);
        // Music and Sound are called directly, as their buttons would be; the next line prints the
        // flags and icons they leave behind.
        home.Music();
        home.Sound();
        Console.WriteLine("music " + GlobalValues.music + " (" + home.musicImage.sprite.name + "), sound " + GlobalValues.sound + " (" + home.soundImage.sprite.name + ")");
        home.Setting();
        // The Escape press after opening settings is read in the frame that follows it. The
        // panel's activeSelf is printed to show what that press did, and a second press and frame
        // come after.
        Input.Press(KeyCode.Escape);
        Host.Frame(0.1f);
        Console.WriteLine("settings panel open: " + home.settingPanel.activeSelf);
        Input.Press(KeyCode.Escape);
        Host.Frame(0.1f);

        // int.Parse throws on an argument that is not a number. The level scene built below has
        // ten vehicles and ten cameras, indexes 0 to 9, which the vehicle listing reads.
        GlobalValues.selectedLevel = args.Length > 0 ? int.Parse(args[0]) : 0;
        // LoadScene destroys every root object of the menu not kept by DontDestroyOnLoad, together
        // with its children, so Find can no longer return menu objects. The level is built only
        // after this call, so its own objects survive.
        SceneManager.LoadScene("Level");
        GameManager manager = Level();
        Host.Frame(0);
        Console.WriteLine("level " + GlobalValues.selectedLevel + ": " + manager.instruction.transform.GetChild(0).GetComponent<Text>().text);
        // Lists the indexes of the ten vehicles left active by setup, along with the state of the
        // level 2 truck and pointer, both controls and the map.
        Console.WriteLine("vehicles on: " + string.Join(", ", Enumerable.Range(0, 10).Where(i => manager.vehicles.GetChild(i).gameObject.activeSelf))
            + "; truck " + manager.level3Truck.activeSelf + ", pointer " + manager.level3Pointer.activeSelf
            + ", controls " + manager.controls[0].activeSelf + "/" + manager.controls[1].activeSelf + ", map " + manager.map.activeSelf);
        // These frames add 4.5 seconds of scaled time. Invoke calls due by then fire, since Frame
        // runs those whose due time has passed, and the instruction's scale tween moves on.
        Host.Frame(2);
        Host.Frame(2);
        Host.Frame(0.5f);
        Console.WriteLine("instruction scale: " + manager.instruction.transform.localScale);
        // The tests expect Escape to set the time scale to 0. deltaTime is then zero, so the 0.1
        // and 0.5 second frames can only move tweens that run on unscaled time, such as the pause
        // panel's.
        Input.Press(KeyCode.Escape);
        Host.Frame(0.1f);
        Host.Frame(0.5f);
        Console.WriteLine("paused: time scale " + Time.timeScale + ", pause panel " + manager.pausePanel.transform.localScale);
        // Resume is called directly, as a button would call it, and the half-second frame lets the
        // panel's tween run.
        manager.Resume();
        Host.Frame(0.5f);
        Play(manager);
        // Counts the active children among the three stars and prints the saved unlock list.
        Console.WriteLine("stars: " + Enumerable.Range(0, 3).Count(i => manager.stars.GetChild(i).gameObject.activeSelf) + ", levelStatus: " + GlobalValues.levelStatus);
        // RePlay ends the run; the scene name printed is whatever LoadScene last recorded.
        manager.RePlay();
        Console.WriteLine("scene: " + SceneManager.loadedScene);
    }

    /// <summary>
    /// Play finishes the chosen level by the route its kind needs. Levels 0 and 1 lift and drop a
    /// box with a fork lift, levels 2 and 4 feed three loads to a truck, and all other levels only
    /// print where the parking arrows point.
    /// </summary>
    static void Play(GameManager manager) {
        int level = GlobalValues.selectedLevel;
        if (level < 2) {
            GameObject vehicle = manager.vehicles.GetChild(level).gameObject;
            // Holding the screen with Up selected for 40 frames of 0.05 seconds gives two seconds
            // of lifting. The tests see the fork reach about 2 only after 2.8 seconds, so its
            // height is printed here.
            Input.mouseHeld = true;
            EventSystem.current.currentSelectedGameObject = GameObject.Find("Up");
            for (int i = 0; i < 40; i++) {
                Host.Frame(0.05f);
            }
            Input.mouseHeld = false;
            Console.WriteLine("fork at " + vehicle.GetComponent<Lifter>().lifter.localPosition.y);
            Collider marker = GameObject.Find("DropoffMarker").GetComponent<Collider>();
            // SendMessage calls the method of that name on each script of the vehicle by
            // reflection. The first child of the level's Boxes is the box, which the tests expect
            // the fork to pick up before the drop-off marker is entered and left.
            vehicle.SendMessage("OnTriggerEnter", manager.levels[level].GetChild(0).GetComponent<Collider>());
            vehicle.SendMessage("OnTriggerEnter", marker);
            vehicle.SendMessage("OnTriggerExit", marker);
        } else if (level == 2 || level == 4) {
            // Level 2 uses the Excator truck, and level 4 uses the FrontEndLoader truck that is
            // the only child of Level4. Both are named Truck, so they are reached through fields
            // rather than through Find.
            GameObject truck = level == 2 ? manager.level3Truck : manager.level4.transform.GetChild(0).gameObject;
            Transform loads = GameObject.Find("Loads").transform;
            for (int i = 0; i < loads.childCount; i++) {
                // Each of the three loads touches the truck once. The two-second frame after the
                // loop covers the delay the tests see between the third load and completion.
                truck.SendMessage("OnTriggerEnter", loads.GetChild(i).GetComponent<Collider>());
            }
            Host.Frame(2);
        } else {
            Host.Frame(0.1f);
            // Only arrows that LookAt has turned away from the default forward of (0, 0, 1) are
            // printed. An arrow whose target lies straight ahead also keeps z 1 and is skipped.
            foreach (Transform arrow in manager.lookArArrow.Where(arrow => arrow.forward.z != 1)) {
                Console.WriteLine(arrow.name + " points " + arrow.forward);
            }
        }
        // Half a second matches the 0.1 and 0.4 second frames after which the tests find the
        // completion panel at full scale.
        Host.Frame(0.5f);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true) {
        // New objects start as roots at the origin with scale 1. Passing active false hides the
        // object and all its children from Find and from the host loop until something activates
        // it.
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The menu scene: AdManager, Home with its icons and settings panel, and the Music and Sound
    /// audio sources.
    /// </summary>
    public static Home Menu() {
        Make("AdManager").AddComponent<AdManager>();
        Make("Music").AddComponent<AudioSource>();
        Make("Sound").AddComponent<AudioSource>();
        Home home = Make("Home").AddComponent<Home>();
        home.musicImage = Make("MusicButton").AddComponent<Image>();
        home.soundImage = Make("SoundButton").AddComponent<Image>();
        // The settings panel starts inactive.
        home.settingPanel = Make("SettingPanel", null, false);
        return home;
    }

    /// <summary>
    /// The level scene: every object GameManager reaches, a Lifter on the two fork lifts with a box
    /// and a drop-off marker each, the Excator truck of level 2, the FrontEndLoader truck of level 4,
    /// and three loads for them.
    /// </summary>
    public static GameManager Level() {
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.totalLevels = Make("TotalLevels").transform;
        manager.vehicles = Make("Vehicles").transform;
        manager.cam = Make("Cameras").transform;
        // Vehicle i and Camera i serve level i. All start inactive, and the tests expect setup to
        // switch on the selected pair.
        for (int i = 0; i < 10; i++) {
            Make("Vehicle" + i, manager.vehicles, false);
            Make("Camera" + i, manager.cam, false);
        }
        Make("sounds").AddComponent<AudioSource>();
        // Up and Down are bare objects whose only use is to be placed in
        // EventSystem.current.currentSelectedGameObject as the held button.
        Make("Up");
        Make("Down");
        // levels holds the Boxes transform of each fork lift level, not the level root, so
        // levels[i].GetChild(0) is that level's box.
        manager.levels = new Transform[2];
        for (int i = 0; i < 2; i++) {
            Transform level = Make("Level" + i, manager.totalLevels, false).transform;
            manager.levels[i] = Make("Boxes", level).transform;
            GameObject box = Make("box", manager.levels[i]);
            // The box starts as a trigger. The tests expect it to lose that flag and gain a
            // Rigidbody when dropped, and to lose its BoxMarker child when picked up.
            box.AddComponent<BoxCollider>().isTrigger = true;
            Make("BoxMarker", box.transform);
            // Both levels get a DropoffMarker. With only the selected level root active, as the
            // tests expect of setup, Find returns that level's marker.
            Make("DropoffMarker", level).AddComponent<BoxCollider>().isTrigger = true;
            GameObject vehicle = manager.vehicles.GetChild(i).gameObject;
            vehicle.AddComponent<Lifter>().lifter = Make("Fork", vehicle.transform).transform;
        }
        // Arm is a child of vehicle 4. The tests expect a trigger BoxCollider to be added to it
        // about two seconds into levels 1 and 4.
        manager.armLevel5 = Make("Arm", manager.vehicles.GetChild(4));
        manager.level5truck = Make("Level5Truck");
        manager.parkhere = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            manager.parkhere[i] = Make("ParkHere" + i);
            // The markers sit on z 30 at x = 10i - 15, which gives -15, -5, 5 and 15.
            manager.parkhere[i].transform.localPosition = new Vector3(10 * i - 15, 0, 30);
        }
        manager.lookArArrow = new Transform[6];
        for (int i = 0; i < 6; i++) {
            manager.lookArArrow[i] = Make("Arrow" + i).transform;
        }
        manager.controls = new GameObject[] { Make("Controls0"), Make("Controls1") };
        // The Bar image sits inside an inactive FillBar and is shared by both trucks; the tests
        // expect its parent to be switched on in level 2.
        Image fillBar = Make("Bar", Make("FillBar", null, false).transform).AddComponent<Image>();
        manager.level3Truck = Make("Truck", null, false);
        Excator excator = manager.level3Truck.AddComponent<Excator>();
        excator.fill = Make("Fill", manager.level3Truck.transform).transform;
        excator.fillBar = fillBar;
        manager.level3Pointer = Make("Pointer", null, false);
        manager.level4 = Make("Level4", null, false);
        GameObject loaderTruck = Make("Truck", manager.level4.transform);
        FrontEndLoader loader = loaderTruck.AddComponent<FrontEndLoader>();
        loader.fill = Make("Fill", loaderTruck.transform).transform;
        loader.fillBar = fillBar;
        // Both fill transforms start at zero scale. The tests expect x to reach 0.9 for the
        // excavator and 3 for the loader after three loads.
        excator.fill.localScale = loader.fill.localScale = new Vector3(0, 0, 0);
        Transform loads = Make("Loads").transform;
        for (int i = 0; i < 3; i++) {
            GameObject load = Make("Load" + i, loads);
            // The loads carry plain colliders, not triggers, each with Mud and Mark children.
            load.AddComponent<BoxCollider>();
            Make("Mud", load.transform);
            Make("Mark", load.transform);
        }
        manager.lev3CarObj1 = Make("Car1", null, false);
        manager.lev3CarObj2 = Make("Car2", null, false);
        manager.pausePanel = Make("PausePanel");
        manager.levelComplete = Make("LevelComplete");
        // The panels start at zero scale, so showing one means tweening it to scale 1.
        manager.pausePanel.transform.localScale = manager.levelComplete.transform.localScale = new Vector3(0, 0, 0);
        manager.instruction = Make("Instruction");
        // Main reads the instruction text from this first child.
        Make("Text", manager.instruction.transform).AddComponent<Text>();
        manager.stars = Make("Stars").transform;
        // The three stars start inactive.
        for (int i = 0; i < 3; i++) {
            Make("Star" + i, manager.stars, false);
        }
        manager.map = Make("Map");
        return manager;
    }
}
