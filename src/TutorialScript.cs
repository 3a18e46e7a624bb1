/*
 * Shows and hides a tutorial page, hiding the optional score and disable objects while it is open.
 * Opening saves seenTutorial as 1, and closing clears the static openedByPlay. Both methods are
 * reached by SendMessage, for example CloseTutorial from MenuManager.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	
	public GameObject tutorialPage;
	public GameObject scoreObject, disableObject;
	public static bool openedByPlay = false;
	
	void OpenTutorial(){
		tutorialPage.SetActive(true);
		PlayerPrefs.SetInt("seenTutorial", 1);
		PlayerPrefs.Save();
		if(scoreObject != null){
			scoreObject.SetActive(false);
		}
		if(disableObject != null){
			disableObject.SetActive(false);
		}	
		
	}
	void CloseTutorial(){
		tutorialPage.SetActive(false);
		if(scoreObject != null){
			scoreObject.SetActive(true);
		}if(disableObject != null){
			disableObject.SetActive(true);
		}	
		if(openedByPlay){
			openedByPlay = false;
		}
	}
	
}
