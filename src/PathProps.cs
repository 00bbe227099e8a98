/*
 * Serializable path settings for a game mode. They cover which command state drives the path,
 * whether random rotations may be inverted, the minimum and maximum random rotations around each
 * axis, sine-based and shape-change Z rotation amounts, and the start distance, interval range and
 * length range for path commands. Most ranges are given as DistanceVaryingValue or
 * DistanceVaryingVector3 instances built from four constructor arguments.
 */
using UnityEngine;

[System.Serializable]
public class PathProps
{

    public PathCommandStates pathCommandState;
    public bool canInvertRandomRotation = true;
    public DistanceVaryingVector3 minRandomRotation = new DistanceVaryingVector3(new Vector3(30, 30, 40), new Vector3(30, 30, 40), new Vector3(50, 50, 60), new Vector3(0.005f, 0.005f, 0.005f));
    public DistanceVaryingVector3 maxRandomRotation = new DistanceVaryingVector3(new Vector3(40, 40, 40), new Vector3(40, 40, 40), new Vector3(70, 70, 70), new Vector3(0.005f, 0.005f, 0.003f));
    public DistanceVaryingValue minRandomZRotation = new DistanceVaryingValue(60, 60, 100, 0.015f);
    public DistanceVaryingValue maxRandomZRotation = new DistanceVaryingValue(100, 100, 160, 0.01f);
    public float sineZRotationMagnitude = 100;
    public float sineZRotationTime = 3;
    public float changeShapeZRotation = 280;
    public float changeShapeZRotationPerShape = 15;
    public float commandStartDistance = 15;
    /// <summary>
    /// The interval and length ranges use a negative last argument, while the rotation ranges above
    /// use positive ones.
    /// </summary>
    public DistanceVaryingValue minCommandInterval = new DistanceVaryingValue(30, 25, 30, -0.02f);
    public DistanceVaryingValue maxCommandInterval = new DistanceVaryingValue(55, 40, 55, -0.03f);
    public DistanceVaryingValue minCommandLength = new DistanceVaryingValue(60, 34, 60, -0.02f);
    public DistanceVaryingValue maxCommandLength = new DistanceVaryingValue(110, 60, 110, -0.03f);
}
