/*
 * Multi-purpose tk2d button: press, release and click play button sounds, swap sprites named by
 * the serialized strings and send messages. With a playerPrefRequirement, a click uses
 * PlayerPrefFullfil to choose between message to target and alternateMessage to alternateTarget.
 * For "mute", audioOn starts from the stored setting and flips on each click, choosing between the
 * on and off sprites and between down_on and down_off. MenuManager's On call sets bOn and the
 * sprite, not audioOn.
 */
using UnityEngine;

namespace Victory.UI
{
public class VictoryButton : MonoBehaviour {
    [SerializeField] string playerPrefRequirement;
	[SerializeField] GameObject target;
	[SerializeField] string message;
    [SerializeField] GameObject alternateTarget;
    [SerializeField] string alternateMessage;
	[SerializeField] string message_down;
	[SerializeField] string message_up;
	[SerializeField] string on;
	[SerializeField] string off;
	[SerializeField] string down_on;
	[SerializeField] string down_off;
	private bool audioOn;
	private bool bOn = true;
	// Use this for initialization
	void Awake () {
		if(playerPrefRequirement == "mute"){
			// A missing "mute" key reads 1, as in MuteScript, so audioOn starts true.
			int value = PlayerPrefs.GetInt("mute", 1);
			if(value == 0){
				audioOn = false;
			}
			else{
				audioOn = true;
			}
		}
		// Unassigned targets fall back to scene objects found by name; if none is found, the field
		// stays null.
		if(target == null){
			target = GameObject.Find("TutorialRoot");
		}
		if(alternateTarget == null){
			alternateTarget = GameObject.Find("tk2dCamera");				
		}
	}
	
	void OnMouseUpAsButton(){
		if(!AudioController.IsPlaying("ButtonRelease")){
			AudioController.Play("ButtonRelease");
		}
		// On a full click Unity also calls OnMouseUp, which flips bOn too, so bOn ends a click
		// where it started.
		bOn = !bOn;
		audioOn = !audioOn;
		// With both on and off named, the sprite follows audioOn; with only on named, it always
		// shows on.
		if(on != string.Empty && off != string.Empty){
			if(audioOn){
				GetComponent<tk2dSprite>().SetSprite(on);
			}
			else {
				GetComponent<tk2dSprite>().SetSprite(off);
			}		
		}
		else if(on != string.Empty && GetComponent<tk2dSprite>() != null){
			GetComponent<tk2dSprite>().SetSprite(on);
		}
		
		
        // For "seenTutorial": the first click reads 0, stores 1 and sends message to target; later
        // clicks send alternateMessage to alternateTarget instead.
        if(playerPrefRequirement != string.Empty)
        {
			var fulFill = PlayerPrefFullfil();
            if(!fulFill && message != string.Empty){
                target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
            else if(fulFill && alternateMessage != string.Empty){
                alternateTarget.SendMessage(alternateMessage, SendMessageOptions.DontRequireReceiver);
            }
        } else
        {
            if(message != string.Empty){
                target.SendMessage(message,SendMessageOptions.DontRequireReceiver);
			}
        }	
	}
	void OnMouseUp(){	
		if(!AudioController.IsPlaying("ButtonRelease")){
			AudioController.Play("ButtonRelease");
		}
		bOn = !bOn;
		
		if(on != string.Empty && off != string.Empty){
			if(audioOn){
				if(GetComponent<tk2dSprite>()!= null){
					GetComponent<tk2dSprite>().SetSprite(on);
				}
			} else {
				if(GetComponent<tk2dSprite>()!= null){
				GetComponent<tk2dSprite>().SetSprite(off);
				}
			}
		} else if(on != string.Empty && GetComponent<tk2dSprite>() != null){
			GetComponent<tk2dSprite>().SetSprite(on);
		}
		
		if(message_up != string.Empty){
			target.SendMessage(message_up, SendMessageOptions.DontRequireReceiver);
		}
		
	}
	void OnMouseDown(){
		if(!AudioController.IsPlaying("ButtonClick")){
			AudioController.Play("ButtonClick");
		}
		// Non-mute buttons show down_on while pressed; mute buttons show down_on or down_off
		// according to audioOn.
		if(playerPrefRequirement != "mute"){
			if(down_on != string.Empty && GetComponent<tk2dSprite>() != null){
				GetComponent<tk2dSprite>().SetSprite(down_on);
			}
		} else if (down_on != string.Empty && audioOn){
			if(GetComponent<tk2dSprite>()!= null){
			GetComponent<tk2dSprite>().SetSprite(down_on);
			}
		} else if (down_off != string.Empty && !audioOn && GetComponent<tk2dSprite>() != null){
			GetComponent<tk2dSprite>().SetSprite(down_off);
		}
		
		if(message_down != string.Empty){
			target.SendMessage(message_down, SendMessageOptions.DontRequireReceiver);
		}
		
	}

	/// <summary>
	/// MenuManager sends this with whether sound is on; the sprite changes only when both
	/// on and off are named.
	/// </summary>
	public void On(bool value){
		// Sets bOn only; audioOn, which drives clicks and press sprites, keeps its value.
		bOn = value;
		
		if(on != string.Empty && off != string.Empty){
			if(GetComponent<tk2dSprite>() != null){
				GetComponent<tk2dSprite>().SetSprite(bOn ? on : off);
			}
			Debug.Log(value + " ON");
		}
	}
	
	
	/// <summary>
	/// Returns whether the requirement is met; any other requirement name returns false, so the
	/// click sends message.
	/// </summary>
	bool PlayerPrefFullfil(){
		switch(playerPrefRequirement)
		{
		case "seenTutorial":
			// A missing key reads 0, so a first run counts as unseen; it marks the tutorial seen
			// and sets openedByPlay before returning false.
			var value = PlayerPrefs.GetInt(playerPrefRequirement);
			if(value == 0){
				PlayerPrefs.SetInt("seenTutorial", 1);
				PlayerPrefs.Save();
				TutorialScript.openedByPlay = true;
				return false;
			}
			else
			{
				return true;
			}
		
        case "startGame":
            // When the tutorial was opened by Play, this sends message to target itself and
            // returns true, so the click also sends alternateMessage.
            if(TutorialScript.openedByPlay){
                target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
                return true;
            }
            else{
                return false;
            }
        
		default:
			return false;
		}
		
	}
}
}
