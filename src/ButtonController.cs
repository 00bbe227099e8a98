/*
 * Each frame casts a ray from the GUI camera through the mouse position and forwards hover, press
 * and release to any GUIButtonObject hit within 50 units.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {
	private Camera guiCamera;
	
	private Ray ray;
	private RaycastHit hit;
	
	void Awake() {
		guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();
		
		if (guiCamera == null) {
			print("GUI Camera not found");
		}
	}
	
	void Start() {
	
	}
	
	void Update() {
		ray = guiCamera.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray, out hit, 50.0f)) {
			GUIButtonObject guiObject = hit.collider.GetComponent<GUIButtonObject>();
			
			if (guiObject != null && guiObject) {
				guiObject.OnHover();
				
				// A press takes precedence over a release in the same frame, while hover is sent
				// every frame the button is under the pointer.
				if (InputController.inst.mouseDown || InputController.inst.touchDown) {
					guiObject.OnDown();
				} else if (InputController.inst.mouseUp || InputController.inst.touchUp) {
					guiObject.OnUp();
				}
			}
		}
	}
}
