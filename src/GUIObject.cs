/*
 * Base for GUI elements that animates colour in two ways: a timed tween from the current colour to
 * a target, or a continuous pulse between clear and opaque white. Subclasses supply GetColor and
 * SetColor for their renderer or text, and this class only drives the timing. Starting a tween
 * stops pulsing. A tween to zero alpha on a pulsing element sets wasPulsing, and pulsing then
 * resumes when a later tween to non-zero alpha finishes or is cancelled.
 */
using UnityEngine;

public class GUIObject : MonoBehaviour 
{
    [HideInInspector]
    public GameObject myGameObject;
    [HideInInspector]
    public Transform myTransform;
    [HideInInspector]
    public Renderer myRenderer;

    public bool colorTweening = false;
    public float colorTweenTimer;
    public float colorTweenTime;
    public Color targetColor;
    public Color lastTargetColor;

    public bool wasPulsing = false;
    public bool pulsing = false;
    public float pulseTimer;
    public float pulseSpeed = 2;
    public bool timeScaleIndependant = false;

    public virtual void Awake()
    {
        myGameObject = gameObject;
        myTransform = gameObject.transform;
        if (gameObject.renderer)
            myRenderer = gameObject.renderer;
    }

    public virtual void Start()
    {
        targetColor = lastTargetColor = GetColor();
    }

    public virtual void Update()
    {
        if (colorTweening)
        {
            // A zero-length tween still runs once, so its target is set and the tween ends.
            if (colorTweenTimer <= colorTweenTime)
            {

                // The timeScaleIndependant flag chooses whether TimeController's realDeltaTime or
                // the scaled Time.deltaTime advances the tween.
                colorTweenTimer += timeScaleIndependant ? TimeController.inst.realDeltaTime : Time.deltaTime;
                SetColor(Color.Lerp(lastTargetColor, targetColor, colorTweenTimer / colorTweenTime));
                // Example: with colorTweenTime 0.4, a frame that takes the timer to 0.42 clamps it
                // back to 0.4, snaps the colour to targetColor and ends the tween.
                if (colorTweenTimer >= colorTweenTime)
                {
                    colorTweenTimer = colorTweenTime;
                    SetColor(targetColor);
                    colorTweening = false;
                    if (wasPulsing && targetColor.a != 0)
                    {
                        wasPulsing = false;
                        SetPulsing(true);
                        ResetPulsing();
                    }
                }
            }
        }
        if (pulsing)
        {
            pulseTimer += (timeScaleIndependant ? TimeController.inst.realDeltaTime : Time.deltaTime) * pulseSpeed;
            // The cosine turns pulseTimer into a weight that goes from 1 to 0 and back. At
            // pulseSpeed 2 one full cycle takes one second: white, then clear white, then white
            // again.
            SetColor(Color.Lerp(new Color(1, 1, 1, 0), Color.white, 0.5f + 0.5f * Mathf.Cos(pulseTimer * Mathf.PI)));
        }
    }

    public virtual void SetActive(bool state)
    {
        myGameObject.SetActive(state);
    }

    public virtual void SetOpacity(float newOpacity)
    {
        // Keeps the current RGB values and replaces only the alpha.
        SetColor(new Color(GetColor().r, GetColor().g, GetColor().b, newOpacity));
    }

    public virtual void TweenOpacity(float newOpacity, float time)
    {
        TweenColor(new Color(GetColor().r, GetColor().g, GetColor().b, newOpacity), time);
    }

    public virtual void SetColor(Color newColor)
    {

    }

    public virtual Color GetColor()
    {
        print("Something weird going on!");
        return Color.white;
    }

    public virtual void TweenColor(Color newColor, float time)
    {
        colorTweening = true;
        lastTargetColor = GetColor();
        targetColor = newColor;
        colorTweenTime = time;
        colorTweenTimer = 0;
        if (pulsing && targetColor.a == 0)
            wasPulsing = true;
        SetPulsing(false);
    }

    public virtual void CancelColorTween()
    {
        colorTweening = false;
        if (wasPulsing && targetColor.a != 0)
        {
            wasPulsing = false;
            SetPulsing(true);
            ResetPulsing();
        }
    }

    public virtual void ResetPulsing()
    {
        pulseTimer = 0;
    }

    public virtual void SetPulsing(bool state)
    {
        pulsing = state;
    }
}
