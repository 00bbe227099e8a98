/*
 * Moves its pulse forward by speed units per second on every update before rebuilding the mesh.
 */
using UnityEngine;

public class AutoPulse : Pulse
{
	public float speed = 55;

	public override void StartPulse() {
		base.StartPulse();
	}
	
	public override void UpdatePulse() {
		SetDistance(distance + Time.deltaTime * speed);
		
		base.UpdatePulse();
	}

	public void SetSpeed(float _speed){
		speed = _speed;
	}
}
