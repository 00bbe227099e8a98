/*
 * A SurvivalMode variant whose EndGame submits the truncated score as "Survival2Time" before the
 * base EndGame. Unlike SurvivalMode1, its Awake does not unlock the mode. Every other member
 * defers to the base class.
 */
using UnityEngine;

[System.Serializable]
public class SurvivalMode2 : SurvivalMode
{

    public SurvivalMode2()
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
        Kongregate.SubmitStat("Survival2Time", (int)gameModeStats.gameScore);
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
