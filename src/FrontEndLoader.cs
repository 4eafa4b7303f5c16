/*
 * Trigger-driven fill meter like Excator's, but the fill scale grows by one whole unit per hit up
 * to 3, and the bar by 0.3. Reaching exactly 3 fills the bar and calls GameManager.LevelCompleted
 * two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;



public class FrontEndLoader :MonoBehaviour {
    public Transform fill;
    public Image fillBar;
    
    void Start () {
        // The bar is shown only on levels 2 and 4; on other levels it stays as the scene has it.
        if (GlobalValues.selectedLevel == 2 || GlobalValues.selectedLevel == 4) {
            fillBar.transform.parent.gameObject.SetActive(true);
        }
	}
   
    

    void OnTriggerEnter(Collider other) {
        if (other.transform.GetChild(1).gameObject.activeSelf) {
            float fillScale = fill.localScale.x;
            fillScale++;
            Debug.LogWarning(fillScale);
            // With an integer starting scale the == 3 test below is exact. From a scale of 1, two
            // hits give 2 and then 3 and win; a hit at 3 would give 4 and is ignored.
            if (fillScale <= 3) {
                fill.localScale = new Vector3(fillScale, fillScale, fillScale);
                other.transform.GetChild(0).gameObject.SetActive(false);
                other.transform.GetChild(1).gameObject.SetActive(false);
                Debug.LogWarning("DropNow");

                fillBar.fillAmount += .3f;
                if (fillScale==3) {
                    fillBar.fillAmount =1;
                    Debug.LogWarning("Winner of level 5");
                    Invoke("WInCheck", 2);
                }
            }
            


        } else {
            Debug.LogWarning(other.gameObject.name);
        }
    }
    public void WInCheck() {
        GameManager.instance.LevelCompleted(GlobalValues.selectedLevel);
    }
}
