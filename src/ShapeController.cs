/*
 * Keeps three distance-keyed AnimationCurves that describe the tunnel: shapeCurve holds the
 * polygon edge count, changingShapeCurve is non-zero while a shape change is under way, and
 * radiusCurve holds the pipe radius. StartShapeController, ChangeGameMode, StartGame and EndGame
 * each rebuild the curves from distance 0. UpdateShapeController is then meant to run every frame,
 * appending keyframes as PathController.inst.distance moves ahead. A shape change is triggered by
 * distance, by a timer, by a one-time flag or by SpawnedGate counting gates; the progression mode
 * picks the next shape, and TweenShape blends to it over shapeChangeLength. The query methods
 * evaluate these curves to give edge counts, angles and radii at any distance.
 */
using UnityEngine;

public class ShapeController : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the other classes read the curves through this reference.
	/// </summary>
	public static ShapeController inst;

	/// <summary>
	/// Written by SetNextShape and handed to TweenShape.
	/// </summary>
	Shapes tmpShape;

	/// <summary>
	/// The enum's integer value is used directly as the edge count in shapeCurve.
	/// </summary>
	public Shapes currentShape;
	/// <summary>
	/// Read only in Infinite progression mode, where InitShape raises it to at least 3.
	/// </summary>
	public Shapes initialShape = Shapes.Triangle;

	public int shapeListIndex = 0;
	public Shapes[] shapeList;

	public ShapeProgressionRequirementMode shapeProgressionRequirementMode = ShapeProgressionRequirementMode.Distance;
	public ShapeProgressionMode shapeProgressionMode = ShapeProgressionMode.LinearRepeat;

	public float gateProgressionDistance = 400f;
	/// <summary>
	/// Path distance at which the next Distance-mode change fires; with the default 400 it steps
	/// through 400, 800, 1200 and so on.
	/// </summary>
	float gateProgressionNextDistance;
	public float gateProgressionTime = 10f;
	float gateProgressionTimer;
	[HideInInspector]
	public int gatesInShape;
	public int gatesPerShape = 10;

	/// <summary>
	/// Stops InstantOnce mode from changing shape more than once until InitShape clears it.
	/// </summary>
	public bool instantOnceShapeChanged;

	public AnimationCurve shapeCurve;
	public AnimationCurve changingShapeCurve;
	public int nextShapeIndex = 8;
	public float shapeChangeLength = 50;
	Keyframe tmpKeyframe;
	
	public AnimationCurve radiusCurve;
	public RadiusChangeMode radiusChangeMode = RadiusChangeMode.Random;
	/// <summary>
	/// End distance of the last queued radius command; Random mode keeps adding commands until this
	/// passes the current path distance.
	/// </summary>
	float nextRadiusCommand;

	public DistanceVaryingValue minRadius;
	public DistanceVaryingValue maxRadius;
	public DistanceVaryingValue minRadiusCommandLength;
	public DistanceVaryingValue maxRadiusCommandLength;
	
	
	void Awake(){
		inst = this;
	}
	
	public void StartShapeController(){
		InitShape();
		InitPipeRadius();
	}
	
	public void UpdateShapeController(){
		UpdateShape();
		UpdateRadius();
	}
	
	public void ChangeGameMode(){
		InitShape();
		InitPipeRadius();
	}
	
	public void StartGame(){
		InitShape();
		InitPipeRadius();
	}
	
	public void EndGame(){
		InitShape();
		InitPipeRadius();
	}

	void UpdateShape(){
		switch(shapeProgressionRequirementMode){
			case ShapeProgressionRequirementMode.Distance:
				// This is an if rather than a loop, so a frame that jumps past several thresholds
				// still changes shape only once.
				if(PathController.inst.distance > gateProgressionNextDistance){
					SetNextShape();
					gateProgressionNextDistance += gateProgressionDistance;
				}
			break;
			case ShapeProgressionRequirementMode.Timer:
				gateProgressionTimer += Time.deltaTime;
				if(gateProgressionTimer > gateProgressionTime){
					SetNextShape();
					// The timer is reset to 0 rather than reduced by gateProgressionTime, so any
					// overshoot in that frame is dropped.
					gateProgressionTimer = 0;
				}
			break;
			case ShapeProgressionRequirementMode.InstantOnce:
				if(!instantOnceShapeChanged){
					SetNextShape();
					instantOnceShapeChanged = true;
				}
			break;
		}
	}
	
	public void UpdateRadius(){
		switch(radiusChangeMode){
			case RadiusChangeMode.None:
				
			break;
			case RadiusChangeMode.Random:
				// One large jump in distance can queue several commands in one frame; each command
				// must have a positive length for this loop to end.
				while(PathController.inst.distance > nextRadiusCommand){
               		AddRandomRadiusCommand();
				}
			break;
			case RadiusChangeMode.LinearReverse:
			
			break;
		}
	}
	
	public void SpawnedGate(){
		gatesInShape++;
		// The gatesPerShape-th gate triggers the change, and SetNextShape resets the count.
		if(gatesInShape == gatesPerShape){
			SetNextShape();
		}
	}
	
	void InitShape(){
		
		// Resets all progression state so every trigger mode starts counting from scratch.
		shapeListIndex = 0;
		gatesInShape = 0;
		instantOnceShapeChanged = false;
		
		gateProgressionNextDistance = gateProgressionDistance;
		gateProgressionTimer = 0;
		
		if(shapeProgressionMode == ShapeProgressionMode.Infinite){
			initialShape = (Shapes)Mathf.Max((int)initialShape, 3);
			currentShape = initialShape;
		}
		else{
			// List-based modes start at the first entry, so shapeList must hold at least one
			// shape.
			currentShape = shapeList[shapeListIndex];
		}
		
		// New curves discard all earlier keys and hold one flat key at distance 0;
		// changingShapeCurve starts at 0, meaning no change is in progress.
		shapeCurve = new AnimationCurve();
		tmpKeyframe = new Keyframe(0,(int)currentShape);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		shapeCurve.AddKey(tmpKeyframe);
		
		changingShapeCurve = new AnimationCurve();
		tmpKeyframe = new Keyframe(0,0);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		changingShapeCurve.AddKey(tmpKeyframe);
	
	}
	
	void InitPipeRadius(){
		radiusCurve = new AnimationCurve();
		// The radius restarts at the low bound of minRadius for the player's game distance.
		tmpKeyframe = new Keyframe(0,minRadius.GetValueAtDistance(Player.inst.gameDistance));
		tmpKeyframe.outTangent = tmpKeyframe.inTangent = 0f;
		radiusCurve.AddKey(tmpKeyframe);
		// The new curve starts at 0, so the radius commands start there again too.
		nextRadiusCommand = 0;
		// Queues radius commands up to the current path distance right away.
		UpdateRadius();
	}
	
	void SetNextShape(){
		
		gatesInShape = 0;
		
		// Example with four list entries at index 3: Linear stays at 3, and LinearRepeat wraps to
		// 0. Random can pick the current shape again. Infinite adds one edge to the current count.
		switch(shapeProgressionMode){
			case ShapeProgressionMode.Linear:
				shapeListIndex = Mathf.Clamp(shapeListIndex + 1, 0, shapeList.Length-1);
				tmpShape = shapeList[shapeListIndex];
			break;
			case ShapeProgressionMode.LinearRepeat:
				shapeListIndex = (shapeListIndex + 1) % shapeList.Length;
				tmpShape = shapeList[shapeListIndex];
			break;
			case ShapeProgressionMode.Random:
				shapeListIndex = Random.Range(0,shapeList.Length);
				tmpShape = shapeList[shapeListIndex];
			break;
			case ShapeProgressionMode.Infinite:
				tmpShape = (Shapes)((int)currentShape + 1);
			break;
		}
		
		// The tween starts at the current path distance and ends shapeChangeLength further on.
		TweenShape(tmpShape, PathController.inst.distance, PathController.inst.distance + shapeChangeLength);
		
	}
	
	void TweenShape(Shapes newShape, float startDistance, float endDistance){
		
		tmpKeyframe = new Keyframe(startDistance,(int)currentShape);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		shapeCurve.AddKey(tmpKeyframe);
		
		tmpKeyframe = new Keyframe(startDistance-0.01f,0);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		changingShapeCurve.AddKey(tmpKeyframe);
		tmpKeyframe = new Keyframe(startDistance,1);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		changingShapeCurve.AddKey(tmpKeyframe);
		
		// currentShape takes the new value here, so later tweens start from it.
		currentShape = newShape;
		tmpKeyframe = new Keyframe(endDistance,(int)currentShape);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		shapeCurve.AddKey(tmpKeyframe);
		tmpKeyframe = new Keyframe(endDistance,1);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		changingShapeCurve.AddKey(tmpKeyframe);
		tmpKeyframe = new Keyframe(endDistance+0.01f,0);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		changingShapeCurve.AddKey(tmpKeyframe);
		
	}
	
	public void AddRandomRadiusCommand(){
		// Length and target radius are drawn from ranges that depend on the player's game
		// distance.
		float length = Random.Range(minRadiusCommandLength.GetValueAtDistance(Player.inst.gameDistance), 
									maxRadiusCommandLength.GetValueAtDistance(Player.inst.gameDistance));
		ChangePipeRadiusOverDistance(nextRadiusCommand, length , Random.Range(minRadius.GetValueAtDistance(Player.inst.gameDistance), 
																				maxRadius.GetValueAtDistance(Player.inst.gameDistance)));
		// Commands are chained end to end, each one starting where the previous one finished.
		nextRadiusCommand += length;
	}
	
	public void ChangePipeRadius(float radius){
		// Adds a key at the current path distance, so the curve passes through this radius there.
		tmpKeyframe = new Keyframe(PathController.inst.distance,radius);
		tmpKeyframe.outTangent = tmpKeyframe.inTangent = 0f;
		radiusCurve.AddKey(tmpKeyframe);
	}
	
	public void ChangePipeRadiusOverDistance(float distance, float length, float radius){
		// The first key pins the curve's present value at the start, so the curve is unchanged
		// before it; the curve then eases to radius at distance+length.
		tmpKeyframe = new Keyframe(distance, GetPipeRadiusAtDist(distance));
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		radiusCurve.AddKey(tmpKeyframe);
		tmpKeyframe = new Keyframe(distance+length, radius);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		radiusCurve.AddKey(tmpKeyframe);
	}

	public int GetShapesEnumLength(){
		return System.Enum.GetNames(typeof(Shapes)).Length;
	}
	
	public float GetShapeVertAngleAtDist(float dist, float edge){
		// Moves the angle back by half a segment; with 4 edges, edge 1 gives 90 - 45 = 45 degrees.
		return GetShapeEdgeAngleAtDist(dist, edge) - GetShapeEdgeAngleAtDist(dist, 1f)*0.5f;
	}
	
	public float GetShapeEdgesAtDist(float dist, bool requestChangingShape = false){
		// With the flag set, the fractional value blended during a tween is returned. Without it,
		// the value is rounded up, so 3.4 becomes 4.
		if(requestChangingShape){
			return shapeCurve.Evaluate(dist);
		}
		else{
			return (int)Mathf.Ceil(shapeCurve.Evaluate(dist));
		}
	}
	
	public bool IsChangingShapeAtDist(float dist){
		// Any non-zero value counts, including the short ramps just outside a tween.
		if(changingShapeCurve.Evaluate(dist) == 0){
			return false;
		}
		else{
			return true;
		}
	}
	
	/// <summary>
	/// Returns the time of the last key at or before dist. With keys at 0, 1000 and 1050, dist 1020
	/// returns 1000. It returns 0 when dist is at or past the final key.
	/// </summary>
	public float GetLastStaticShapeDistFromDist(float dist){
		int lastKeyframeIndex = 0;
		for(int i = 0; i < shapeCurve.keys.Length; i++){
			if(shapeCurve.keys[i].time > dist){
				return shapeCurve.keys[lastKeyframeIndex].time;
			}
			lastKeyframeIndex = i;
		}
		return 0;
	}
	
	/// <summary>
	/// With keys at 0, 1000 and 1050, dist 1020 returns 1050; it returns 0 when no key lies beyond
	/// dist.
	/// </summary>
	public float GetNextStaticShapeDistFromDist(float dist){
		for(int i = 0; i < shapeCurve.keys.Length; i++){
			if(shapeCurve.keys[i].time > dist){
				return shapeCurve.keys[i].time;
			}
		}
		return 0;
	}
	
	public float GetRepeatingShapeIndexAtDist(float dist, float index){
		// Wraps an index into the range 0 to edges; with 4 edges, 5 becomes 1 and -1 becomes 3.
		return Mathf.Repeat(index, GetShapeEdgesAtDist(dist));
	}
	
	public float GetShapeAngleAtDist(float dist, bool requestChangingShape = false){
		// With the flag set, a fractional count such as 3.5 gives about 102.86 degrees per
		// segment.
		return 360f / GetShapeEdgesAtDist(dist, requestChangingShape);
	}
	
	public float GetShapeEdgeAngleAtDist(float dist, float edge, bool requestChangingShape = false){
		
		if(IsChangingShapeAtDist(dist)){
			return (edge * GetShapeAngleAtDist(dist, requestChangingShape));
		}
		else{
			return (edge * GetShapeAngleAtDist(dist, requestChangingShape));
		}
		
	}
	
	public float GetEdgeLengthAtDist(float dist, int i = 0, int j = 1){
		// Places corners i and j on a circle of the pipe radius, using fractional tween angles,
		// and returns the chord between them. Example: radius 10 with 4 edges puts corners at
		// (0,10) and (10,0), giving about 14.14.
		Vector2 A = new Vector2(GetPipeRadiusAtDist(dist) * Mathf.Sin(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, i, true)), GetPipeRadiusAtDist(dist) * Mathf.Cos(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, i, true)));
		Vector2 B = new Vector2(GetPipeRadiusAtDist(dist) * Mathf.Sin(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, j, true)), GetPipeRadiusAtDist(dist) * Mathf.Cos(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, j, true)));
		return Vector2.Distance(A, B);
	}
	
	public float GetClosestRepeatingSide(float distance, float from, float to){
		
		// Example with 6 edges, from 1 to 5: the straight distance is 4 and the wraparound
		// distance is 6 + 1 - 5 = 2, so 2 is returned.
		float straightDist = Mathf.Abs(from - to);
		float wraparoundDistance = Mathf.Abs((int)GetShapeEdgesAtDist(distance) + Mathf.Min(from, to) - Mathf.Max(from, to));
		
		return Mathf.Min(straightDist, wraparoundDistance);
	}

	public float GetMinPipeRadius(){
		return minRadius.min;
	}

	public float GetMinPipeDiameter(){
		return minRadius.min *2f;
	}
	
	public float GetClosestMinRadius(float dist){
		Vector2 A = new Vector2(GetMinPipeRadius() * Mathf.Sin(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, 0, true)), GetMinPipeRadius() * Mathf.Cos(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, 0, true)));
		Vector2 B = new Vector2(GetMinPipeRadius() * Mathf.Sin(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, 1, true)), GetMinPipeRadius() * Mathf.Cos(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, 1, true)));
		// The midpoint of the chord between corners 0 and 1 lies at the polygon's inner edge; with
		// radius 10 and 4 edges this is (5,5), which has length about 7.07.
		return Vector2.Lerp(A, B, 0.5f).magnitude;
	}
	
	public float GetClosestRadiusAtDist(float dist){
		Vector2 A = new Vector2(GetPipeRadiusAtDist(dist) * Mathf.Sin(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, 0, true)), GetPipeRadiusAtDist(dist) * Mathf.Cos(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, 0, true)));
		Vector2 B = new Vector2(GetPipeRadiusAtDist(dist) * Mathf.Sin(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, 1, true)), GetPipeRadiusAtDist(dist) * Mathf.Cos(Mathf.Deg2Rad * GetShapeEdgeAngleAtDist(dist, 1, true)));
		return Vector2.Lerp(A, B, 0.5f).magnitude;
	}
	
	public float GetPipeRadiusAtDist(float dist){
		return radiusCurve.Evaluate(dist);
	}
	
	public float GetPipeDiameterAtDist(float dist){
		return GetPipeRadiusAtDist(dist) * 2;
	}

}
