/*
 * Bridges the game to a native Android ad manager through a singleton that is created on first use
 * and kept across scenes. Each call gets the current Android activity and the native manager's
 * singleton through JNI, then calls the matching Java method with the activity and, where given, a
 * callback object name. The using blocks dispose the Java references afterwards. On any other
 * platform every call does nothing. Interstitial and video calls are also skipped depending on
 * AdManager.displayStatus.
 */
using UnityEngine;
namespace com.brirevio.ad {
public class SuperSDK : MonoBehaviour
{
		public const string version = "1.3";
	
		static SuperSDK instance;
		
		public static SuperSDK getInstance(){
			// Unity's bool conversion treats a destroyed object as false, so a destroyed instance
			// is replaced by a new one.
			if (!instance) {
				GameObject go = new GameObject ("SuperSDK");
				// Keeps the helper alive across scene loads, so later getInstance calls reuse it.
				DontDestroyOnLoad (go);
				instance = go.AddComponent<SuperSDK> ();
			}
			return instance;
		}
		
		/// <summary>
		/// callbackObjectName is passed through to the native init; AdManager passes its own
		/// object's name.
		/// </summary>
		public void initAd(string callbackObjectName){
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
						using (AndroidJavaObject jo1 = new AndroidJavaClass("com.brirevio.ad.ADManager").CallStatic<AndroidJavaObject>("getInstance")) {
							jo1.Call("init",jo,callbackObjectName);
							Debug.Log("init  start");
						}
					}
				}
			}
		}
		
		public void exit(){
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
						using (AndroidJavaObject jo1 = new AndroidJavaClass("com.brirevio.ad.ADManager").CallStatic<AndroidJavaObject>("getInstance")) {
							jo1.Call("onExit",jo);
							Debug.Log("onExit start");
						}
					}
				}
			}
		}
		
		public void instl(string callbackObjectName){
			// displayStatus is 0 until AdManager's init handler parses a nonzero type, so
			// interstitials are skipped until then.
			if (AdManager.displayStatus == 0) {
                return;
            }
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
						using (AndroidJavaObject jo1 = new AndroidJavaClass("com.brirevio.ad.ADManager").CallStatic<AndroidJavaObject>("getInstance")) {
							jo1.Call("instl",jo,callbackObjectName);
							Debug.Log("instl start");
						}
					}
				}
			}
		}
		
		public void video(string callbackObjectName){
			// Video needs a displayStatus other than 0 and 1. For example, 1 allows interstitials
			// but not video, while 2 allows both.
			if (AdManager.displayStatus == 0 || AdManager.displayStatus == 1) {
                return;
            }
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
						using (AndroidJavaObject jo1 = new AndroidJavaClass("com.brirevio.ad.ADManager").CallStatic<AndroidJavaObject>("getInstance")) {
							jo1.Call("video",jo,callbackObjectName);
							Debug.Log("video  start");
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Unlike instl and video, banner requests are not gated by displayStatus.
		/// </summary>
		public void banner(string callbackObjectName){
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
						using (AndroidJavaObject jo1 = new AndroidJavaClass("com.brirevio.ad.ADManager").CallStatic<AndroidJavaObject>("getInstance")) {
							jo1.Call("banner",jo,callbackObjectName);
							Debug.Log("banner  start");
						}
					}
				}
			}
		}
	
	}
}
