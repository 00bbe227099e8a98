// Stand-in for InControl's keyboard source: one key read through the engine's input.
using UnityEngine;

namespace InControl {
	class KeySource : InputControlSource {
		readonly KeyCode key;

		public KeySource(KeyCode key) { this.key = key; }

		public float GetValue(InputDevice inputDevice) { return GetState(inputDevice) ? 1f : 0f; }
		public bool GetState(InputDevice inputDevice) { return Input.GetKey(key); }
	}
}
