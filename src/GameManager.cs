/*
 * Runs a gameplay scene for the level in GlobalValues.selectedLevel. Awake turns on that level's
 * objects, vehicle, camera, controls and parking marker, and schedules delayed steps with Invoke.
 * Update keeps the chosen arrow aimed at its destination and pauses on Escape. Trigger scripts
 * such as Excator call LevelCompleted through the static instance; it shows the star rating and
 * completion panel, writes progress to GlobalValues.levelStatus, and freezes time and audio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Indexed by level number in LevelCompleted. Levels 0 and 1 count as done only when their
    /// entry has no children left.
    /// </summary>
    public Transform[] levels;
    /// <summary>
    /// Children are indexed by level and are switched on or off only for levels 0 and 1.
    /// </summary>
    public Transform totalLevels;
    /// <summary>
    /// The children of vehicles and cam share the level index: child i is the vehicle and camera
    /// for level i.
    /// </summary>
    public Transform vehicles;
    public Transform cam;
    /// <summary>
    /// Assigned in Awake without a check, so the most recently awoken GameManager is the one the
    /// trigger scripts reach.
    /// </summary>
    public static GameManager instance;
    public GameObject levelComplete;
    public GameObject armLevel5;
    public GameObject level5truck;
    public GameObject activePlayer;
    /// <summary>
    /// Four parking markers; Awake shows at most one, chosen by level, and the chosen arrow points
    /// at it.
    /// </summary>
    public GameObject [] parkhere;
    public GameObject[] controls;
    GameObject activeCam;
    float tpsHigherLimit;
    float tpsLowerLimit;
    public GameObject level3Truck;
    public GameObject level3Pointer;
    public GameObject level4;
    public GameObject pausePanel;
    public GameObject level2ColliderSet;
    public Transform[] lookArArrow;
    /// <summary>
    /// Stays null on levels without a parking marker, so Update skips the LookAt.
    /// </summary>
    Transform currentArrow;
    Transform currentDestination;
    public GameObject instruction;
    public Transform stars;
    public GameObject map;
    public GameObject lev3CarObj1;
    public GameObject lev3CarObj2;

    /// <summary>
    /// instance is assigned here, so LevelCompleted calls from trigger scripts find this object.
    /// </summary>
    private void Awake() {
        Invoke("Loadads", 1);
        if (GlobalValues.selectedLevel==0 || GlobalValues.selectedLevel == 1) {
            map.SetActive(false);
        }
        tpsHigherLimit = 10;
        instance = this;
        GlobalValues.gameWin = false;
        // From level 2 up only the vehicle and camera are chosen, and totalLevels is left as the
        // scene has it. activePlayer is assigned only on this path. cam needs at least as many
        // children as vehicles, because cam's child i is touched for every vehicle index.
        if (GlobalValues.selectedLevel >= 2) {
            for (int i = 0; i < vehicles.childCount; i++) {
                if (GlobalValues.selectedLevel == i) {
                    vehicles.GetChild(i).gameObject.SetActive(true);
                    cam.GetChild(i).gameObject.SetActive(true);
                    activePlayer = vehicles.GetChild(i).gameObject;
                    activeCam = cam.GetChild(i).gameObject;
                } else {
                    vehicles.GetChild(i).gameObject.SetActive(false);
                    cam.GetChild(i).gameObject.SetActive(false);
                }
            }
        } else {
            // Levels 0 and 1 also toggle the matching child of totalLevels, so vehicles and cam
            // need at least totalLevels.childCount children.
            for (int i = 0; i < totalLevels.childCount; i++) {
                if (GlobalValues.selectedLevel == i) {
                    totalLevels.GetChild(i).gameObject.SetActive(true);
                    vehicles.GetChild(i).gameObject.SetActive(true);
                    cam.GetChild(i).gameObject.SetActive(true);
                    activeCam = cam.GetChild(i).gameObject;
                } else {
                    totalLevels.GetChild(i).gameObject.SetActive(false);
                    vehicles.GetChild(i).gameObject.SetActive(false);
                    cam.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        // Levels 1 and 4 show only controls[0] plus the level4 object. Level 2 shows both control
        // sets, its truck and pointer, and two extra cars a second later. Every other level hides
        // both control sets.
        if (GlobalValues.selectedLevel ==1 || GlobalValues.selectedLevel ==2 || GlobalValues.selectedLevel ==4) {
            if (GlobalValues.selectedLevel ==1 || GlobalValues.selectedLevel == 4) {
                controls[0].SetActive(true);
                controls[1].SetActive(false);
                level4.SetActive(true);
                if (GlobalValues.selectedLevel == 1) {
                    // Level 1 adds the arm trigger after 2 seconds; level 4 schedules the same
                    // call at the end of Awake.
                    Invoke("addCollider", 2);
                }
            }
            if (GlobalValues.selectedLevel == 2) {
                controls[0].SetActive(true);
                controls[1].SetActive(true);
                level3Truck.SetActive(true);
                level3Pointer.SetActive(true);
                Invoke("Lev3wait", 1);
            }
        } else {
            controls[0].SetActive(false);
            controls[1].SetActive(false);
        }
        // Each level with a destination shows one parkhere marker and picks the arrow that tracks
        // it. For example, level 5 shows parkhere[0] with lookArArrow[1]. Levels 8 and 9 share
        // parkhere[3] but use different arrows.
        if (GlobalValues.selectedLevel == 3) {
            parkhere[1].SetActive(false);
            parkhere[2].SetActive(true);
            parkhere[0].SetActive(false);
            parkhere[3].SetActive(false);
            currentDestination = parkhere[2].transform;
            currentArrow = lookArArrow[0];
            
        } else if (GlobalValues.selectedLevel == 6 ) {
            Debug.LogError("seven");
            parkhere[0].SetActive(false);
            parkhere[1].SetActive(true);
            parkhere[2].SetActive(false);
            parkhere[3].SetActive(false);
            tpsHigherLimit = 15;
            currentDestination = parkhere[1].transform;
            currentArrow = lookArArrow[2];
        } else if (GlobalValues.selectedLevel == 5) {
            level5truck.SetActive(false);
            parkhere[1].SetActive(false);
            parkhere[0].SetActive(true);
            parkhere[2].SetActive(false);
            parkhere[3].SetActive(false);
            currentDestination = parkhere[0].transform;
            currentArrow = lookArArrow[1];
        } else if (GlobalValues.selectedLevel == 7) {
            parkhere[1].SetActive(false);
            parkhere[0].SetActive(false);
            parkhere[2].SetActive(true);
            parkhere[3].SetActive(false);
            currentDestination = parkhere[2].transform;
            currentArrow = lookArArrow[3];
        } else if (GlobalValues.selectedLevel == 8) {
            parkhere[1].SetActive(false);
            parkhere[0].SetActive(false);
            parkhere[2].SetActive(false);
            parkhere[3].SetActive(true);
            currentDestination = parkhere[3].transform;
            currentArrow = lookArArrow[4];

        } else if (GlobalValues.selectedLevel == 9) {
            parkhere[1].SetActive(false);
            parkhere[0].SetActive(false);
            parkhere[2].SetActive(false);
            parkhere[3].SetActive(true);
            currentDestination = parkhere[3].transform;
            currentArrow = lookArArrow[5];
        } else {
            // Levels 0, 1, 2 and 4 land here: no marker is shown and currentArrow stays null.
            parkhere[0].SetActive(false);
            parkhere[1].SetActive(false);
            parkhere[2].SetActive(false);
            parkhere[3].SetActive(false);
        }
        // Time.timeScale persists across scene loads, and LevelCompleted and Pause set it to 0.
        // Resetting it here unfreezes the new scene. Invoke delays run on scaled time, so this
        // reset is also what lets the calls scheduled above fire.
        Time.timeScale = 1;
        if (GlobalValues.selectedLevel == 4) {
            Invoke("addCollider", 2);
        }
    }

    // Use this for initialization
    void Start() {
        // instructions has ten entries, so selectedLevel must be between 0 and 9 here.
        instruction.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GlobalValues.instructions[GlobalValues.selectedLevel];
        // The instruction panel is hidden after 4 seconds by scaling it to zero.
        Invoke("InstructionOff", 4);
    }

    
    public void InstructionOff() {
        iTween.ScaleTo(instruction, iTween.Hash("scale", new Vector3(0, 0, 0), "time", .4f, "ignoretimescale", true, "easetype", "linear"));
    }

    // Update is called once per frame
    void Update () {
        if (currentArrow != null) {
            currentArrow.LookAt(currentDestination);
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Pause();
        }
    }
    /// <summary>
    /// Adds a trigger BoxCollider to armLevel5 and halves it on every axis, so a 2×4×2 box becomes
    /// 1×2×1. GetComponent returns the first BoxCollider on the object, so the halving applies to
    /// the new box only when it is the only one there.
    /// </summary>
    public void addCollider() {
        BoxCollider newBox=armLevel5.AddComponent<BoxCollider>();
        newBox.isTrigger = true;
        armLevel5.GetComponent<BoxCollider>().size = new Vector3(armLevel5.GetComponent<BoxCollider>().size.x / 2, armLevel5.GetComponent<BoxCollider>().size.y / 2, armLevel5.GetComponent<BoxCollider>().size.z / 2);
    }
    /// <summary>
    /// Has three paths. Levels below 2 finish only when their levels entry has no children left,
    /// and calls made while children remain do nothing. selectedLevel 9 shows stars and the panel
    /// without touching levelStatus. Any other levelNumber of 2 or more does the full completion.
    /// Every completing path pauses time and audio.
    /// </summary>
    public void LevelCompleted(int levelNumber) {
        if (levelNumber < 2 && levels[levelNumber].childCount==0) {
            Debug.LogError("LevelOne Completed");
            iTween.ScaleTo(levelComplete, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .4f, "ignoretimescale", true, "easetype", "linear"));
            // levelStatus is a comma list indexed by level, and completing level n writes "0" at
            // index n+1. With the default "0,1,1,1,1,1,1,1,1,1", finishing level 0 gives
            // "0,0,1,1,1,1,1,1,1,1".
            string[] levelStatus = GlobalValues.levelStatus.Split(',');
            levelStatus[GlobalValues.selectedLevel + 1] = "0";
            GlobalValues.levelStatus = string.Join(",", levelStatus);
            GlobalValues.gameWin = true;
            // Stars depend on GlobalValues.timer: above 60 gives three, 31 to 60 gives two, and 30
            // or less gives one. For example, a timer of 45 shows the first two stars.
            if (GlobalValues.timer>60) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(true);
                stars.GetChild(2).gameObject.SetActive(true);
            }
            if (GlobalValues.timer <= 60 && GlobalValues.timer > 30) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(true);
                stars.GetChild(2).gameObject.SetActive(false);
            }
            if (GlobalValues.timer <= 30) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(false);
                stars.GetChild(2).gameObject.SetActive(false);
            }
            // Time stops after the panel tween has started; the tween's ignoretimescale option
            // lets it still play.
            Time.timeScale = 0;
            AudioListener.pause = true;
        }
        // Checked separately from the first branch. Level 9 skips the levelStatus write, where
        // index selectedLevel+1 would be 10, past the ten default entries.
        if (GlobalValues.selectedLevel == 9) {
            Time.timeScale = 0;
            GlobalValues.gameWin = true;
            if (GlobalValues.timer > 60) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(true);
                stars.GetChild(2).gameObject.SetActive(true);
            }
            if (GlobalValues.timer <= 60 && GlobalValues.timer > 30) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(true);
                stars.GetChild(2).gameObject.SetActive(false);
            }
            if (GlobalValues.timer <=30) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(false);
                stars.GetChild(2).gameObject.SetActive(false);
            }
            iTween.ScaleTo(levelComplete, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .4f, "ignoretimescale", true, "easetype", "linear"));
            AudioListener.pause = true;
            
        } else if (levelNumber >= 2) {
            Debug.LogWarning("LevelOne Completed");


            if (GlobalValues.timer > 60) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(true);
                stars.GetChild(2).gameObject.SetActive(true);
            }
            if (GlobalValues.timer <= 60 && GlobalValues.timer > 30) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(true);
                stars.GetChild(2).gameObject.SetActive(false);
            }
            if (GlobalValues.timer <=30) {
                stars.GetChild(0).gameObject.SetActive(true);
                stars.GetChild(1).gameObject.SetActive(false);
                stars.GetChild(2).gameObject.SetActive(false);
            }


            iTween.ScaleTo(levelComplete, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .4f, "ignoretimescale", true, "easetype", "linear"));
            string[] levelStatus = GlobalValues.levelStatus.Split(',');
            levelStatus[GlobalValues.selectedLevel + 1] = "0";
            GlobalValues.levelStatus = string.Join(",", levelStatus);
            GlobalValues.gameWin = true;
            AudioListener.pause = true;
            Time.timeScale = 0;
        }
        
    }
    public void RePlay() {
        // Loads the Missions scene by name; that scene must be in the build settings.
        SceneManager.LoadScene("Missions");
    }
    public void Resume() {
        Time.timeScale = 1;
        AudioListener.pause = false;
        iTween.ScaleTo(pausePanel, iTween.Hash("scale", new Vector3(0, 0, 0), "time", .4f, "ignoretimescale", true, "easetype", "linear"));
    }
    /// <summary>
    /// Called from the Escape key in Update. The tween must ignore timescale because time stops one
    /// line earlier.
    /// </summary>
    public void Pause() {
        AudioListener.pause = true;
        Time.timeScale = 0;
        iTween.ScaleTo(pausePanel, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .4f, "ignoretimescale", true, "easetype", "linear"));
    }
    void Loadads() {
    }
    /// <summary>
    /// Invoked one second after Awake on level 2 to bring in two extra cars.
    /// </summary>
    void Lev3wait() {
        lev3CarObj1.SetActive(true);
        lev3CarObj2.SetActive(true);
    }
}
