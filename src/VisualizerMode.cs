using UnityEngine;

/// <summary>
/// Visualizer mode
/// </summary>
[System.Serializable]
public class VisualizerMode : GameMode {
	
	/// <summary>
	/// Reset this instance and set it up
	/// </summary>
	public override void Reset() {
		// The mode starts locked, and it has no gates, radius changes or shape progression, so the
		// tunnel only follows the SineZ path.
		locked = true;
		
		gameMode = GameModes.Visualizer;
		
		playerProps.speed = 0.0f;
		// Starts at rest and picks up speed steadily at 2 units per second squared.
		playerProps.acceleration = 2.0f;
		playerProps.positionMode = PlayerPositionMode.Center;
		
		shapeProps.radiusChangeMode = RadiusChangeMode.None;
		
		shapeProps.initialShape = Shapes.Triangle;
		shapeProps.shapeProgressionRequirementMode = ShapeProgressionRequirementMode.None;
		shapeProps.shapeProgressionMode = ShapeProgressionMode.None;

		pathProps.pathCommandState = PathCommandStates.SineZ;
		gateProps.gateSpawnMode = GateSpawnMode.None;
		shapeProps.shapeChangeLength = 500f;
	}
	
	/// <summary>
	/// Start this instance
	/// </summary>
	public override void StartMode() {
		base.StartMode();
	}
	
	/// <summary>
	/// Update this instance
	/// </summary>
	public override void UpdateMode() {
		base.UpdateMode();
	}
	
	/// <summary>
	/// Sets the game mode active
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public override void SetGameModeActive(bool state) {
		base.SetGameModeActive(state);
	}
	
	/// <summary>
	/// Sets the game properties
	/// </summary>
	public override void SetGameProperties(){
		base.SetGameProperties();
	}
}
