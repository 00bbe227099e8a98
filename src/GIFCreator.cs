/*
 * Captures the whole screen into a new texture every 1/FPS seconds while enabled. On quit, or from
 * the Export Now context menu, it writes every captured frame as a numbered PNG into a timestamped
 * folder under folderRoot. Each capture waits for the end of the frame so that the rendered image
 * is complete before ReadPixels runs.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

public class GIFCreator : MonoBehaviour {

	public System.Collections.Generic.List< Texture2D > textures;
	public int FPS = 14;
	public Rect captureRect;
	
	public string folderRoot = "GIFCreator";
	private string folderName;
	private string imageName;
	private byte[] bytes;
	private Texture2D tex;
	
	void Start () 
	{
	}
	
	void NextUpdate()
	{
		StartCoroutine(CreateSnapshot());
	}
	
	void OnEnable () 
	{
		InvokeRepeating("NextUpdate", 0, 1f/FPS);
	}
	
	void OnDisable () 
	{
		CancelInvoke();
	}
	
	IEnumerator CreateSnapshot() 
	{
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		this.captureRect = new Rect(0, 0, width, height);
		this.tex = new Texture2D((int)this.captureRect.width, (int)this.captureRect.height, TextureFormat.RGB24, false);
		this.tex.ReadPixels(this.captureRect, 0,0);
		this.tex.Apply();
		this.textures.Add(this.tex);
	}
	
	void OnApplicationQuit () {
		this.ExportImages();
	}
	
	[ContextMenu("Export Now")]
	void ExportImages () {
		this.folderName = System.IO.Path.Combine(this.folderRoot, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
		System.IO.Directory.CreateDirectory(this.folderName);
		for (int i = 0; i < this.textures.Count; i++) {
			// Four-digit zero padding keeps the files in capture order when sorted by name, e.g.
			// frame 7 becomes 0007.png.
			this.imageName = System.IO.Path.Combine(this.folderName, i.ToString("0000") + ".png");
			this.bytes = this.textures[i].EncodeToPNG();
			System.IO.File.WriteAllBytes(this.imageName, this.bytes);
		}
	}
	
}
