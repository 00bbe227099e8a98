/*
 * Spins the object every frame by angle degrees per second, in local or world space.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public bool local = true;
	public Vector3 angle;
	private Transform myTransform;

	void Awake () {
		this.myTransform = base.transform;
	}
	
	void Update () {
		this.myTransform.Rotate(this.angle * Time.deltaTime, this.local ? Space.Self : Space.World);
	}
}
