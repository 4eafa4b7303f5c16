/*
 * Holds ad state for the game and receives ad results. One instance persists across scenes and
 * starts the native ad SDK, passing its own object name. The three handlers parse JSON result
 * strings with LitJson. displayStatus comes from the init result, and SuperSDK reads it to decide
 * whether interstitial and video requests go ahead.
 */
using UnityEngine;
using LitJson;
using com.brirevio.ad;

public class AdManager : MonoBehaviour {
    public static AdManager instance=null;
    public static int displayStatus;
    
    public static int loadMainCount; 
    public static int selcetLevelCount;
    public static bool isReturn;
    public int interVal;
	public int BannerVal;
    public int RewardeVal;

    // Use this for initialization
    void Awake() {
        // The first instance survives scene loads; any later copy destroys itself, so only one
        // stays.
        DontDestroyOnLoad(gameObject);
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }
    void Start () {
		SuperSDK.getInstance().initAd(transform.name);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void FzInitResult(string json) {
		JsonData jsonObj = JsonMapper.ToObject(json);
		string result = (string)jsonObj["result"];
		if(result.Equals("success")){
			string type = (string)jsonObj["type"];
			// If "type" is not an integer, TryParse still writes 0 to displayStatus, which makes
			// SuperSDK skip both interstitial and video requests.
			if(int.TryParse(type,out displayStatus)){
				Debug.Log("displayStatus = "+displayStatus);
			}
		}else{
			Debug.Log("init fail");
		}
    }
	
	void FzVideoADResult(string json) {
        JsonData jsonObj = JsonMapper.ToObject(json);
        bool result = (bool)jsonObj["result"];
		// 1 on success and 0 otherwise; "state" is read only in the success case.
		RewardeVal = result ? 1 : 0;
		if(result){
			string state = (string)jsonObj["state"];
			Debug.Log("show video :"+state);
		}else{
			Debug.Log("show video fail");
		}
    }
	
	
	
    void FzInertADResult(string json) {
		JsonData jsonObj = JsonMapper.ToObject(json);
		bool result = (bool)jsonObj["result"];
		if(result){
			Debug.Log("show inert success");
		}else{
			Debug.Log("show inert fail");
		}
    }
}
