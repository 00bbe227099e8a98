/*
 * A SurvivalMode variant. Awake unlocks the mode with SetLocked(false) before the base Awake runs.
 * EndGame submits the score, truncated to an int, as "Survival1Time", then finishes through
 * SurvivalMode.EndGame with true. Every other member defers to the base class.
 */
using UnityEngine;

[System.Serializable]
public class SurvivalMode1 : SurvivalMode
{

    public SurvivalMode1()
    {

    }

    public override void Awake()
    {
        SetLocked(false);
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
        Kongregate.SubmitStat("Survival1Time", (int)gameModeStats.gameScore);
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
