/*
 * Builds a filled polygon, a triangle fan around the centre, sized to the tunnel's outer radius at
 * a given distance, and uses it as a MeshCollider placed on the path. Every frame it casts a ray
 * from the GUI camera through the pointer. It fires OnHoverIn when the ray hits any collider and
 * OnHoverOut when it hits none, on every frame rather than only when the state changes.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshCollider))]
[RequireComponent(typeof(MeshFilter))]
public class TunnelCapCollider : MonoBehaviour {
	
	Transform myTransform;
	
	MeshFilter meshFilter;
	Mesh mesh;
	MeshCollider meshCollider;
	public float height = 5;
	public float distance;
	public bool hovering;
	
	Ray ray;
	
	float angleA;
	float angleB;
	float radius;
	
	float numFaces;
	
	float segmentArcLength;
	
	public delegate void OnHoverInEvent();
	public event OnHoverInEvent OnHoverIn;
	public delegate void OnHoverOutEvent();
	public event OnHoverOutEvent OnHoverOut;
	
	void Awake(){
		myTransform = transform;
		meshFilter = GetComponent<MeshFilter>();
		meshCollider = GetComponent<MeshCollider>();
		mesh = meshFilter.sharedMesh;
		if(mesh == null){
			meshFilter.mesh = new Mesh();
			mesh = meshFilter.sharedMesh;
		}
	}
	
	void Update(){
		if(MainController.inst.deviceType == DeviceTypes.Mobile){
			if(Input.touches.Length == 0){
				// On mobile with no touches, it returns without changing hovering or firing either
				// event.
				return;
			}
			ray = GUIController.inst.guiCamera.ScreenPointToRay(Input.mousePosition);
			if ( Physics.Raycast ( ray ) ) {
				Debug.DrawRay(ray.origin, ray.direction * 100);
				HoverIn();
			}
			else{
				HoverOut();
			}
		}
		else{
			ray = GUIController.inst.guiCamera.ScreenPointToRay(Input.mousePosition);
			if ( Physics.Raycast ( ray ) ) {
				Debug.DrawRay(ray.origin, ray.direction * 100);
				HoverIn();
			}
			else{
				HoverOut();
			}
		}
	}
	
	public void SetDistance(float _distance){
		// Only stores the value; the mesh is not rebuilt until CreateTunnelCap is called.
		distance = _distance;
	}
	
	void HoverIn(){
		hovering = true;
		if(OnHoverIn != null){
			OnHoverIn();
		}
	}
	
	void HoverOut(){
		hovering = false;
		if(OnHoverOut != null){
			OnHoverOut();
		}
	}
	
	public void CreateTunnelCap(){
		// Builds the polygon at distance 0.
		CreateTunnelCap(0);
	}
	
	public void CreateTunnelCap(float newDistance){
		ClearTunnelCap();
		
		distance = newDistance;
		
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		
		numFaces = (int)ShapeController.inst.GetShapeEdgesAtDist(distance);
		
		segmentArcLength = ShapeController.inst.GetShapeAngleAtDist(distance, true);
		
		Vector3 _A = Vector3.zero;
		Vector3 _B = Vector3.zero;
		Vector3 O = Vector3.zero;
		
		mesh.Clear();
		
		for(int i = 0; i < numFaces; i++){
			angleA = segmentArcLength * i;
			angleB = segmentArcLength * i+segmentArcLength;
			
			angleA += 180f-segmentArcLength*0.5f;
			angleB += 180f-segmentArcLength*0.5f;
			
			// Uses the same outer radius as TunnelCap's outer edge: the pipe radius plus half the
			// height.
			radius = ShapeController.inst.GetPipeRadiusAtDist(distance) + height*0.5f;
			
			_A = new Vector3(radius * Mathf.Sin(Mathf.Deg2Rad * angleA),radius * Mathf.Cos(Mathf.Deg2Rad * angleA), 0);
			
			_B = new Vector3(radius * Mathf.Sin(Mathf.Deg2Rad * angleB),radius * Mathf.Cos(Mathf.Deg2Rad * angleB), 0);
			
			O = new Vector3(0,0,0);
			
			// Each face adds its own three vertices, so the centre vertex is repeated once per
			// face.
			int faceStart = vertices.Count;
			
			vertices.Add(_A);
			vertices.Add(_B);
			vertices.Add(O);
			
			triangles.Add(faceStart);
			triangles.Add(faceStart+1);
			triangles.Add(faceStart+2);
			
		}
		
		mesh.vertices = vertices.ToArray();
		mesh.SetTriangles(triangles.ToArray(), 0);
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
		meshCollider.sharedMesh = mesh;
		myTransform.position = PathController.inst.GetPositionAtDist(distance);
		myTransform.rotation = PathController.inst.GetRotationAtDist(distance);
		
	}
	
	public void ClearTunnelCap(){
		// Reuses the same mesh object and detaches it from the collider until the next build.
		mesh.Clear();
		meshCollider.sharedMesh = null;
		
	}
	
}
