/*
 * Reuses every SurvivalMode setting and behaviour. Only EndGame differs: it shows extra game-over
 * text, then submits the score as a whole number under "MinimalTime".
 */
using UnityEngine;

[System.Serializable]
public class MinimalMode : SurvivalMode
{

    public MinimalMode()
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
        // The cast truncates the score before the base class rounds it. For example, 59.996 is
        // submitted as 59, while the base class later rounds and shows 60.00.
        Kongregate.SubmitStat("MinimalTime", (int)gameModeStats.gameScore);
        // Always passes true, whatever the caller gave.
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
