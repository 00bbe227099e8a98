/*
 * Runs the title screen as a game mode. It shows a carousel of selectable game modes on the tunnel
 * cap shape, fades GUI panels, tweens colours and dollies the camera, then accelerates the player
 * into the chosen mode. Input handlers funnel into Forward, Back and the Rotate methods, and
 * rotations pass through SetCurrentGameModeByIndex, which wraps the index before
 * SetCurrentGameMode applies colours and GUI. TweenGameState (animated) and ChangeGameState
 * (instant) both end in SetGameState, which raises modeChanging so UpdateMode drives the camera
 * along dollyZoomCurve. StartMode must run first because index wrapping depends on the
 * totalValidGameModes value it stores.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleScreenMode : GameMode
{
	public TitleScreenStates titleScreenState = TitleScreenStates.TitleScreen;
	/// <summary>
	/// Captured in StartMode. At 3 or more, indices wrap over this count; below 3 they wrap over
	/// three slots, matching the minimum of 3 used for initialShape.
	/// </summary>
	public int totalValidGameModes;
	public GameMode currentGameMode;
	/// <summary>
	/// Index into GameModeController.displayGameModes, always wrapped with Mathf.Repeat before it
	/// is stored.
	/// </summary>
	public int currentGameModeIndex = 0;
	/// <summary>
	/// Elapsed seconds of the acceleration ramp in AccelerateAndLoad, reset to zero at its start.
	/// </summary>
	float startGameModeTimer;
	public float startGameModeTime = 1.8f;
	/// <summary>
	/// Evaluated at ramp progress 0..1 to blend the player's height from half the pipe radius to
	/// the target mode's height.
	/// </summary>
	public AnimationCurve gameStartPlayerHeightCurve;
	public float gameChangeTweenTime = .3f;

	/// <summary>
	/// True while UpdateMode advances the dolly tween; SetGameState sets it and UpdateMode clears
	/// it when the timer reaches either end.
	/// </summary>
	public bool modeChanging;
	/// <summary>
	/// Counts down to 0 in the TitleScreen state and up to modeTweenTime in every other handled
	/// state, so the camera position reverses direction with the state.
	/// </summary>
	public float modeTweenTimer;
	public float modeTweenTime = 2f;
	public float modeTweenFactor;
	public bool shapeHovered;
	/// <summary>
	/// Steps by deltaTime toward shapeHoverTweenTime while the cap is hovered and back toward 0
	/// otherwise, so it can pass either bound by up to one frame's step.
	/// </summary>
	public float shapeHoverTweenTimer;
	public float shapeHoverTweenTime = .4f;
	public bool onLockedShape;
	public AnimationCurve dollyZoomCurve;

	public Color lockedModeBackgroundColor = Color.black;
	public Color lockedModeShapeColor = Color.red;

	public AudioClip[] guiBackSounds;
	public AudioClip[] modeSelectEnterSounds;
	public AudioClip[] lockedModeEnterSounds;
	public AudioClip[] modeEnterSounds;
	public AudioClip[] levelStartSounds;

	public TitleScreenParticles lockedParticles;

	/// <summary>
	/// Camera z is curve(factor) * lerpAmount - lerpAmount; with 100, a curve value of 1 puts the
	/// camera at z 0 and 0 puts it at z -100.
	/// </summary>
	public float lerpAmount = 100f;
	public float creditsLerpAmount = 100f;

	public override void Reset ()
	{
		name = "Title Screen";
		// Static player centred in the tunnel, with a capped tunnel and cap collider whose hover
		// state drives shape selection; no gates spawn.
		playerProps.SetStatic ();
		playerProps.positionMode = PlayerPositionMode.Center;
		tunnelVisualsProps.createTunnelCap = true;
		tunnelVisualsProps.createTunnelCapCollider = true;
		tunnelProps.startDistance = 14f;
		gateProps.gateSpawnMode = GateSpawnMode.None;
		shapeProps.gateProgressionDistance = 100f;

		base.Reset ();
	}
	
	public override void Awake ()
	{
		base.Awake();
	}
	
	public override void Start ()
	{
		base.Start ();
	}
	
	public override void AwakeMode ()
	{
		base.AwakeMode ();
	}
	
	public override void StartMode ()
	{
		// All three panels are activated here; ChangeGameState below sets which ones are visible
		// through opacity.
		GUIController.inst.titleScreen.SetActive (true);
		GUIController.inst.modeSelect.SetActive (true);
		GUIController.inst.credits.SetActive (true);

		CameraController.inst.ResetTransform ();
		CameraController.inst.SetFollowPlayer (false);
		// The dolly zoom aims at the tunnel position at startDistance (14 after Reset), where the
		// cap shape sits.
		CameraController.inst.dollyZoomTarget.position = PathController.inst.GetPositionAtDist (tunnelProps.startDistance);
		CameraController.inst.SetDollyZoomActive (true);

		totalValidGameModes = GameModeController.inst.GetUnlockedGameModes ().Length;
		// Example: 2 unlocked modes give 3, and 5 unlocked modes give 5.
		shapeProps.initialShape = (Shapes)(totalValidGameModes < 3 ? 3 : totalValidGameModes);

		// Restores the previously played mode's selection without tweening; otherwise slot 0 is
		// selected.
		if (GameModeController.inst.previousGameMode) {
			SetModeIndexByGameMode (GameModeController.inst.previousGameMode, false);
		} else {
			SetCurrentGameModeByIndex (0, false);
		}

		Player.inst.SetHeightFromGroundToCenter ();
		Player.inst.SetCanMove (false);

		// Applies the title state instantly, with no fades, but still raises modeChanging for the
		// dolly.
		ChangeGameState (TitleScreenStates.TitleScreen);
		
		base.StartMode ();
	}
	
	public override void EndMode ()
	{
		CameraController.inst.SetFollowPlayer (true);
		CameraController.inst.SetDollyZoomActive (false);

		base.EndMode ();
	}

	public override void UpdateMode ()
	{
		if (modeChanging) {
			if (titleScreenState == TitleScreenStates.TitleScreen) {
				modeTweenTimer -= Time.deltaTime;
				if (modeTweenTimer < 0f) {
					modeTweenTimer = 0f;
					modeChanging = false;
				}
			} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
				modeTweenTimer += Time.deltaTime;
				if (modeTweenTimer > modeTweenTime) {
					modeTweenTimer = modeTweenTime;
					modeChanging = false;
				}
			} else if (titleScreenState == TitleScreenStates.StartingGameMode) {
				modeTweenTimer += Time.deltaTime;
				if (modeTweenTimer > modeTweenTime) {
					modeTweenTimer = modeTweenTime;
					modeChanging = false;
				}
			} else if (titleScreenState == TitleScreenStates.Credits) {
				modeTweenTimer += Time.deltaTime;
				if (modeTweenTimer > modeTweenTime) {
					modeTweenTimer = modeTweenTime;
					modeChanging = false;
				}
			}

			// Ratio in 0..1, because the timer is clamped to 0..modeTweenTime above.
			modeTweenFactor = modeTweenTimer/modeTweenTime;
			// Example: lerpAmount 100 and a curve value of 0.25 give z = 25 - 100 = -75.
			CameraController.inst.transform.position = new Vector3 (0, 0, dollyZoomCurve.Evaluate(modeTweenFactor) * lerpAmount - lerpAmount);
		}

		if (titleScreenState == TitleScreenStates.TitleScreen) {
			
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
			// After more than 15 seconds without input, mode select fades back to the title
			// screen.
			if (InputController.inst.inactiveTime > 15f) {
				TweenGameState (TitleScreenStates.TitleScreen);
			}
		}

		// Hover over the tunnel cap collider raises the hover timer; leaving lowers it.
		if (TunnelVisuals.inst.tunnelCapCollider.hovering && shapeHoverTweenTimer < shapeHoverTweenTime) {
			shapeHoverTweenTimer += Time.deltaTime;
		} else if(!TunnelVisuals.inst.tunnelCapCollider.hovering && shapeHoverTweenTimer > 0f) {
			shapeHoverTweenTimer -= Time.deltaTime;
		}

		// Both tunnel materials scroll at the currently selected mode's title-screen tunnel speed,
		// so the carousel previews each mode's pace.
		TunnelVisuals.inst.gridMaterial.speed.x = TunnelVisuals.inst.lineMaterial.speed.x = currentGameMode.titleScreenProps.tunnelSpeed;

		base.UpdateMode ();
	}
	
	public override void SetGameModeActive (bool state)
	{
		base.SetGameModeActive (state);
	}
	
	public override void OnMouseDown ()
	{
		if (titleScreenState == TitleScreenStates.TitleScreen) {
			Forward();
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
			// A click on the hovered cap enters the mode only when no rotation is in progress (0)
			// or one is past 0.8; otherwise the screen half picks the direction. A click exactly
			// at mid-width does nothing.
			if (TunnelVisuals.inst.tunnelCapCollider.hovering && (Player.inst.rotationTween == 0f || Player.inst.rotationTween > .8f)) {
				Forward ();
			} else if(Input.mousePosition.x/Screen.width < .5f) {
				RotateLeft ();
			} else if (Input.mousePosition.x/Screen.width > .5f) {
				RotateRight ();
			}
		}
		base.OnMouseDown ();
	}

	public override void OnTouchDown ()
	{
		if (titleScreenState == TitleScreenStates.TitleScreen) {
			Forward();
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
			// Touch input reuses the mouse logic and reads Input.mousePosition for the screen
			// side.
			if (TunnelVisuals.inst.tunnelCapCollider.hovering && (Player.inst.rotationTween == 0f || Player.inst.rotationTween > .8f)) {
				Forward ();
			} else if(Input.mousePosition.x/Screen.width < .5f) {
				RotateLeft ();
			} else if (Input.mousePosition.x/Screen.width > .5f) {
				RotateRight ();
			}
		}
		base.OnTouchDown ();
	}

	public override void OnLeftButtonDown ()
	{
		if (titleScreenState == TitleScreenStates.TitleScreen) {			
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
			RotateLeft();
		} 
		
		base.OnLeftButtonDown ();
	}
	
	public override void OnRightButtonDown ()
	{
		if (titleScreenState == TitleScreenStates.TitleScreen) {
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
			RotateRight();
		}
		
		base.OnRightButtonDown ();
	}
	
	public override void OnEnterButtonDown ()
	{
		// Forward is called in any state; it only acts in TitleScreen and ModeSelectScreen.
		Forward();
		
		base.OnEnterButtonDown ();
	}
	
	public override void OnBackButtonDown ()
	{
		Back();
		
		base.OnBackButtonDown ();
	}
	
	public override void OnVirtualLeftButtonDown ()
	{
		if (titleScreenState == TitleScreenStates.TitleScreen) {
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
			RotateLeft ();
		}
		
		base.OnVirtualLeftButtonDown ();
	}
	
	public override void OnVirtualRightButtonDown ()
	{
		if (titleScreenState == TitleScreenStates.TitleScreen) {
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
			RotateRight ();
		}
		
		base.OnVirtualRightButtonDown ();
	}
	
	public void Back ()
	{
		if (titleScreenState == TitleScreenStates.TitleScreen) {
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {
			// Back only acts in mode select, returning to the title with a sound; on the title
			// screen it does nothing.
			AudioController.inst.PlayRandomSound (guiBackSounds);
			TweenGameState (TitleScreenStates.TitleScreen);
		}
	}
	
	public void Forward ()
	{
		if (titleScreenState == TitleScreenStates.TitleScreen) {
			AudioController.inst.PlayRandomSound (modeSelectEnterSounds);
			TweenGameState (TitleScreenStates.ModeSelectScreen);
		} else if (titleScreenState == TitleScreenStates.ModeSelectScreen) {	
			// In mode select, the credits entry cannot be entered and a locked mode only plays a
			// sound. Any other mode starts, with the lens flare set to 1.4 and tweened to 0 over
			// 1.5.
			if (currentGameMode.GetType () == typeof(CreditsMode)) {
			} else if (currentGameMode.locked) {
				AudioController.inst.PlayRandomSound (lockedModeEnterSounds);
			} else {
				StartCurrentGameMode ();
				CameraController.inst.bloomController.SetLensFlareIntensity (1.4f);
				CameraController.inst.bloomController.TweenLensFlareIntensity (0f, 1.5f);
			}
		} 
	}
	
	public override void RotateLeftStart ()
	{
		SetCurrentGameModeByIndex (currentGameModeIndex - 1);
		// Left rotations add a tunnel flare; right rotations do not.
		TunnelVisuals.inst.masterTunnelProperties.CreateFlare (.9f, .6f);
		
		base.RotateLeftStart ();
	}

	public override void RotateLeft ()
	{
		SetCurrentGameModeByIndex (currentGameModeIndex - 1);
		TunnelVisuals.inst.masterTunnelProperties.CreateFlare (.9f, .6f);
		
		base.RotateLeft ();
	}

	public override void RotateLeftEnd ()
	{
		base.RotateLeftEnd ();
	}
	
	public override void RotateRightStart ()
	{
		// Index may go out of range here; SetCurrentGameModeByIndex wraps it.
		SetCurrentGameModeByIndex (currentGameModeIndex + 1);
		
		base.RotateRightStart ();
	}

	public override void RotateRight ()
	{
		SetCurrentGameModeByIndex (currentGameModeIndex + 1);
		
		base.RotateRight ();
	}

	public override void RotateRightEnd ()
	{
		base.RotateRightEnd ();
	}

	public void SetGameState (TitleScreenStates gameState)
	{
		titleScreenState = gameState;

		if (gameState == TitleScreenStates.TitleScreen) {
		} else if(gameState == TitleScreenStates.ModeSelectScreen) {
			// IsGameModeLocked(int) also overwrites currentGameModeIndex when fewer than 3 modes
			// are unlocked. The lock icon is hidden only for unlocked slots.
			if (!IsGameModeLocked (currentGameModeIndex)) {
				GUIController.inst.modeSelect.lockIcon.CancelColorTween ();
				GUIController.inst.modeSelect.lockIcon.SetOpacity (0f);
			}
		} else if(gameState == TitleScreenStates.Credits) {
		}
		
		// Every state change restarts the dolly tween from the current timer value; the direction
		// comes from UpdateMode's state checks.
		modeChanging = true;
	}

	public void TweenGameState (TitleScreenStates gameState)
	{
		if (gameState == TitleScreenStates.TitleScreen) {
			// Each fade and blur lasts modeTweenTime, so it runs together with the camera dolly
			// started by SetGameState.
			CameraController.inst.blurController.TweenBlurIntensity (1f, modeTweenTime);

			GUIController.inst.modeSelect.FadeOut (modeTweenTime);
			GUIController.inst.titleScreen.FadeIn (modeTweenTime);
			GUIController.inst.credits.FadeOut (modeTweenTime);
		} else if(gameState == TitleScreenStates.ModeSelectScreen) {
			TunnelVisuals.inst.masterTunnelProperties.CreateFlare (2.2f, .8f);

			CameraController.inst.blurController.TweenBlurIntensity (0f, modeTweenTime);

			GUIController.inst.titleScreen.FadeOut (modeTweenTime);
			// On entering mode select with credits selected, the credits panel replaces the mode
			// select panel.
			if (currentGameMode.GetType () ==  typeof(CreditsMode)) {
				GUIController.inst.modeSelect.FadeOut (modeTweenTime);
				GUIController.inst.credits.FadeIn (modeTweenTime);
			} else{
				GUIController.inst.modeSelect.FadeIn (modeTweenTime);
				GUIController.inst.credits.FadeOut (modeTweenTime);
			}
		}

		SetGameState (gameState);
	}
	
	public void ChangeGameState (TitleScreenStates gameState)
	{
		if (gameState == TitleScreenStates.TitleScreen) {
			// Zero-duration blur tweens and direct opacities make this the instant counterpart of
			// TweenGameState.
			CameraController.inst.blurController.TweenBlurIntensity (1f, 0f);

			GUIController.inst.modeSelect.SetOpacity(0f);
			GUIController.inst.titleScreen.SetOpacity(1f);
			GUIController.inst.credits.SetOpacity(0f);
		} else if(gameState == TitleScreenStates.ModeSelectScreen) {
			CameraController.inst.blurController.TweenBlurIntensity (0f, 0f);

			GUIController.inst.titleScreen.SetOpacity(0f);
			if (currentGameMode.GetType () ==  typeof(CreditsMode)) {
				GUIController.inst.modeSelect.SetOpacity(0f);
				GUIController.inst.credits.SetOpacity(1f);
			} else{
				GUIController.inst.modeSelect.SetOpacity(1f);
				GUIController.inst.credits.SetOpacity(0f);
			}
		}
		
		SetGameState (gameState);
	}

	public bool IsGameModeLocked (int modeIndex)
	{
		// With at least 3 unlocked modes nothing counts as locked. Otherwise the index wraps into
		// 0..2, and slots at or past the unlocked count are locked. For example, with 2 unlocked,
		// index -1 wraps to 2 and is locked.
		if (totalValidGameModes >= 3) {
			return false;
		} else {
			currentGameModeIndex = (int)Mathf.Repeat (modeIndex, 3f);
			if (currentGameModeIndex < GameModeController.inst.GetUnlockedGameModes ().Length) {
				return false;
			} else {
				return true;
			}
		}
	}

	public bool IsGameModeLocked (GameMode gameMode)
	{
		// Returns true for any argument.
		return true;
	}

	public void SetModeIndexByGameMode (GameMode newMode, bool tween = true)
	{
		// Modes are matched by name in the unlocked list, and the found position is then used as
		// the display index. If no match is found, a log line is printed and slot 0 is used.
		for (int i = 0; i < GameModeController.inst.GetUnlockedGameModes().Length; i++) {
			if(GameModeController.inst.GetUnlockedGameModes()[i].name == newMode.name) {
				SetCurrentGameModeByIndex(i, tween);
				return;
			}
		}

		print ("Mode index not found!");
		SetCurrentGameModeByIndex (0, tween);
	}

	public void SetCurrentGameModeByIndex (int modeIndex, bool tween = true)
	{
		if (totalValidGameModes >= 3) {
			// Example: with 4 modes, index -1 wraps to 3 and index 4 wraps to 0.
			currentGameModeIndex = (int)Mathf.Repeat (modeIndex, totalValidGameModes);
			SetCurrentGameMode(GameModeController.inst.displayGameModes[currentGameModeIndex], tween);
		} else {
			currentGameModeIndex = (int)Mathf.Repeat (modeIndex, 3f);
			// With fewer than 3 modes, a wrapped slot beyond displayGameModes updates the index
			// but leaves the current mode unchanged.
			if (currentGameModeIndex < GameModeController.inst.displayGameModes.Count) {
				SetCurrentGameMode(GameModeController.inst.displayGameModes[currentGameModeIndex], tween);
			}
		}
	}

	public void SetCurrentGameMode (GameMode newMode, bool tween = true)
	{
		currentGameMode = newMode;

		// Credits gets blur, the credits panel and its own colours. Particles fade to alpha 0, so
		// no lock effect shows.
		if (currentGameMode.GetType () ==  typeof(CreditsMode)) {
			TunnelVisuals.inst.masterTunnelProperties.CreateFlare (2.2f, .8f);
			
			CameraController.inst.blurController.TweenBlurIntensity (1f, modeTweenTime);
			GUIController.inst.modeSelect.FadeOut (modeTweenTime);
			GUIController.inst.credits.FadeIn (modeTweenTime);

			titleScreenProps.shapeColor = currentGameMode.titleScreenProps.shapeColor;
			titleScreenProps.backgroundColor = currentGameMode.titleScreenProps.backgroundColor;
			
			// The tween flag chooses gradual colour changes over gameChangeTweenTime or immediate
			// ones; StartMode passes false.
			if (tween) {
				lockedParticles.TweenColor (new Color (1f, 0f, 0f, 0f), gameChangeTweenTime);
				TunnelVisuals.inst.masterTunnelProperties.TweenColor (titleScreenProps.shapeColor, gameChangeTweenTime);
				CameraController.inst.TweenColor (titleScreenProps.backgroundColor, gameChangeTweenTime);
			} else {
				lockedParticles.SetColor (new Color (1f, 0f, 0f, 0f));
				TunnelVisuals.inst.masterTunnelProperties.SetColor (titleScreenProps.shapeColor);
				CameraController.inst.SetColor (titleScreenProps.backgroundColor);
			}
		} else {
			CameraController.inst.blurController.TweenBlurIntensity (0f, modeTweenTime);
			GUIController.inst.modeSelect.FadeIn (modeTweenTime);
			GUIController.inst.credits.FadeOut (modeTweenTime);
			GUIController.inst.modeSelect.ChangeCurrentGameMode (currentGameMode);
			
			// A locked mode shows the locked colours and fully opaque red particles in place of
			// its own palette.
			if (newMode.locked) {
				titleScreenProps.shapeColor = lockedModeShapeColor;
				titleScreenProps.backgroundColor = lockedModeBackgroundColor;
				
				if (tween) {
					lockedParticles.TweenColor (new Color (1f, 0f, 0f, 1f), gameChangeTweenTime);
					TunnelVisuals.inst.masterTunnelProperties.TweenColor (lockedModeShapeColor, gameChangeTweenTime);
					CameraController.inst.TweenColor (lockedModeBackgroundColor, gameChangeTweenTime);
				} else {
					lockedParticles.SetColor (new Color (1f, 0f, 0f, 1f));
					TunnelVisuals.inst.masterTunnelProperties.SetColor (lockedModeShapeColor);
					CameraController.inst.SetColor (lockedModeBackgroundColor);
				}
			} else {
				titleScreenProps.shapeColor = currentGameMode.titleScreenProps.shapeColor;
				titleScreenProps.backgroundColor = currentGameMode.titleScreenProps.backgroundColor;
				
				if (tween) {
					lockedParticles.TweenColor (new Color (1f, 0f, 0f, 0f), gameChangeTweenTime);
					TunnelVisuals.inst.masterTunnelProperties.TweenColor (titleScreenProps.shapeColor, gameChangeTweenTime);
					CameraController.inst.TweenColor (titleScreenProps.backgroundColor, gameChangeTweenTime);
				} else {
					lockedParticles.SetColor (new Color (1f, 0f, 0f, 0f));
					TunnelVisuals.inst.masterTunnelProperties.SetColor (titleScreenProps.shapeColor);
					CameraController.inst.SetColor (titleScreenProps.backgroundColor);
				}
			}
		}
	}

	public void StartCurrentGameMode ()
	{
		Debug.Log (currentGameMode);
		// Nothing starts when no mode is selected.
		if (currentGameMode == null) {
			return;
		}

		StartGameMode (currentGameMode);
	}

	public void StartGameMode (GameMode newMode)
	{
		// The coroutine is started by name with the mode as its single argument.
		StartCoroutine ("AccelerateAndLoad", newMode);
	}

	IEnumerator AccelerateAndLoad (GameMode newMode)
	{
		startGameModeTimer = 0f;

		GUIController.inst.modeSelect.FadeOut (modeTweenTime);
		GUIController.inst.titleScreen.FadeOut (modeTweenTime);

		// The state is set directly rather than through SetGameState, so modeChanging is not
		// raised here. The loop below only waits for a dolly tween that is already running.
		titleScreenState = TitleScreenStates.StartingGameMode;
		TunnelVisuals.inst.masterTunnelProperties.CreateFlare (1f, .6f);
		AudioController.inst.PlayRandomSound (modeEnterSounds);

		while (modeChanging) {
			yield return null;
		}

		titleScreenState = TitleScreenStates.EnteringGameMode;

		Player.inst.SetCanMove (true);
		CameraController.inst.SetDollyZoomActive (false);
		CameraController.inst.SetFollowPlayer (true);
		
		AudioController.inst.PlayRandomSound (levelStartSounds);

		// This mode is deactivated before the ramp while the coroutine keeps running to finish the
		// transition.
		SetGameModeActive (false);

		while (startGameModeTimer < startGameModeTime) {
			startGameModeTimer += Time.deltaTime;
			// Speed rises linearly from 0. Example: with startGameModeTime 1.8, the player is at
			// half the target speed after 0.9 seconds.
			Player.inst.speed = Mathf.Lerp (0, newMode.playerProps.speed, startGameModeTimer/startGameModeTime);
			Player.inst.heightFromGround = Mathf.Lerp (ShapeController.inst.GetPipeRadiusAtDist (Player.inst.distance)*.5f, newMode.playerProps.heightFromGround, gameStartPlayerHeightCurve.Evaluate (startGameModeTimer/startGameModeTime));
			yield return null;
		}

		// Hands control to the new mode only after the full ramp, when the player already has its
		// target speed.
		GameModeController.inst.SetGameMode (newMode);
	}

	public override void SetGameProperties ()
	{
		base.SetGameProperties ();
	}
}
