/*
 * Sets the colour and texture tiling of its renderer's material. It can set them directly,
 * interpolate between default and danger values using a 0 to 1 danger level, or tween tiling over
 * time in Update.
 */
using UnityEngine;

public class RGBEffect : MonoBehaviour 
{
    public Color defaultColor;
    public Color dangerColor;

    public float defaultTiling = 400;
    public float dangerTiling = 10;
    public float tiling = 400;

    private float tilingTweenTimer;
    private float tilingTweenTime;
    private float targetTiling;
    private float lastTargetTiling;

    void Start()
    {
        ResetTiling();
    }

    void Update()
    {
        UpdateTiling();
    }

    public void ResetTiling()
    {
        SetTiling(defaultTiling);
    }

    private void UpdateTiling()
    {
        // Nothing runs until TweenTiling sets a non-zero time. The last frame can push the timer
        // past the end and pass a ratio above 1, which Mathf.Lerp clamps to the target.
        if (tilingTweenTimer < tilingTweenTime)
        {
            tilingTweenTimer += Time.deltaTime;
            SetTiling(Mathf.Lerp(lastTargetTiling, targetTiling, tilingTweenTimer / tilingTweenTime));
        }
    }

    public void SetTilingByDanger(float danger)
    {
        // Example: danger 0.5 with the default tilings of 400 and 10 gives 205.
        SetTiling(Mathf.Lerp(defaultTiling, dangerTiling, danger));
    }

    public void SetTiling(float newTiling)
    {
        tiling = newTiling;
        renderer.material.mainTextureScale = new UnityEngine.Vector2(tiling, tiling);
    }

    public void TweenTiling(float newTiling, float time)
    {
        lastTargetTiling = tiling;
        targetTiling = newTiling;
        tilingTweenTime = time;
        tilingTweenTimer = 0;
    }

    public void SetColorByDanger(float danger)
    {
        SetColor(Color.Lerp(defaultColor, dangerColor, danger));
    }

    public void SetColor(Color newColor)
    {
        renderer.material.SetColor("_Color", newColor);
    }
}
