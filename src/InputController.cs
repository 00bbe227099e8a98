/*
 * Each frame, reads the InControl active device and Unity's touch and mouse input, and turns them
 * into press and release flags and events. Inversion swaps left and right, and enter presses can
 * be switched off. Any press or release resets an inactivity timer that otherwise grows every
 * frame. The control type starts from the device type in Start and can switch on mobile when key
 * or touch activity is detected. While the pause controller reports paused, detection stops, but
 * the timer and the invert key still work.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
		//INSTANCE
		public static InputController inst;
		
		//TOGGLE ENTER BUTTON
		public bool enterButtonEnabled = true;
		
		//INPUT TYPE
		public ControlTypes controlType;
		/// <summary>
		/// This is a snapshot of joystick names, compared each frame only by count.
		/// </summary>
		public string[] connectedJoysticks;
		
		//INACTIVITY
		public float inactiveTime;
		
		//INPUT TYPE LOCKED
		public bool inputTypeLocked;
		
		//AXIS DOWN
		public bool axisDown;

		//INVERTED
		public bool inverted = false;

		//BOOLS
		public bool mouseDown;
		public bool mouseUp;
		public bool touchDown;
		public bool touchUp;
		
		/// <summary>
		/// These flags track the logical side: with inverted on, a physical left press sets
		/// rightButtonDown.
		/// </summary>
		public bool enterButtonDown;
		public bool backButtonDown;
		public bool leftButtonDown;
		public bool rightButtonDown;

		//EVENTS
		public delegate void OnInputTypeChangeEvent ();
		public delegate void OnMouseDownEvent ();
		public delegate void OnMouseUpEvent ();
		public delegate void OnTouchDownEvent ();
		public delegate void OnTouchUpEvent ();
		public delegate void OnLeftButtonDownEvent ();
		public delegate void OnLeftButtonEvent ();
		public delegate void OnLeftButtonUpEvent ();
		public delegate void OnRightButtonDownEvent ();
		public delegate void OnRightButtonEvent ();
		public delegate void OnRightButtonUpEvent ();
		public delegate void OnEnterButtonDownEvent ();
		public delegate void OnEnterButtonEvent ();
		public delegate void OnEnterButtonUpEvent ();
		public delegate void OnBackButtonDownEvent ();
		public delegate void OnBackButtonEvent ();
		public delegate void OnBackButtonUpEvent ();
	
		/// <summary>
		/// Raised only by SetControlType, and only when the type actually changes.
		/// </summary>
		public event OnInputTypeChangeEvent OnInputTypeChanged;
		public event OnMouseDownEvent OnMouseDown;
		public event OnMouseUpEvent OnMouseUp;
		public event OnTouchDownEvent OnTouchDown;
		public event OnTouchUpEvent OnTouchUp;
		/// <summary>
		/// Left and right events fire for the side after inversion is applied.
		/// </summary>
		public event OnLeftButtonDownEvent OnLeftButtonDown;
		public event OnLeftButtonEvent OnLeftButton;
		public event OnLeftButtonUpEvent OnLeftButtonUp;
		public event OnRightButtonDownEvent OnRightButtonDown;
		public event OnRightButtonEvent OnRightButton;
		public event OnRightButtonUpEvent OnRightButtonUp;
		/// <summary>
		/// Suppressed while enterButtonEnabled is false. The matching up event is not gated.
		/// </summary>
		public event OnEnterButtonDownEvent OnEnterButtonDown;
		public event OnEnterButtonEvent OnEnterButton;
		public event OnEnterButtonUpEvent OnEnterButtonUp;
		public event OnBackButtonDownEvent OnBackButtonDown;
		public event OnBackButtonEvent OnBackButton;
		public event OnBackButtonUpEvent OnBackButtonUp;

		//METHODS
		//AWAKE
		private void Awake ()
		{
				//SET INSTANCE
				inst = this;
		}

		/// <summary>
		/// The device type from MainController picks the starting control type. Any unknown type
		/// falls back to Keyboard.
		/// </summary>
		private void Start ()
		{
				// InputManager's event is static, so it is unsubscribed in OnDestroy to drop the
				// reference to this component.
				InControl.InputManager.OnActiveDeviceChanged += ActiveInputDeviceChanged;
				
				//CHECK FOR CONNECTED GAMEPAD
				connectedJoysticks = Input.GetJoystickNames ();
				
				if (MainController.inst.deviceType == DeviceTypes.Mobile) {
						controlType = ControlTypes.Touch;
				} else if (MainController.inst.deviceType == DeviceTypes.Desktop) {
						controlType = ControlTypes.Keyboard;
				} else {					
						Debug.Log ("Unknown Device Type");
						controlType = ControlTypes.Keyboard;
				}
		}
		
		private void OnDestroy ()
		{
				InControl.InputManager.OnActiveDeviceChanged -= ActiveInputDeviceChanged;
		}
		
		//UPDATE : DETECT INPUT
		private void Update ()
		{
				//GET INACTIVE TIME
				inactiveTime += Time.deltaTime;
				
				//INVERT CONTROLS
				if (Input.GetKeyDown ("i")) {
						// This is checked before the pause test, so the i key toggles inversion
						// even while paused.
						InvertControls ();
				}
				
				// While paused, the flags keep their last values and no events fire.
				if (!MainController.inst.pauseController.paused) {
			
						//IF INPUT TYPE UNLOCKED DETECT INPUT
						if (!inputTypeLocked) {
								DetectInputType ();
						}
						
						DetectInput ();
						
				}
		}
		
		//ACTIVE INPUT DEVICE CHANGED
		private void ActiveInputDeviceChanged (InControl.InputDevice inputDevice)
		{
				Debug.Log ("Active device changed to: " + inputDevice.Name);
		}
		
		//INVERT CONTROLS
		public void InvertControls ()
		{	
				// Each press and release maps its side separately. Toggling between a press and
				// its release sends the release to the other side: left press, toggle, release
				// clears rightButtonDown and leaves leftButtonDown true.
				inverted = !inverted;
		}
		
		//RESET INPUT
		private void ResetInput ()
		{
				// Clears every flag without raising any events.
				mouseDown = false;
				mouseUp = false;
				touchDown = false;
				touchUp = false;
				
				leftButtonDown = false;
				rightButtonDown = false;
				enterButtonDown = false;
				backButtonDown = false;
		}
		
		//RESET INACTIVE TIME
		private void ResetInactiveTime ()
		{
				inactiveTime = 0f;
		}
		
		//MOUSE DOWN
		private void MouseDown ()
		{
				mouseDown = true;
				
				//CALL MOUSE DOWN EVENT
				if (OnMouseDown != null) {
						OnMouseDown ();					
				}
				
				ResetInactiveTime ();
		}
		
		//MOUSE UP
		private void MouseUp ()
		{
				// This clears mouseDown rather than setting mouseUp.
				mouseDown = false;
				
				//CALL MOUSE UP EVENT
				if (OnMouseUp != null) {
						OnMouseUp ();					
				}
				
				ResetInactiveTime ();
		}
		
		//TOUCH DOWN
		private void TouchDown ()
		{
				touchDown = true;
				
				//CALL TOUCH DOWN EVENT
				if (OnTouchDown != null) {
						OnTouchDown ();				
				}
				
				ResetInactiveTime ();
		}
		
		//TOUCH UP
		private void TouchUp ()
		{
				touchDown = false;
				
				//CALL TOUCH UP EVENT
				if (OnTouchUp != null) {
						OnTouchUp ();				
				}
				
				ResetInactiveTime ();
		}
		
		//LEFT BUTTON PRESSED
		private void LeftButtonPressed ()
		{
				// When inverted, the physical left button acts as right.
				if (inverted) {
						rightButtonDown = true;
						
						if (OnRightButtonDown != null) {
								OnRightButtonDown ();				
						}
						
				} else {
						leftButtonDown = true;
						
						if (OnLeftButtonDown != null) {
								OnLeftButtonDown ();				
						}
				}
				
				ResetInactiveTime ();
		}
		
		//LEFT BUTTON RELEASED
		private void LeftButtonReleased ()
		{
				if (inverted) {
						rightButtonDown = false;
						
						if (OnRightButtonUp != null) {
								OnRightButtonUp ();
						}
						
				} else {
						leftButtonDown = false;
						
						if (OnLeftButtonUp != null) {
								OnLeftButtonUp ();
						}
				}
				
				ResetInactiveTime ();
		}
		
		//RIGHT BUTTON PRESSED
		private void RightButtonPressed ()
		{
				if (inverted) {
						leftButtonDown = true;
						
						if (OnLeftButtonDown != null) {
								OnLeftButtonDown ();				
						}
						
				} else {
						rightButtonDown = true;
						
						if (OnRightButtonDown != null) {
								OnRightButtonDown ();				
						}
				}
				
				ResetInactiveTime ();
		}
		
		//RIGHT BUTTON RELEASED
		private void RightButtonReleased ()
		{
				if (inverted) {
						leftButtonDown = false;
				
						if (OnLeftButtonUp != null) {
								OnLeftButtonUp ();
						}
						
				} else {
						rightButtonDown = false;
				
						if (OnRightButtonUp != null) {
								OnRightButtonUp ();
						}
				}
				
				ResetInactiveTime ();
		}
		
		//ENTER BUTTON PRESSED
		private void EnterButtonPressed ()
		{
				// The return comes before the flag, the event and the timer reset, so a blocked
				// press does not count as activity.
				if (!enterButtonEnabled) {return;}
				
				enterButtonDown = true;
				
				if (OnEnterButtonDown != null) {
						OnEnterButtonDown ();				
				}
				
				ResetInactiveTime ();
		}
		
		//ENTER BUTTON RELEASED
		private void EnterButtonReleased ()
		{
				enterButtonDown = false;
				
				if (OnEnterButtonUp != null) {
						OnEnterButtonUp ();
				}
				
				ResetInactiveTime ();
		}
		
		//BACK BUTTON PRESSED
		private void BackButtonPressed ()
		{
				backButtonDown = true;
				
				if (OnBackButtonDown != null) {
						OnBackButtonDown ();				
				}
				
				ResetInactiveTime ();
		}
		
		//BACK BUTTON RELEASED
		private void BackButtonReleased ()
		{
				backButtonDown = false;
				
				if (OnBackButtonUp != null) {
						OnBackButtonUp ();			
				}
				
				ResetInactiveTime ();
		}
		
		//DETECT INPUT TYPE
		private void DetectInputType ()
		{
				//CHECK FOR NEW JOYSTICK CONNECTION OR DISCONNECTION
				if (connectedJoysticks.Length != Input.GetJoystickNames ().Length) {
						// Only the count is compared, so swapping one pad for another keeps the
						// old names.
						Debug.Log ("Number of Joysticks changed from " + connectedJoysticks.Length + " to " + Input.GetJoystickNames ().Length);
						
						//UPDATE CONNECTED JOYSTICKS
						connectedJoysticks = Input.GetJoystickNames ();
						
						//LOG CONNECTED JOYSTICKS
						for (int i = 0; i < connectedJoysticks.Length; i++) {
								Debug.Log ((i + 1) + ": " + connectedJoysticks [i]);
						}
						
				}
				
				//DETECT INPUT TYPE
				if (MainController.inst.deviceType == DeviceTypes.Mobile) {
						//XPERIA
						if (SystemInfo.deviceModel == "Sony Ericsson R800i") {
								// Only on that one device model, any of these keys or joystick
								// buttons switches to the dedicated control type.
								if ((Input.GetKeyDown (KeyCode.LeftShift)) ||
										(Input.GetKeyDown (KeyCode.RightShift)) ||
										(Input.GetKeyDown (KeyCode.LeftArrow)) ||
										(Input.GetKeyDown (KeyCode.RightArrow)) ||
										(Input.GetKeyDown ("joystick button 0")) ||
										(Input.GetKeyDown ("joystick button 1")) ||
										(Input.GetKeyDown ("joystick button 2")) ||
										(Input.GetKeyDown ("joystick button 3")) ||
										(Input.GetKeyDown (KeyCode.Return))
								) {	
										if (controlType != ControlTypes.XperiaPlay) {
												SetControlType (ControlTypes.XperiaPlay);
										}
								}
						}
						
						//TOUCH
						if ((Input.touches.Length > 0) && (Input.touches [0].phase == TouchPhase.Began)) {			
								// Only the first touch's Began phase is checked to switch to
								// Touch.
								if (controlType != ControlTypes.Touch) {
										SetControlType (ControlTypes.Touch);
								}
						}
				} else if (MainController.inst.deviceType == DeviceTypes.Desktop) {
						
				} else {					
						Debug.Log ("Unknown Device Type");
				}
		}

		//SET CONTROL TYPE
		private void SetControlType (ControlTypes newControlType)
		{
				// An unchanged type raises no event.
				if (controlType != newControlType) {
						controlType = newControlType;

						//CALL CHANGE CONTROL TYPE EVENT
						if (OnInputTypeChanged != null) {
								OnInputTypeChanged ();
						}
				}
		}
			
		//DETECT INPUT	
		private void DetectInput ()
		{
				//INCONTROL INPUT - LEFT BUTTON
				if (InControl.InputManager.ActiveDevice.LeftTrigger.WasPressed ||
						InControl.InputManager.ActiveDevice.LeftBumper.WasPressed ||
						InControl.InputManager.ActiveDevice.DPadLeft.WasPressed
				) {
						// Any of trigger, bumper or d-pad counts as one logical left press.
						LeftButtonPressed ();
						// The left press vibrates the left motor at full strength and the right
						// press vibrates the right motor, until the button is released.
						InControl.InputManager.ActiveDevice.Vibrate (1.0f, 0.0f);
				}
			
				// A release of any one of them sends a release, even if another is still held. For
				// example, holding the trigger and bumper and then releasing the bumper clears the
				// left flag.
				if (InControl.InputManager.ActiveDevice.LeftTrigger.WasReleased ||
						InControl.InputManager.ActiveDevice.LeftBumper.WasReleased ||
						InControl.InputManager.ActiveDevice.DPadLeft.WasReleased
				) {						
						LeftButtonReleased ();
						// Stops both motors, including any vibration from a right press still
						// held.
						InControl.InputManager.ActiveDevice.Vibrate (0.0f, 0.0f);
				}
			
				//INCONTROL INPUT - RIGHT BUTTON
				if (InControl.InputManager.ActiveDevice.RightTrigger.WasPressed ||
						InControl.InputManager.ActiveDevice.RightBumper.WasPressed ||
						InControl.InputManager.ActiveDevice.DPadRight.WasPressed
				) {						
						RightButtonPressed ();
						InControl.InputManager.ActiveDevice.Vibrate (0.0f, 1.0f);
				}
			
				if (InControl.InputManager.ActiveDevice.RightTrigger.WasReleased ||
						InControl.InputManager.ActiveDevice.RightBumper.WasReleased ||
						InControl.InputManager.ActiveDevice.DPadRight.WasReleased
				) {						
						RightButtonReleased ();
						InControl.InputManager.ActiveDevice.Vibrate (0.0f, 0.0f);
				}
			
				//INCONTROL INPUT - ENTER BUTTON
				if (InControl.InputManager.ActiveDevice.Action1.WasPressed ||
						InControl.InputManager.ActiveDevice.Action3.WasPressed ||
						InControl.InputManager.ActiveDevice.GetControl (InControl.InputControlType.Start).WasPressed
				) {						
						// Action1, Action3 and Start all map to enter. Each still passes the
						// enterButtonEnabled gate.
						EnterButtonPressed ();
				}
			
				if (InControl.InputManager.ActiveDevice.Action1.WasReleased ||
						InControl.InputManager.ActiveDevice.Action3.WasReleased ||
						InControl.InputManager.ActiveDevice.GetControl (InControl.InputControlType.Start).WasReleased
				) {						
						EnterButtonReleased ();
				}
			
				//INCONTROL INPUT - BACK BUTTON
				if (InControl.InputManager.ActiveDevice.Action2.WasPressed ||
						InControl.InputManager.ActiveDevice.GetControl (InControl.InputControlType.Back).WasPressed
				) {						
						BackButtonPressed ();
				}
			
				if (InControl.InputManager.ActiveDevice.Action2.WasReleased ||
						InControl.InputManager.ActiveDevice.GetControl (InControl.InputControlType.Back).WasReleased
				) {						
						BackButtonReleased ();
				}		

				//UNITY INPUT
				switch (controlType) {
				
				//TOUCH INPUT
				case ControlTypes.Touch:				
						// Each touch is handled on its own, so two fingers beginning in the same
						// frame raise TouchDown twice.
						foreach (Touch touch in Input.touches) {
								if (touch.phase == TouchPhase.Began) {
										touchDown = true;
										TouchDown ();
								} else if (touch.phase == TouchPhase.Ended) {
										// TouchUp clears touchDown, while touchUp stays true here.
										touchUp = true;
										TouchUp ();
								}
						}				
						break;	
					
				//MOUSE INPUT
				case ControlTypes.Mouse:
						if (Input.GetMouseButtonDown (0)) {
								MouseDown ();
						}
							
						if (Input.GetMouseButtonUp (0)) {
								MouseUp ();
						}	
							
						break;
					
				//KEYBOARD INPUT
				case ControlTypes.Keyboard:
						// Keyboard uses the same left mouse button handling as Mouse. Keys are not
						// read in this switch.
						if (Input.GetMouseButtonDown (0)) {
								MouseDown ();
						}
							
						if (Input.GetMouseButtonUp (0)) {
								MouseUp ();
						}
							
						break;
				}
		}
}
