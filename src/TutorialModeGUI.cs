/*
 * Implements the tutorial gameplay panel: it adds two text elements to GameModeProperties and
 * skips the base update while inactive.
 */
using UnityEngine;

public class TutorialModeGUI : GameModeProperties {
	public GUITextObject tutorialControls;
	public GUITextObject tutorialEnemy;
	
	public override void Start() {
		base.Start();
	}	
	
	public override void Update() {
		if (!active) {
			return;
		}
		
		base.Update();
	}
	
	public override void SetActive(bool state) {
		base.SetActive(state);
	}
	

}
