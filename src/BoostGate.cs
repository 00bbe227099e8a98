/*
 * Gate subtype whose overrides all pass straight to the Gate base. It adds only a green default
 * color and a boost speed that other code reads and writes through the accessors below.
 */
using UnityEngine;

public class BoostGate : Gate {
	public float boostSpeed = 14;
	
	public override void Reset () {
		base.Awake ();
		defaultColor = Color.green;
	}
	
	public override void Awake () {
		base.Awake ();
	}
	
	public override void CreateGate (float newDistance, float newDifficulty) {
		base.CreateGate (newDistance, newDifficulty);
	}
	
	public override void UpdateGate () {
		base.UpdateGate ();
	}
	
	public override void ResetColor () {
		base.ResetColor ();
	}
	
	public override void GetColor () {
		base.GetColor ();
	}
	
	public override void CreateGateMesh () {
		base.CreateGateMesh ();
	}
	
	/// <summary>
	/// Returns 14 unless SetBoostAmount or the public field changed it.
	/// </summary>
	public float GetBoostAmount () {
		return boostSpeed;
	}
	
	public void SetBoostAmount (float speed) {
		boostSpeed = speed;
	}
}
