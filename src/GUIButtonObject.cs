/*
 * Turns repeated per-frame hover and press calls into start and end events for a button, and swaps
 * its material to match its state. Each call to OnHover or OnDown sets a this-frame flag and fires
 * the start handler the first time. Update then ends any state whose flag was not set since the
 * previous Update, and clears the flags. Because of this, the order of those calls relative to
 * Update decides the frame on which an end event fires.
 */
using UnityEngine;

public class GUIButtonObject : GUIObject 
{
    private bool downThisFrame = false;
    public bool down = false;

    private bool hoveringThisFrame = false;
    public bool hovering = false;

    public Material normalMat;
    public Material hoverMat;
    public Material downMat;

    private bool usingMaterials = true;

    public delegate void OnButtonInDelegate();
    public event OnButtonInDelegate OnButtonIn;

    public delegate void OnButtonOutDelegate();
    public event OnButtonOutDelegate OnButtonOut;

    public delegate void OnButtonDownDelegate();
    public event OnButtonDownDelegate OnButtonDown;

    public delegate void OnButtonUpDelegate();
    public event OnButtonUpDelegate OnButtonUp;


    public override void Awake()
    {
        base.Awake();

        // With no material assigned at all, material swaps and colour reads and writes are
        // switched off. Otherwise the renderer starts on normalMat.
        if (normalMat == null && hoverMat == null && downMat == null)
            usingMaterials = false;
        else
            myRenderer.sharedMaterial = normalMat;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        // If OnHover has not been called since the previous Update, the hover has ended. Clearing
        // the flag just below arms this check again for the next frame.
        if (hovering && !hoveringThisFrame)
        {
            hovering = false;
            OnHoverEnd();
        }
        hoveringThisFrame = false;

        if (down && !downThisFrame) 
        {
            down = false;
            OnDownEnd();
        }
        downThisFrame = false;

        base.Update();
    }

    public void OnHover()
    {
        hoveringThisFrame = true;

        if (hovering)
            OnHoverStay();
        else
        {
            hovering = true;
            OnHoverStart();
        }
    }

    public void OnDown()
    {
        downThisFrame = true;

        if (down)
            OnDownStay();
        else
        {
            down = true;
            OnDownStart();
        }
    }

    public void OnUp()
    {

    }

    public void OnHoverStart()
    {
        MaterialCheck();

        if (OnButtonIn != null)
            OnButtonIn();
    }

    public void OnHoverStay()
    {

    }

    public void OnHoverEnd()
    {
        MaterialCheck();

        if (OnButtonOut != null)
            OnButtonOut();
    }

    public void OnDownStart()
    {
        MaterialCheck();

        if (OnButtonDown != null)
            OnButtonDown();
    }

    public void OnDownStay()
    {

    }

    public void OnDownEnd()
    {
        MaterialCheck();

        if (OnButtonUp != null)
            OnButtonUp();
    }

    /// <summary>
    /// Down takes priority over hover. A null material for the chosen state leaves the current
    /// material in place.
    /// </summary>
    public void MaterialCheck()
    {
        if (!usingMaterials)
            return;

        if (down)
        {
            if (downMat)
                ChangeMaterial(downMat);
        }
        else if (hovering)
        {
            if (hoverMat)
                ChangeMaterial(hoverMat);
        }
        else
        {
            if (normalMat)
                ChangeMaterial(normalMat);
        }
    }

    public void ChangeMaterial(Material newMat)
    {
        if (!usingMaterials)
            return;
        // The colour is read before the swap and written back after it, so a fade or opacity set
        // on the old material carries over to the new one.
        Color color = GetColor();
        myRenderer.sharedMaterial = newMat;
        SetColor(color);
    }

    public override void SetColor(Color newColor)
    {
        if (!usingMaterials)
            return;
        myRenderer.materials[0].SetColor("_Color", newColor);
        base.SetColor(newColor);
    }

    public override Color GetColor()
    {
        if (!usingMaterials)
            return Color.clear;
        return myRenderer.materials[0].GetColor("_Color");
    }
}
