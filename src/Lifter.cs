/*
 * Moves a lift up and down while the left mouse button is held and a UI button named "Up" or
 * "Down" is selected. A collider named "box" is attached to the lift at a fixed offset. Touching
 * "DropoffMarker" releases the box to physics and reports the selected level complete. Leaving the
 * marker destroys it and lets the lift take another box.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Lifter : MonoBehaviour {

	private float height;
	public Transform lifter;
	public float speed;
	GameObject cube;
    /// <summary>
    /// Set once a box is attached, so a second box is ignored until the lift exits a drop-off
    /// marker.
    /// </summary>
    bool checkParent;
    AudioSource machineAudio;

	void Start (){
        machineAudio = GameObject.Find("sounds").GetComponent<AudioSource>();
    }

	void OnTriggerEnter (Collider col){
		
		if(col.name== "box" && !checkParent){
			col.transform.SetParent(lifter);
			col.transform.localPosition = new Vector3(-0.07f, -0.24f, 0.37f);
			cube = col.gameObject;
			if(col.transform.childCount != 0){
				// Only the first child is removed.
				Destroy(col.transform.GetChild(0).gameObject);
			}
			checkParent = true;
		}
		
		if(col.name == "DropoffMarker" && cube != null){
		    cube.transform.parent = null;
            // The Rigidbody and solid collider let the released box fall and collide.
            cube.AddComponent<Rigidbody>();
			cube.GetComponent<BoxCollider>().isTrigger = false;
            GameManager.instance.LevelCompleted(GlobalValues.selectedLevel);
		}
	}

    void OnTriggerExit(Collider col){
        if(col.name == "DropoffMarker" && checkParent)
		{
            checkParent = false;
            Destroy(col.gameObject);
            
        }
    
    }

	void Update (){
		if(Input.GetMouseButton(0) && EventSystem.current.currentSelectedGameObject != null)
		{
			// up Button
			if(EventSystem.current.currentSelectedGameObject.name == "Up")
			{
				height = lifter.localPosition.y;
				height += 0.015f;
				
				// A step that would reach 2 is skipped, e.g. 1.99 + 0.015 = 2.005 leaves the lift
				// where it is.
				if(height < 2)
				{
					lifter.localPosition = new Vector3(lifter.localPosition.x, height, lifter.localPosition.z);
					if(machineAudio != null && !machineAudio.isPlaying){
                        machineAudio.Play();
                    }
				}
			}
			
			// down Button
			if(EventSystem.current.currentSelectedGameObject.name == "Down")
			{
				height = lifter.localPosition.y;
				height -= 0.01f;
				
				// Downward steps are smaller (0.01), and any step that would reach 0 or below is
				// skipped.
				if(height > 0)
				{
					lifter.localPosition = new Vector3(lifter.localPosition.x, height, lifter.localPosition.z);
					if(machineAudio != null && !machineAudio.isPlaying){
                        machineAudio.Play();
                    }
				}
			}
		}
	}
}
