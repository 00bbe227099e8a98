/*
 * A game mode with no player movement, no gates and no shape progression: Reset fills in its
 * starting configuration, and the other overrides pass straight through to GameMode.
 */
using UnityEngine;
using System;

[Serializable]
public class CreditsMode : GameMode
{
    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so these are inspector
    /// defaults; they reach the controllers only when SetGameProperties runs.
    /// </summary>
    public override void Reset()
    {
        locked = true;

        gameMode = GameModes.Visualizer;

        playerProps.speed = 0f;
        playerProps.acceleration = 2f;
        playerProps.positionMode = PlayerPositionMode.Center;

        shapeProps.radiusChangeMode = RadiusChangeMode.None;
        shapeProps.initialShape = Shapes.Triangle;
        shapeProps.shapeProgressionRequirementMode = ShapeProgressionRequirementMode.None;
        shapeProps.shapeProgressionMode = ShapeProgressionMode.None;

        pathProps.pathCommandState = PathCommandStates.SineZ;

        gateProps.gateSpawnMode = GateSpawnMode.None;

        shapeProps.shapeChangeLength = 500f;
    }

    public override void StartMode()
    {
        base.StartMode();
    }

    public override void UpdateMode()
    {
        base.UpdateMode();
    }

    public override void SetGameModeActive(bool state)
    {
        base.SetGameModeActive(state);
    }

    public override void SetGameProperties()
    {
        base.SetGameProperties();
    }
}
