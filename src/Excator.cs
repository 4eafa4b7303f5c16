/*
 * Fills a meter as objects enter its trigger. Each object whose second child is active grows the
 * fill transform by 0.3 and moves a UI bar. Reaching about 0.9 calls GameManager's level
 * completion two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Excator :MonoBehaviour {
    public Transform fill;
    public Image fillBar;
       
    void Start () {
        if (GlobalValues.selectedLevel==2 ||GlobalValues.selectedLevel == 4) {
            fillBar.transform.parent.gameObject.SetActive(true);
        }
	}
	
    void OnTriggerEnter(Collider other) {
        // Both marker children are switched off after a counted hit, so the same object fails this
        // check and is not counted again.
        if (other.transform.GetChild(1).gameObject.activeSelf) {
            float fillScale = fill.localScale.x;
            fillScale += .3f;
            // From a scale of 0 the steps are 0.3, 0.6 and about 0.9, and the third one triggers
            // the win; a later hit would give about 1.2, fails this test and changes nothing.
            if (fillScale < 1) {
                fill.localScale = new Vector3(fillScale, fillScale, fillScale);
                other.transform.GetChild(0).gameObject.SetActive(false);
                other.transform.GetChild(1).gameObject.SetActive(false);
                Debug.LogError("DropNow");

                fillBar.fillAmount = fillScale;
                if (fillScale >= 0.9f) {
                    fillBar.fillAmount = 1;
                    Invoke("WInCheck", 2);
                }
            }
            

        } else {
            Debug.LogError(other.gameObject.name);
        }
    }
    public void WInCheck() {
        GameManager.instance.LevelCompleted(GlobalValues.selectedLevel);
    }
}
