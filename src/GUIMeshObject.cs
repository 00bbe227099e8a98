/*
 * Mesh element that keeps its colour in the first material's _Color property, so the base class's
 * colour tweens, opacity changes and pulsing all act on that material.
 */
using UnityEngine;

public class GUIMeshObject : GUIObject 
{
    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void SetColor(Color newColor)
    {
        myRenderer.materials[0].SetColor("_Color", newColor);
        base.SetColor(newColor);
    }

    public override Color GetColor()
    {
        return myRenderer.materials[0].GetColor("_Color");
    }
}
