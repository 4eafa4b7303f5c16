/*
 * Checks the level scripts on the GameManager that Level(n) returns, driving them as Unity would
 * through Host.Frame, Input, EventSystem and SendMessage. Most tests either advance scaled time in
 * frames of chosen length to bracket when a timed step fires, or call the manager's handlers
 * directly. They then read active flags, local scales, GlobalValues and the text in log.
 * GlobalValues.levelStatus holds ten flags, and the expected strings show that completing level n
 * turns slot n+1 from 1 to 0 and that completing the last level changes nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest {
    /// <summary>
    /// Checks setup for three kinds of level. Level 0 has its vehicle, camera and root passing On,
    /// with no map or controls. Level 2 adds the truck, pointer, both controls and the map but no
    /// parking marker. Level 3 shows parkhere[2] only.
    /// </summary>
    [Fact]
    public void LevelSetUpSwitchesOnTheLevelsObjects() {
        GameManager manager = Level(0);
        Assert.True(On(manager.vehicles, 0) && On(manager.cam, 0) && On(manager.totalLevels, 0));
        Assert.False(On(manager.totalLevels, 1) || On(manager.vehicles, 1) || manager.map.activeSelf || manager.controls[0].activeSelf);
        Assert.Equal(GlobalValues.instructions[0], manager.instruction.transform.GetChild(0).GetComponent<Text>().text);
        manager = Level(2);
        Assert.True(On(manager.vehicles, 2) && On(manager.cam, 2) && manager.level3Truck.activeSelf && manager.level3Pointer.activeSelf);
        Assert.True(manager.controls[0].activeSelf && manager.controls[1].activeSelf && manager.map.activeSelf);
        Assert.False(On(manager.vehicles, 3) || manager.parkhere.Any(marker => marker.activeSelf));
        manager = Level(3);
        Assert.True(On(manager.vehicles, 3) && manager.parkhere[2].activeSelf);
        Assert.False(On(manager.vehicles, 2) || manager.parkhere[0].activeSelf || manager.controls[0].activeSelf);
    }

    [Fact]
    public void TimedSetUpBringsCarsInstructionAndArmTrigger() {
        GameManager manager = Level(2);
        Host.Frame(0.9f);
        Assert.False(manager.lev3CarObj1.activeSelf);
        Host.Frame(0.2f);
        Assert.True(manager.lev3CarObj1.activeSelf && manager.lev3CarObj2.activeSelf);
        Host.Frame(2.8f);
        Assert.Equal(1, manager.instruction.transform.localScale.x);
        Host.Frame(0.2f);
        Host.Frame(0.4f);
        Assert.Equal(0, manager.instruction.transform.localScale.x);
        foreach (int level in new[] { 1, 4 }) {
            manager = Level(level);
            Host.Frame(1.9f);
            Assert.Null(manager.armLevel5.GetComponent<BoxCollider>());
            Host.Frame(0.2f);
            BoxCollider arm = manager.armLevel5.GetComponent<BoxCollider>();
            Assert.True(arm.isTrigger);
            Assert.Equal(0.5f, arm.size.y);
        }
    }

    [Fact]
    public void ParkingArrowFollowsItsMarker() {
        GameManager manager = Level(5);
        manager.parkhere[0].transform.localPosition = new Vector3(3, 0, 4);
        Host.Frame(0.1f);
        Assert.Equal(0.6f, manager.lookArArrow[1].forward.x, 3);
        manager.parkhere[0].transform.localPosition = new Vector3(-4, 0, 3);
        Host.Frame(0.1f);
        Assert.Equal(-0.8f, manager.lookArArrow[1].forward.x, 3);
        Assert.Equal(0.6f, manager.lookArArrow[1].forward.z, 3);
    }

    [Fact]
    public void PauseResumeAndReplay() {
        GameManager manager = Level(3);
        Input.Press(KeyCode.Escape);
        Host.Frame(0.1f);
        Assert.True(Time.timeScale == 0 && AudioListener.pause);
        Host.Frame(0.4f);
        Assert.Equal(1, manager.pausePanel.transform.localScale.x);
        manager.Resume();
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
        Host.Frame(0.4f);
        Assert.Equal(0, manager.pausePanel.transform.localScale.x);
        manager.RePlay();
        Assert.Equal("Missions", SceneManager.loadedScene);
        Assert.Null(GameObject.Find("GameManager"));
    }

    [Fact]
    public void CompletionUnlocksTheNextLevelWithStarsByTime() {
        GameManager manager = Level(5);
        GlobalValues.timer = 61;
        manager.LevelCompleted(5);
        Assert.Equal("0,1,1,1,1,1,0,1,1,1", GlobalValues.levelStatus);
        Assert.True(GlobalValues.gameWin && AudioListener.pause && Time.timeScale == 0);
        Assert.Equal(3, Stars(manager));
        Host.Frame(0.1f);
        Host.Frame(0.4f);
        Assert.Equal(1, manager.levelComplete.transform.localScale.x);
        GlobalValues.timer = 60;
        manager.LevelCompleted(5);
        Assert.Equal(2, Stars(manager));
        GlobalValues.timer = 30;
        manager.LevelCompleted(5);
        Assert.Equal(1, Stars(manager));
    }

    [Fact]
    public void LastLevelCompletesWithoutUnlocking() {
        GameManager manager = Level(9);
        GlobalValues.timer = 45;
        manager.LevelCompleted(9);
        Assert.True(GlobalValues.gameWin && Time.timeScale == 0);
        Assert.Equal(2, Stars(manager));
        Assert.Equal("0,1,1,1,1,1,1,1,1,1", GlobalValues.levelStatus);
    }

    [Fact]
    public void ThreeLoadsFillTheExcavatorTruck() {
        GameManager manager = Level(2);
        Excator excator = manager.level3Truck.GetComponent<Excator>();
        Assert.True(excator.fillBar.transform.parent.gameObject.activeSelf);
        Transform loads = GameObject.Find("Loads").transform;
        for (int i = 0; i < 3; i++) {
            manager.level3Truck.SendMessage("OnTriggerEnter", loads.GetChild(i).GetComponent<Collider>());
        }
        Assert.Equal(0.9f, excator.fill.localScale.x, 3);
        Assert.Equal(1, excator.fillBar.fillAmount);
        Host.Frame(1.9f);
        Assert.False(GlobalValues.gameWin);
        Host.Frame(0.2f);
        Assert.Equal("0,1,1,0,1,1,1,1,1,1", GlobalValues.levelStatus);
        manager.level3Truck.SendMessage("OnTriggerEnter", loads.GetChild(0).GetComponent<Collider>());
        Assert.Equal(0.9f, excator.fill.localScale.x, 3);
        Assert.EndsWith("Load0\n", log.ToString());
    }

    [Fact]
    public void ThirdLoadCompletesTheLoaderLevel() {
        GameManager manager = Level(4);
        GameObject truck = manager.level4.transform.GetChild(0).gameObject;
        Transform loads = GameObject.Find("Loads").transform;
        for (int i = 0; i < 3; i++) {
            truck.SendMessage("OnTriggerEnter", loads.GetChild(i).GetComponent<Collider>());
        }
        Assert.Equal(3, truck.GetComponent<FrontEndLoader>().fill.localScale.x);
        Host.Frame(2);
        Assert.Equal("0,1,1,1,1,0,1,1,1,1", GlobalValues.levelStatus);
    }

    [Fact]
    public void ForkLiftCarriesTheBoxToTheDropOff() {
        GameManager manager = Level(0);
        GameObject vehicle = manager.vehicles.GetChild(0).gameObject;
        Transform fork = vehicle.GetComponent<Lifter>().lifter;
        Input.mouseHeld = true;
        EventSystem.current.currentSelectedGameObject = GameObject.Find("Down");
        Host.Frame(0.1f);
        Assert.Equal(0, fork.localPosition.y);
        EventSystem.current.currentSelectedGameObject = GameObject.Find("Up");
        for (int i = 0; i < 140; i++) {
            Host.Frame(0.02f);
        }
        Assert.InRange(fork.localPosition.y, 1.98f, 2);
        Assert.InRange(GameObject.Find("sounds").GetComponent<AudioSource>().time, 2.7f, 2.8f);
        EventSystem.current.currentSelectedGameObject = GameObject.Find("Down");
        Host.Frame(0.02f);
        Assert.InRange(fork.localPosition.y, 1.97f, 1.99f);
        Transform box = manager.levels[0].GetChild(0);
        Collider marker = GameObject.Find("DropoffMarker").GetComponent<Collider>();
        vehicle.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
        Assert.Equal(fork, box.parent);
        Assert.Equal(0, box.childCount);
        vehicle.SendMessage("OnTriggerEnter", marker);
        Assert.Null(box.parent);
        Assert.False(box.GetComponent<BoxCollider>().isTrigger || box.GetComponent<Rigidbody>() == null);
        Assert.Equal("0,0,1,1,1,1,1,1,1,1", GlobalValues.levelStatus);
        vehicle.SendMessage("OnTriggerExit", marker);
        Assert.Null(GameObject.Find("DropoffMarker"));
    }

    [Fact]
    public void ForkLiftHoldsOneBoxAndCompletesOnlyWithNoBoxLeft() {
        GameManager manager = Level(1);
        GameObject vehicle = manager.vehicles.GetChild(1).gameObject;
        Transform first = manager.levels[1].GetChild(0);
        GameObject second = new GameObject("box");
        second.AddComponent<BoxCollider>();
        second.transform.SetParent(manager.levels[1]);
        Collider marker = GameObject.Find("DropoffMarker").GetComponent<Collider>();
        vehicle.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
        vehicle.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
        Assert.Equal(manager.levels[1], second.transform.parent);
        vehicle.SendMessage("OnTriggerEnter", marker);
        Assert.False(GlobalValues.gameWin);
        vehicle.SendMessage("OnTriggerExit", marker);
        vehicle.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
        Assert.Equal(vehicle.GetComponent<Lifter>().lifter, second.transform.parent);
        manager.LevelCompleted(1);
        Assert.Equal("0,1,0,1,1,1,1,1,1,1", GlobalValues.levelStatus);
    }

    [Fact]
    public void ProgressIsReadBackByALaterRun() {
        string folder = System.IO.Directory.CreateTempSubdirectory().FullName;
        PlayerPrefs.Open(folder);
        Assert.Equal("0,1,1,1,1,1,1,1,1,1", GlobalValues.levelStatus);
        GlobalValues.coins = 250;
        GlobalValues.lifeChance = 2;
        GlobalValues.levelStatus = "0,0,1,1,1,1,1,1,1,1";
        PlayerPrefs.Open(folder);
        Assert.Equal(250, GlobalValues.coins);
        Assert.Equal(2, GlobalValues.lifeChance);
        Assert.Equal("0,0,1,1,1,1,1,1,1,1", GlobalValues.levelStatus);
    }

    /// <summary>
    /// Counts, among the three star indexes, those for which On holds.
    /// </summary>
    static int Stars(GameManager manager) {
        return Enumerable.Range(0, 3).Count(i => On(manager.stars, i));
    }
}
