/*
 * Serializable base for filter settings, holding an active flag and lifecycle hooks that do
 * nothing by default. The six subclasses add nothing and depend on a MonoBehaviour owner to call
 * these hooks.
 */
using UnityEngine;
using System;

[Serializable]
public class FilterController {
	public bool active;

	public virtual void Awake() {
	}
	
	public virtual void Start() {
		// The serialized flag goes through the virtual setter so that an override sees the initial
		// state.
		SetActive(active);
	}
	
	public virtual void Update() {
	}

	public virtual void SetActive(bool _active) {
		active = _active;
	}
}

[Serializable]
public class LowPassFilterController : FilterController {
}

[Serializable]
public class HighPassFilterController : FilterController {
}

[Serializable]
public class EchoFilterController : FilterController {
}

[Serializable]
public class DistortionFilterController : FilterController {
}

[Serializable]
public class ReverbFilterController : FilterController {
}

[Serializable]
public class ChorusFilterController : FilterController {
}
