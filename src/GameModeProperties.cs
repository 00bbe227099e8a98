/*
 * Game screen mode with a pause button that fades in while a separate trigger button is hovered
 * and fades out when the hover ends. Pressing the trigger pauses the game through MainController.
 */
using UnityEngine;

public class GameModeProperties : GUIModeProperties
{
    public GUIButtonObject pauseButtonExpandTrigger;
    public GUIButtonObject pauseButton;

    public override void Start()
    {
        pauseButtonExpandTrigger.OnButtonIn += PauseButtonHoverIn;
        pauseButtonExpandTrigger.OnButtonOut += PauseButtonHoverOut;
        pauseButtonExpandTrigger.OnButtonDown += PauseButtonDown;
        pauseButtonExpandTrigger.OnButtonUp += PauseButtonUp;

        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void SetActive(bool state)
    {
        pauseButtonExpandTrigger.SetActive(state);
        pauseButton.SetActive(state);

        // Each activation or deactivation leaves the pause button fully transparent, so it appears
        // only through the hover fade.
        pauseButton.SetOpacity(0);

        base.SetActive(state);
    }

    public void PauseButtonHoverIn()
    {
        pauseButton.TweenOpacity(1, 0.4f);
    }

    public void PauseButtonHoverOut()
    {
        pauseButton.TweenOpacity(0, 0.4f);
    }

    public void PauseButtonDown()
    {
        MainController.inst.pauseController.SetPaused(true);
    }

    public void PauseButtonUp()
    {
        
    }
}
