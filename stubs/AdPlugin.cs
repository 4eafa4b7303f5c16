// Stand-in for the Android side of the ad plugin, found by AndroidJavaClass under its Java class
// names. It shows no ads: it answers the game's calls through SendMessage as the plugin does.
using System;
using UnityEngine;

namespace com.unity3d.player {
    public class UnityPlayer {
        public static object currentActivity = new object();
    }
}

namespace com.brirevio.ad {
    public class ADManager {
        /// <summary>
        /// The "type" that init answers with; the host or a test may set it.
        /// </summary>
        public static string type = "2";
        static ADManager instance = new ADManager();

        public static ADManager getInstance() {
            return instance;
        }

        public void init(object activity, string callbackObjectName) {
            Answer(callbackObjectName, "FzInitResult", "{\"result\":\"success\",\"type\":\"" + type + "\"}");
        }

        public void instl(object activity, string callbackObjectName) {
            Answer(callbackObjectName, "FzInertADResult", "{\"result\":true}");
        }

        public void video(object activity, string callbackObjectName) {
            Answer(callbackObjectName, "FzVideoADResult", "{\"result\":true,\"state\":\"completed\"}");
        }

        public void banner(object activity, string callbackObjectName) {
            Console.WriteLine("a banner shows");
        }

        public void onExit(object activity) {
            Console.WriteLine("the app closes");
        }

        static void Answer(string callbackObjectName, string methodName, string json) {
            GameObject.Find(callbackObjectName).SendMessage(methodName, json);
        }
    }
}
