/*
 * A SurvivalMode variant whose EndGame shows the extra game-over text and submits the truncated
 * score as "Survival3Time". It then finishes through SurvivalMode.EndGame with true. Every other
 * member defers to the base class.
 */
using UnityEngine;

[System.Serializable]
public class SurvivalMode3 : SurvivalMode
{

    public SurvivalMode3()
    {

    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void StartMode()
    {
        base.StartMode();
    }

    public override void UpdateMode()
    {
        base.UpdateMode();
    }

    public override void EndGame(bool didWin)
    {
        GUIController.inst.gameOverScreen.ShowExtraText();
        Kongregate.SubmitStat("Survival3Time", (int)gameModeStats.gameScore);
        base.EndGame(true);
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
