/*
 * Text element whose colour, used for tweens, opacity and pulsing, is the colour of the TextMesh
 * found on the same GameObject in Awake. SetText replaces the string it displays.
 */
using UnityEngine;

public class GUITextObject : GUIObject 
{
    public TextMesh textMesh;

    private string currentText;

    public override void Awake()
    {
        base.Awake();
        textMesh = gameObject.GetComponent<TextMesh>();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public void SetText(string newText)
    {
        textMesh.text = newText;
    }

    public override void SetColor(Color newColor)
    {
        textMesh.color = newColor;
        base.SetColor(newColor);
    }

    public override Color GetColor()
    {
        return textMesh.color;
    }
}
