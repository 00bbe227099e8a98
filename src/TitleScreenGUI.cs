/*
 * Implements the title screen panel on GUIModeProperties. It fades or sets the opacity of its
 * logo, version, prompt and credit elements together, and it picks the start prompt from the
 * current control type. The Start, SetActive, FadeIn and FadeOut overrides only pass through to
 * the base class.
 */
using UnityEngine;

public class TitleScreenGUI : GUIModeProperties {	
	public GUIMeshObject logo;
	public GUITextObject textLogo;
	
	public GUITextObject versionTypeText;
	
	public GUITextObject pressStart;
	
	public GUITextObject credits1;
	public GUITextObject credits2;
	public GUITextObject credits3;
	
	
	public override void Start() {
		base.Start();
	}	
	
	public override void Update() {
		// An inactive screen skips the base update entirely.
		if (!active) {
			return;
		}
		
		base.Update();
	}
	
	
	
	public override void SetActive(bool state) {
		base.SetActive(state);
	}
	
	public override void FadeOut(float fadeTime = 1.0f) {
		base.FadeOut(fadeTime);
	}
	
	public override void FadeIn(float fadeTime = 1.0f) {
		base.FadeIn(fadeTime);
	}
	
	public override void Fade(float opacity, float fadeTime = 1.0f) {
		
		// Each element tweens on its own over the same time, then the base fade runs with the same
		// arguments.
		logo.TweenOpacity(opacity, fadeTime);
		textLogo.TweenOpacity(opacity, fadeTime);
		
		versionTypeText.TweenOpacity(opacity, fadeTime);
		
		pressStart.TweenOpacity(opacity, fadeTime);
		
		credits1.TweenOpacity(opacity, fadeTime);
		credits2.TweenOpacity(opacity, fadeTime);
		credits3.TweenOpacity(opacity, fadeTime);
		
		base.Fade(opacity, fadeTime);
	}
	
	public override void SetOpacity(float opacity) {
	
		logo.SetOpacity(opacity);
		textLogo.SetOpacity(opacity);
		
		versionTypeText.SetOpacity(opacity);
		
		pressStart.SetOpacity(opacity);
				
		credits1.SetOpacity(opacity);
		credits2.SetOpacity(opacity);
		credits3.SetOpacity(opacity);
	
		base.SetOpacity(opacity);
	}
	
	public override void SetGUIBasedOnInput() {
		// Xperia Play and PS3 controls both show the X prompt; any control type not listed here
		// leaves the prompt text unchanged.
		if (InputController.inst.controlType == ControlTypes.Keyboard) {
			pressStart.SetText("PRESS UP KEY TO BEGIN");
		} else if (InputController.inst.controlType == ControlTypes.Touch) {
			pressStart.SetText("TOUCH SCREEN TO BEGIN");
		} else if (InputController.inst.controlType == ControlTypes.XperiaPlay) {
			pressStart.SetText("PRESS X TO BEGIN");
		} else if (
			InputController.inst.controlType == ControlTypes.XboxLRWindows
			|| InputController.inst.controlType == ControlTypes.XboxLRMac
		) {
			pressStart.SetText("PRESS A TO BEGIN");
		} else if (InputController.inst.controlType == ControlTypes.PS3LR) {
			pressStart.SetText("PRESS X TO BEGIN");
		}
		
		base.SetGUIBasedOnInput();
	}
}
