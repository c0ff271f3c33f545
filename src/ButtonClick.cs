/*
 * Each click flips isOn, swaps the button's sprite and, by the buttonType string, switches game
 * sounds or music mute or toggles pause on the GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class ButtonClick : MonoBehaviour {

	public bool isOn;
	public Sprite mySpriteOn;
	public Sprite mySpriteOff;
	public Button myButton;

	public GameManager manager;

	public string buttonType;

	// Use this for initialization
	void Start () {
		// The on sprite is shown whatever isOn starts as, so if isOn starts false the first click
		// leaves this sprite unchanged.
		myButton.image.sprite = mySpriteOn;
	}

	public void OnClick(){
		isOn = !isOn;
		if (!isOn) {
			myButton.image.sprite = mySpriteOff;
			switch(buttonType){
				case "Sound":
					manager.isSoundsOn = false;
					break;
	
				case "Music":
					manager.backgroundSound.mute = true;
					break;
					
				case "Info":
				break;
				
				case "Pause":
					// Both branches make this same call, so each click toggles pause.
					manager.PauseResumeGame();
				break;
			}
		}else{
			myButton.image.sprite = mySpriteOn;
			switch(buttonType){
				case "Sound":
					manager.isSoundsOn = true;
					break;
	
				case "Music":
					manager.backgroundSound.mute = false;
					break;
					
				case "Info":
				break;
				
				case "Pause":
					manager.PauseResumeGame();
				break;
			}
		}
	}
}
