// Stand-in for the iTween plugin, whose source is not to be had: ScaleTo and Hash as the scripts call
// them. The object's localScale goes linearly to "scale" over "time" seconds of the host's loop, on
// unscaled time where "ignoretimescale" is true; every ease is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    Vector3 from;
    Vector3 to;
    float duration;
    float elapsed;
    bool ignoreTimeScale;

    public static Hashtable Hash(params object[] args) {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args) {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.localScale;
        tween.to = (Vector3)args["scale"];
        tween.duration = (float)args["time"];
        tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.elapsed = 0;
        tween.enabled = true;
    }

    void Update() {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float done = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
        transform.localScale = from + (to - from) * done;
        enabled = done < 1;
    }
}
