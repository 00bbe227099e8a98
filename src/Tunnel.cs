/*
 * Forwards each lifecycle call (start, per-frame update, game mode change, game start and end)
 * first to its TunnelRenderer and then to its TunnelVisuals.
 */
using UnityEngine;

public class Tunnel : MonoBehaviour {

	public TunnelVisuals tunnelVisuals;
	public TunnelRenderer tunnelRenderer;
	
	public void StartTunnel(){
		tunnelRenderer.StartTunnelRenderer();
		tunnelVisuals.StartTunnelVisuals();
	}
	
	public void UpdateTunnel(){
		tunnelRenderer.UpdateTunnelRenderer();
		tunnelVisuals.UpdateTunnelVisuals();
	}
	
	public void ChangeGameMode(){
		tunnelRenderer.ChangeGameMode();
		tunnelVisuals.ChangeGameMode();
	}
	
	public void StartGame(){
		tunnelRenderer.StartGame();
		tunnelVisuals.StartGame();
	}
	
	public void EndGame(){
		tunnelRenderer.EndGame();
		tunnelVisuals.EndGame();
	}
	
}
