// Stand-in for the Unity engine: scripts, their coroutines and their timed calls.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public static void print(object message) {
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null) {
			return EngineLoop.StartCoroutine(this, (IEnumerator)EngineLoop.Call(this, methodName, value), methodName);
		}

		public void Invoke(string methodName, float time) {
			EngineLoop.invokes.Add(new EngineLoop.TimedCall { owner = this, methodName = methodName, at = Time.time + time, repeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			EngineLoop.invokes.Add(new EngineLoop.TimedCall { owner = this, methodName = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke() {
			EngineLoop.invokes.RemoveAll(call => call.owner == this);
		}
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal int lastStep = -1;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}
}
