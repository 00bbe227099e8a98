/*
 * Base class for a screen mode. It holds the active flag and routes FadeIn and FadeOut to Fade
 * with opacity 1 or 0. It also reapplies SetGUIBasedOnInput on Start and whenever the input
 * controller reports a change of input type.
 */
using UnityEngine;

public class GUIModeProperties : MonoBehaviour 
{
    public bool active = false;

    public virtual void Awake()
    {
        // The handler is subscribed in Awake, so InputController.inst must exist before any mode
        // wakes.
        InputController.inst.OnInputTypeChanged += InputTypeChanged;
    }

    public virtual void Start()
    {
        SetGUIBasedOnInput();
    }

    public virtual void Update()
    {
        if (!active)
            return;
    }

    public virtual void SetActive(bool state)
    {
        active = state;
        gameObject.SetActive(state);
    }

    public virtual void FadeOut(float fadeTime)
    {
        Fade(0, fadeTime);
    }

    public virtual void FadeIn(float fadeTime)
    {
        Fade(1, fadeTime);
    }

    public virtual void Fade(float opacity, float fadeTime)
    {
       
    }

    public virtual void SetOpacity(float opacity)
    {

    }

    public void InputTypeChanged()
    {
        SetGUIBasedOnInput();
    }

    public virtual void SetGUIBasedOnInput()
    {
        
    }
}
