// Stand-in for InControl's input device: the keyboard, its controls read through key sources.
using System;
using UnityEngine;

namespace InControl {
	public enum InputControlType { Start, Back }

	public class InputDevice {
		public readonly string Name;
		public readonly InputControl LeftTrigger, LeftBumper, DPadLeft, RightTrigger, RightBumper, DPadRight, Action1, Action2, Action3;
		readonly InputControl start, back;

		internal InputDevice(string name) {
			Name = name;
			// Left and right steer; up arrow, return and space confirm; down arrow goes back.
			DPadLeft = Keys(KeyCode.LeftArrow);
			DPadRight = Keys(KeyCode.RightArrow);
			Action1 = Keys(KeyCode.UpArrow, KeyCode.Return, KeyCode.Space);
			Action2 = Keys(KeyCode.DownArrow);
			// The keyboard has no key for these: they stay released.
			LeftTrigger = Keys(); LeftBumper = Keys(); RightTrigger = Keys(); RightBumper = Keys(); Action3 = Keys();
			start = Keys(); back = Keys();
		}

		InputControl Keys(params KeyCode[] keys) {
			InputControlSource[] sources = new InputControlSource[keys.Length];
			for (int i = 0; i < keys.Length; i++) sources[i] = new KeySource(keys[i]);
			return new InputControl(this, sources);
		}

		public InputControl GetControl(InputControlType type) {
			switch (type) {
				case InputControlType.Start: return start;
				case InputControlType.Back: return back;
			}
			throw new ArgumentOutOfRangeException("type", type, "no such control");
		}

		// The keyboard has no motors, so there is nothing to vibrate.
		public void Vibrate(float leftMotor, float rightMotor) {}
	}
}
