/*
 * Base for ring-shaped meshes that ride the path: movement along the path comes from PathSlave,
 * and this class adds radius, width, face count and color, each of which can be tweened. A Tween
 * call stores the current value as the start, the goal and a duration, and zeroes a timer. While
 * update is set, Update advances every active tween by the frame time and then redraws through
 * DrawMesh, which subclasses override to build geometry into verts, tris and uvs.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent ( typeof ( MeshRenderer ))]
[RequireComponent ( typeof ( MeshFilter ))]
public class PathPoly : PathSlave
{
	public float radius = 5;
	public float width = 5;
	public float length = 1;
	public float numFaces = 3;

	public List<Vector3> verts = new List<Vector3> ();
	public List<int>	 tris = new List<int> ();
	public List<Vector2> uvs = new List<Vector2> ();
	
	[HideInInspector] public Renderer myRenderer;
	[HideInInspector] public MeshFilter meshFilter;
	[HideInInspector] public Mesh mesh;
	public bool update = false;
	/// <summary>
	/// Each tween keeps a timer, a duration, a start and a goal; it is active while the timer is
	/// below the duration, so a zero duration means no tween.
	/// </summary>
	private float radiusTweenTimer;
	private float radiusTweenTime;
	private float targetRadius;
	private float lastTargetRadius;
	
	private float widthTweenTimer;
	private float widthTweenTime;
	private float targetWidth;
	private float lastTargetWidth;
	
	public float numFacesChangeRate = 0;
	private AnimationCurve faceTweenCurve;
	private float lastTargetNumFaces;
	private float targetNumFaces;
	private float numFacesTweenTime;
	private float numFacesTweenTimer;
	
	public float u, v;
	
	private float colorTweenTimer;
	private float colorTweenTime;
	public Color currentColor;
	private Color targetColor;
	private Color lastTargetColor;
	
	public override void Awake ()
	{
		myRenderer = renderer;
		meshFilter = GetComponent <MeshFilter>();
		mesh = meshFilter.sharedMesh;

		// Eases face-count tweens in and out; radius, width and color tweens are linear.
		faceTweenCurve = AnimationCurve.EaseInOut ( 0 , 0 , 1 , 1 );

		base.Awake();
	}
	
	public override void Start ()
	{
		base.Start();

		DrawMesh();
	}
	
	public override void Update ()
	{
		base.Update();
		// Tweens and redraws run only when update is set; otherwise the mesh keeps the shape built
		// in Start or by direct SetNumFaces calls.
		if ( update )
		{
			UpdateColor();
			UpdateRadius();
			UpdateWidth();
			UpdateNumFaces();
			DrawMesh();
		}
	}
	
	public virtual void StartNumFacesTween ( float _numFaces , float time )
	{
		lastTargetNumFaces = numFaces;
		targetNumFaces = _numFaces;
		numFacesTweenTime = time;
		numFacesTweenTimer = 0;
	}

	public virtual void UpdateNumFacesTween ()
	{
		if ( numFacesTweenTimer < numFacesTweenTime ) 
		{
			numFacesTweenTimer += Time.deltaTime;
			
			// The timer can pass the duration on the last step, but Lerp clamps its factor to 1,
			// so the tween ends exactly on the goal.
			SetNumFaces ( Mathf.Lerp ( lastTargetNumFaces , targetNumFaces , faceTweenCurve.Evaluate ( numFacesTweenTimer / numFacesTweenTime ) ) );
		}
	}
	
	public virtual void SetNumFaces ( float _numFaces )
	{
		numFaces = _numFaces;
		ClampNumFaces();
		DrawMesh();
	}
	
	public virtual void ChangeNumFaces ( float _numFaces )
	{
		SetNumFaces ( numFaces + _numFaces );
	}
	
	public virtual void UpdateNumFaces ()
	{
		UpdateNumFacesTween();
		ClampNumFaces();
	}
	
	public virtual void ClampNumFaces ()
	{
		// Keeps at least three faces; the count stays a float, so fractional values are allowed.
		if ( numFaces < 3 )
		{
			numFaces = 3;
		}
	}

	public override void UpdateSpeed ()
	{
		base.UpdateSpeed();
	}

	public override void UpdatePosition ()
	{
		base.UpdatePosition();
	}
	
	/// <summary>
	/// Empty here; PathPolyFace and PathPolyLine override it to fill verts, tris and uvs and load
	/// them into mesh.
	/// </summary>
	public virtual void DrawMesh ()
	{

	}

	public virtual void ClearMesh ()
	{
		// Assigns a new Mesh to the filter and reads it back through sharedMesh, so mesh and the
		// filter refer to the same object for the rebuild.
		meshFilter.mesh = new Mesh ();
		mesh = meshFilter.sharedMesh;
		mesh.Clear();
		verts = new List<Vector3>();
		tris = new List<int>();
		uvs = new List<Vector2>();
	}

	#region modifiers
	
	public void UpdateWidth ()
	{
		if ( widthTweenTimer < widthTweenTime ) 
		{
			widthTweenTimer += Time.deltaTime;
			
			// Example: TweenWidth(10, 2) from width 5 gives 7.5 once the timer reaches 1 second
			// and 10 at 2 seconds.
			SetWidth ( Mathf.Lerp ( lastTargetWidth , targetWidth , widthTweenTimer / widthTweenTime ) );
		}
	}

	public void SetWidth ( float _width )
	{
		width = _width;
	}
	
	public void TweenWidth ( float newWidth , float time )
	{
		lastTargetWidth = width;
		targetWidth = newWidth;
		widthTweenTime = time;
		widthTweenTimer = 0;
	}
	
	public void UpdateRadius ()
	{
		if ( radiusTweenTimer < radiusTweenTime ) 
		{
			radiusTweenTimer += Time.deltaTime;
			
			SetRadius ( Mathf.Lerp ( lastTargetRadius , targetRadius , radiusTweenTimer / radiusTweenTime ) );
		}
	}
	
	public void SetRadius ( float _radius )
	{
		radius = _radius;
	}
	
	public void TweenRadius ( float newRadius , float time )
	{
		lastTargetRadius = radius;
		targetRadius = newRadius;
		radiusTweenTime = time;
		radiusTweenTimer = 0;
	}
	
	public void UpdateColor ()
	{
		if ( colorTweenTimer < colorTweenTime ) 
		{
			colorTweenTimer += Time.deltaTime;
			
			SetColor ( Color.Lerp ( lastTargetColor , targetColor , colorTweenTimer / colorTweenTime ) );
		}
	}
	
	public void SetColor ( Color newColor )
	{
		currentColor = newColor;
		
		// Only the first material slot is tinted, through its _Color property.
		myRenderer.materials [ 0 ].SetColor ( "_Color" , currentColor );
	}
	
	public void TweenColor ( Color newColor , float time )
	{
		lastTargetColor = currentColor;
		targetColor = newColor;
		colorTweenTime = time;
		colorTweenTimer = 0;
	}

	#endregion
}
