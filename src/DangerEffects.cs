/*
 * Drives the danger visuals: a danger value is pushed to the background camera, the RGB filter and
 * the master tunnel properties. TweenDanger records the start, target and duration.
 * UpdateDangerEffects must then be called repeatedly to step the value through SetDanger, which
 * applies it only while the game is playing.
 */
using UnityEngine;

public class DangerEffects : MonoBehaviour {
	
	public float danger;
	
	public CameraController bgCamera;
	
	public Camera effectsCamera;
	
	public RGBEffect RGBFilter;
	
	public Color dangerTunnelColor = Color.red;
	
	public float normalDist = 5;
	
	public float dangerDist = 1;
	
	float lastTargetDanger;
	float targetDanger;
	
	float dangerTweenTime;
	float dangerTweenTimer;
	
	
	void Awake() {
		if (bgCamera == null) {
			print("BGCamera is null!");
		}
		if (effectsCamera == null) {
			print("effectsCamera is null!");
		}
		if (RGBFilter == null) {
			print("RGBFilter is null!");
		}
	}
	
	public void StartGame() {
		ResetDangerEffects();
	}
	
	public void EndGame(bool didWin) {
		// More ignominious way to end the game with this RGB effect
		
		bgCamera.SetBackgroundColorByDanger(1);
		RGBFilter.SetTilingByDanger(0);
		RGBFilter.SetColorByDanger(0);
		TunnelVisuals.inst.masterTunnelProperties.SetDanger(1);
		
	}
	
	public void StartDangerEffects() {
		
	}
	
	public void UpdateDangerEffects() {	
		
		if (dangerTweenTimer < dangerTweenTime) {
			dangerTweenTimer += Time.deltaTime;
			
			// Each call adds Time.deltaTime, and Lerp clamps its fraction at 1, so a timer that
			// overshoots lands exactly on the target.
			SetDanger(Mathf.Lerp(lastTargetDanger, targetDanger, dangerTweenTimer / dangerTweenTime));
			
		}
	}
	
	public void SetDanger(float newDanger) {		
		danger = newDanger;
		
		// Outside Playing the value is stored, but no visual is updated.
		if (GameController.inst.gameState == GameStates.Playing) {
			
			bgCamera.SetBackgroundColorByDanger(danger);
			RGBFilter.SetTilingByDanger(danger);
			RGBFilter.SetColorByDanger(danger);
			TunnelVisuals.inst.masterTunnelProperties.SetDanger(danger);
			
		} else if (GameController.inst.gameState == GameStates.GameOver) {
			
		}
		
	}
	
	public void TweenDanger(float newDanger, float time = 0.5f) {
		lastTargetDanger = danger;
		targetDanger = newDanger;
		dangerTweenTime = time;
		// With a time of zero the timer check in UpdateDangerEffects never passes, so danger stays
		// where it is.
		dangerTweenTimer = 0;
	}
	
	public void ResetDangerEffects() {
		
		RGBFilter.SetTilingByDanger(0);
		RGBFilter.SetColorByDanger(0);
		TunnelVisuals.inst.masterTunnelProperties.SetDanger(0);
		
	}
	
	
	
}
