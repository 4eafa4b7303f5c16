/*
 * Trigger handler with an empty body; entering objects have no effect.
 */
using UnityEngine;

public class BoxCollisions : MonoBehaviour {

    private void OnTriggerEnter(Collider other) {
        
    }
}
