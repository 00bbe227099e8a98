// Stand-in for InControl's input control: one button, pressed while any of its sources is on.
using UnityEngine;

namespace InControl {
	public class InputControl {
		readonly InputDevice device;
		readonly InputControlSource[] sources;
		int frame = -1;
		bool state, lastState;

		internal InputControl(InputDevice device, InputControlSource[] sources) {
			this.device = device;
			this.sources = sources;
		}

		public bool WasPressed { get { Refresh(); return state && !lastState; } }
		public bool WasReleased { get { Refresh(); return lastState && !state; } }

		// Reads the sources once per frame; the state before that read becomes last frame's.
		void Refresh() {
			if (frame == Time.frameCount) return;
			frame = Time.frameCount;
			lastState = state;
			state = false;
			foreach (InputControlSource source in sources) state |= source.GetState(device);
		}
	}
}
