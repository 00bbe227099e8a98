/*
 * Exposes the left and right rotate buttons through a static instance set in Awake.
 */
using UnityEngine;

public class VirtualRotateButtons : MonoBehaviour {
	public static VirtualRotateButtons inst;
	
	public GUIButtonObject leftButton;
	public GUIButtonObject rightButton;
	
	void Awake () {
		inst = this;
	}
	
	void Update () {
	}
}
