/*
 * Groups the credits screen's text elements so the mode can show, hide, set the opacity of, or
 * fade all of them at once. Start gathers ten text fields into one array, and SetActive,
 * SetOpacity and Fade each loop over it before calling the base mode class. FadeIn and FadeOut
 * reach the overridden Fade through the base class's calls to Fade(1) and Fade(0).
 */
using UnityEngine;

public class CreditsGUI : GUIModeProperties
{
    public GUITextObject logo;
    public GUITextObject version;
    public GUITextObject tom;
    public GUITextObject jon;
    public GUITextObject matt;
    public GUITextObject font;
    public GUITextObject link;
    public GUITextObject thanks;
    public GUITextObject specialThanksTo;
    public GUITextObject specialThanks;

    public GUIImageObject rightArrow;

    private GUIObject[] gui;

    public override void Start()
    {
        // The array is built here, so the loops below need Start to have run first. rightArrow is
        // not placed in it, so these loops never touch it.
        gui = new GUIObject[10];
        gui[0] = logo;
        gui[1] = version;
        gui[2] = tom;
        gui[3] = jon;
        gui[4] = matt;
        gui[5] = font;
        gui[6] = link;
        gui[7] = thanks;
        gui[8] = specialThanksTo;
        gui[9] = specialThanks;

        base.Start();
    }

    public override void Update()
    {
        if (!active)
            return;

        base.Update();
    }

    public override void SetActive(bool state)
    {
        for (int i = 0; i < gui.Length; i++)
            gui[i].SetActive(state);

        base.SetActive(state);
    }

    public override void SetOpacity(float opacity)
    {
        for (int i = 0; i < gui.Length; i++)
            gui[i].SetOpacity(opacity);

        base.SetOpacity(opacity);
    }

    public override void FadeOut(float fadeTime = 1)
    {
        base.FadeOut(fadeTime);
    }

    public override void FadeIn(float fadeTime = 1)
    {
        base.FadeIn(fadeTime);
    }

    public override void Fade(float opacity, float fadeTime = 1)
    {
        for (int i = 0; i < gui.Length; i++)
            gui[i].TweenOpacity(opacity, fadeTime);

        base.Fade(opacity, fadeTime);
    }
}
