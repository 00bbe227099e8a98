/*
 * Keeps the pulse 20 units behind the player before each mesh rebuild.
 */
using UnityEngine;

public class PlayerPulse : Pulse
{
	public override void StartPulse() {
		base.StartPulse();
	}
	
	public override void UpdatePulse() {
		SetDistance(Player.inst.distance - 20f);
		
		base.UpdatePulse();
	}
}
