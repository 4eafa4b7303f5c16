/*
 * Drives the home menu. Start sets the music and sound button sprites from the static flags. The
 * toggles flip those flags and enable or disable the matching AudioSources. Escape either closes
 * the settings panel or asks the ad SDK to exit, and isSetting records which of the two applies.
 */
using UnityEngine;
using UnityEngine.UI;
using com.brirevio.ad;

public class Home : MonoBehaviour {
    public Image musicImage;
    public Image soundImage;
    public GameObject settingPanel;
    bool isSetting=false;

    // Use this for initialization
    void Start() {
        if (GlobalValues.music) {
            // Resources.Load finds sprites by name under a Resources folder; if none matches it
            // returns null and the image is left without a sprite.
            musicImage.sprite = Resources.Load("mon", typeof(Sprite)) as Sprite;
        } else {
            musicImage.sprite = Resources.Load("moff", typeof(Sprite)) as Sprite;
        }
        if (GlobalValues.sound) {
            soundImage.sprite = Resources.Load("soundon", typeof(Sprite)) as Sprite;
        } else {
            soundImage.sprite = Resources.Load("soundoff", typeof(Sprite)) as Sprite;
        }
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if(!isSetting){
                // SuperSDK.exit acts only on Android, so elsewhere Escape does nothing here.
                SuperSDK.getInstance().exit();
            }else{
                isSetting=false;
                settingPanel.SetActive(false);
            }
        }
    }
	
   
    public void Music() {
        if (GlobalValues.music) {
            GlobalValues.music = false;
            musicImage.sprite = Resources.Load("moff", typeof(Sprite)) as Sprite;
            // GameObject.Find sees only active objects, so this needs an active object named Music
            // that has an AudioSource.
            GameObject.Find("Music").GetComponent<AudioSource>().enabled = GlobalValues.music;
        } else {
            GlobalValues.music = true;
            musicImage.sprite = Resources.Load("mon", typeof(Sprite)) as Sprite;
            GameObject.Find("Music").GetComponent<AudioSource>().enabled = GlobalValues.music;
        }
    }

    public void Sound() {
        if (GlobalValues.sound) {
            GlobalValues.sound = false;
            soundImage.sprite = Resources.Load("soundOff", typeof(Sprite)) as Sprite;
            // Needs an active object named Sound that has an AudioSource, for the same reason as
            // in Music.
            GameObject.Find("Sound").GetComponent<AudioSource>().enabled = GlobalValues.sound;
        } else {
            GlobalValues.sound = true;
            soundImage.sprite = Resources.Load("soundOn", typeof(Sprite)) as Sprite;
            GameObject.Find("Sound").GetComponent<AudioSource>().enabled = GlobalValues.sound;
        }
    }

    /// <summary>
    /// Setting and Cross keep isSetting in step with the panel, and Escape in Update depends on
    /// that flag.
    /// </summary>
    public void Setting() {
        isSetting=true;
        Debug.Log("Setting");
        settingPanel.SetActive(true);
    }
    public void Cross() {
        isSetting=false;
        settingPanel.SetActive(false);
    }

    public void MoreGames() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
    }

    public void rateUs() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.Excavator.crane.constructionsimulator");
    }

    void Loadads() {
    }
}
