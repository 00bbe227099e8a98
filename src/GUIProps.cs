/*
 * Serializable holder for the GUI display type that a game mode selects.
 */
using UnityEngine;

[System.Serializable]
public class GUIProps
{

    public GUITypes guiDisplayType;

}
