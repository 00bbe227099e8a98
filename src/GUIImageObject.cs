/*
 * Image element whose colour, including the opacity used by the base class's tweens and pulsing,
 * is the first material's _Color property.
 */
using UnityEngine;

public class GUIImageObject : GUIObject 
{
    public override void Awake()
    {
        base.Awake();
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
