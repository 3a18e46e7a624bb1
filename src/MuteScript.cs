/*
 * Keeps the music setting in the "mute" PlayerPrefs key, where 1 means sound on and a missing key
 * reads as 1. Awake applies the stored value to the "Music" category and starts "MainBGM" when the
 * value is 1 and it is not already playing. Toggle flips the value, applies it the same way and
 * then saves it. RaiseToggleEvent runs Toggle through the static onSoundChanged event.
 */
using UnityEngine;

public class MuteScript : MonoBehaviour {
	
	
	private static bool muted = false;
	
	
	public delegate void MuteToggledDelegate();
	public static event MuteToggledDelegate onSoundChanged;

	void Awake(){
		// Toggle is static: taken off first, so it is on the event once however often an instance awakes.
		onSoundChanged -= Toggle;
		onSoundChanged += Toggle;
		int value = PlayerPrefs.GetInt("mute", 1);
		AudioController.SetCategoryVolume("Music", value);
		if(value == 1 && !AudioController.IsPlaying("MainBGM")){
			AudioController.Play("MainBGM");
		}
	}
	public void Mute(){
		Toggle();
	}
	public static void Toggle (){
		int value = PlayerPrefs.GetInt("mute", 1);
		if(value == 1){
			value = 0;
		}
		else {
			value = 1;
		}
		AudioController.SetCategoryVolume("Music", value);
		if(value == 1 && !AudioController.IsPlaying("MainBGM")){
			AudioController.Play("MainBGM");
		}
		PlayerPrefs.SetInt("mute", value);
		PlayerPrefs.Save();
	}
	
	public static void RaiseToggleEvent(){
		if(onSoundChanged != null){
			onSoundChanged();
		}
	}
	
}
