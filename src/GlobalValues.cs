/*
 * Holds values shared across scenes. Plain static fields last only for the app session. coins,
 * lifeChance and levelStatus are stored in PlayerPrefs and saved to disk on every write.
 */
using UnityEngine;

public class GlobalValues : MonoBehaviour {
    public static int selectedLevel=0;
    public static bool chanceGained=false;
    public static bool music = true;
    public static bool sound = true;
    public static bool gameWin=false;
    public static string[] temp = null;

    public static Vector3 extraFirePos;
    public static int coinsReward;

    public static GameObject player;
    public static int timer=180;

    /// <summary>
    /// One entry per level from 0 to 9, read by GameManager.Start using selectedLevel as the index;
    /// all ten hold the same text.
    /// </summary>
    public static string[] instructions = {
        "在限定时间内，清理带红色标记的物体", "在限定时间内，清理带红色标记的物体",
        "在限定时间内，清理带红色标记的物体", "在限定时间内，清理带红色标记的物体",
        "在限定时间内，清理带红色标记的物体", "在限定时间内，清理带红色标记的物体",
        "在限定时间内，清理带红色标记的物体","在限定时间内，清理带红色标记的物体",
        "在限定时间内，清理带红色标记的物体","在限定时间内，清理带红色标记的物体"  };
    public static int coins{
        // PlayerPrefs.GetInt returns 0 when the key has never been set.
        get { return PlayerPrefs.GetInt("coins"); }
        set {
            PlayerPrefs.SetInt("coins", value);
            PlayerPrefs.Save();
        }
    }
    public static int lifeChance {
        get { return PlayerPrefs.GetInt("chance"); }
        set {
            PlayerPrefs.SetInt("chance", value);
            PlayerPrefs.Save();
        }
    }
    public static string levelStatus {
        // Ten comma-separated entries, one per level index. GameManager writes "0" at index
        // level+1 on completion, and only index 0 starts as "0".
        get { return PlayerPrefs.GetString("unlockLevel","0,1,1,1,1,1,1,1,1,1"); }
        set {
            PlayerPrefs.SetString("unlockLevel", value);
            PlayerPrefs.Save();
        }
    }

}
