using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run: on an emptied scene with no AdManager kept from an earlier test,
/// with PlayerPrefs in a folder of its own and the console kept in log.
/// </summary>
public abstract class SceneTest {
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest() {
        SceneManager.LoadScene("Test");
        if (AdManager.instance) {
            UnityEngine.Object.Destroy(AdManager.instance.gameObject);
        }
        AdManager.instance = null;
        PlayerPrefs.Open(Directory.CreateTempSubdirectory().FullName);
        GlobalValues.timer = 180;
        Input.mouseHeld = false;
        Console.SetOut(log);
    }

    protected static GameManager Level(int level) {
        SceneManager.LoadScene("Level");
        GlobalValues.selectedLevel = level;
        GameManager manager = Program.Level();
        Host.Frame(0);
        return manager;
    }

    protected static bool On(Transform parent, int child) {
        return parent.GetChild(child).gameObject.activeSelf;
    }
}
