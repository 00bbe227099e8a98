// Stand-in for InControl's input manager: the keyboard is the one device and becomes active on first use.
using System;

namespace InControl {
	public static class InputManager {
		static InputDevice activeDevice;

		public static event Action<InputDevice> OnActiveDeviceChanged;

		public static InputDevice ActiveDevice {
			get {
				if (activeDevice == null) {
					activeDevice = new InputDevice("Keyboard");
					if (OnActiveDeviceChanged != null) OnActiveDeviceChanged(activeDevice);
				}
				return activeDevice;
			}
		}
	}
}
