/*
 * Gate subtype whose overrides all pass straight to the Gate base. Its only change is setting a
 * red default color in Reset, after the base Awake runs.
 */
using UnityEngine;

public class EnemyGate : Gate {
	public override void Reset () {
		base.Awake ();
		defaultColor = Color.red;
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
}
