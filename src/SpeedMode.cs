/*
 * A mode that ends the run as a win once the player's distance reaches speedModeDistance. Reset
 * assigns only the gate, tunnel, shape, path and GUI fields. Title-screen and player fields keep
 * their existing values.
 */
using UnityEngine;
[System.Serializable]
public class SpeedMode : GameMode
{
    public float speedModeDistance = 1000;

    public SpeedMode()
    {

    }

    public override void Reset()
    {
        name = "Marathon";
        gameMode = GameModes.Speed;
        gateProps.gateSpawnMode = GateSpawnMode.EnemiesAndBoosts;
        gateProps.boostSpeed = 20;
        tunnelLineSpeed = new Vector2(-64 * 0.1f, 0);
        shapeProps.initialShape = Shapes.Hexagon;
        shapeProps.shapeProgressionMode = ShapeProgressionMode.None;
        shapeProps.radiusChangeMode = RadiusChangeMode.Linear;
        pathProps.pathCommandState = PathCommandStates.RandomZ;
        guiProps.guiDisplayType = GUITypes.SpeedMode;
    }

    public override void StartMode()
    {
        base.StartMode();
    }

    public override void UpdateMode()
    {
        base.UpdateMode();

        // Runs after base.UpdateMode. It reads Player.inst.gameDistance rather than gameModeStats.
        // It ends the run through GameController.inst.EndGame instead of its own EndGame.
        if (Player.inst.gameDistance >= speedModeDistance)
        {
            GameController.inst.EndGame(true);
        }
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
