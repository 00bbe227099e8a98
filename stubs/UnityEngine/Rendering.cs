// Stand-in for the Unity engine: meshes, materials, textures, text and the other renderers. They hold
// their data; nothing is drawn. The screen is blank, and EncodeToPNG writes a real PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	/// <summary>
	/// Keeps mesh, material, texture and renderer state as plain data that game code and tests can
	/// set and read back. Calls whose only effect in Unity is on the GPU or the screen keep their
	/// signatures but do nothing, or only record what they were given.
	/// </summary>
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;

		public Color32[] colors32 {
			get { return Array.ConvertAll(colors, c => (Color32)c); }
			set { colors = Array.ConvertAll(value, c => (Color)c); }
		}
		int[] indices = new int[0];

		public int[] triangles {
			get { return indices; }
			set { SetTriangles(value, 0); }
		}

		/// <summary>
		/// The submesh argument is ignored in this stub, unlike Unity, which sets that submesh's
		/// triangles; here every call replaces the one index list.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh) {
			foreach (int i in triangles) if (i < 0 || i >= vertices.Length) throw new ArgumentException("Mesh.triangles is out of bounds of the vertices");
			indices = (int[])triangles.Clone();
		}

		public void Clear() {
			vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			indices = new int[0];
		}

		public void RecalculateNormals() {
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < indices.Length; i += 3) {
				Vector3 n = Vector3.Cross(vertices[indices[i + 1]] - vertices[indices[i]], vertices[indices[i + 2]] - vertices[indices[i]]);
				for (int k = 0; k < 3; k++) normals[indices[i + k]] += n;
			}
			for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
		}

		public void RecalculateBounds() {
			bounds = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero);
			foreach (Vector3 v in vertices) bounds.Encapsulate(v);
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, which reorders the mesh data for faster rendering.
		/// </summary>
		public void Optimize() {
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;

		public Mesh mesh {
			get {
				if (sharedMesh == null) sharedMesh = new Mesh();
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new Shader in this stub, unlike Unity, which returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) {
			return new Shader { name = name };
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public Shader shader;

		public Material(Shader shader) {
			this.shader = shader;
			name = shader == null ? "Material" : shader.name;
			colors["_Color"] = Color.white;
		}

		public Material(Material source) {
			shader = source.shader;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : new Color(0f, 0f, 0f, 0f); }
		public void SetTexture(string property, Texture value) { textures[property] = value; }
		public Texture GetTexture(string property) { return textures.TryGetValue(property, out Texture t) ? t : null; }
		public void SetTextureOffset(string property, Vector2 value) { offsets[property] = value; }
		public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureScale(string property, Vector2 value) { scales[property] = value; }
		public Vector2 GetTextureScale(string property) { return scales.TryGetValue(property, out Vector2 v) ? v : Vector2.one; }
	}

	public class Renderer : Component {
		Material[] shared = new Material[0];
		[NonSerialized] bool instanced;

		public Material sharedMaterial {
			get { return shared.Length > 0 ? shared[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}

		public Material[] sharedMaterials {
			get { return (Material[])shared.Clone(); }
			set {
				shared = (Material[])value.Clone();
				instanced = false;
			}
		}

		/// <summary>Reading the materials makes this renderer's own copies of them, as Unity does.</summary>
		public Material[] materials {
			get {
				if (!instanced) {
					for (int i = 0; i < shared.Length; i++) if (shared[i] != null) shared[i] = new Material(shared[i]);
					instanced = true;
				}
				return shared;
			}
			set { sharedMaterials = value; }
		}

		public Material material {
			get { return materials.Length > 0 ? materials[0] : null; }
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) {
			Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object {
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture {
		Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
		}

		/// <summary>
		/// Format and mipmap are ignored in this stub, unlike Unity, which keeps them; pixels are
		/// always stored as Color32.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}

		public Color GetPixel(int x, int y) {
			return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, which uploads the pixels to the GPU.
		/// </summary>
		public void Apply() {
		}

		/// <summary>Copies from the screen, which is blank (black): there is no renderer.</summary>
		public void ReadPixels(Rect source, int destX, int destY) {
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
			}
		}

		public byte[] EncodeToPNG() {
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true)) {
				for (int y = height - 1; y >= 0; y--) {
					z.WriteByte(0);
					for (int x = 0; x < width; x++) {
						Color32 c = pixels[y * width + x];
						z.Write(new byte[] { c.r, c.g, c.b, c.a }, 0, 4);
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] buffer, int at, uint value) {
			buffer[at] = (byte)(value >> 24);
			buffer[at + 1] = (byte)(value >> 16);
			buffer[at + 2] = (byte)(value >> 8);
			buffer[at + 3] = (byte)value;
		}

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			png.Write(head, 0, 8);
			png.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, ~crc);
			png.Write(tail, 0, 4);
		}
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class GUISkin : Object {
	}

	public static class GUI {
		internal static readonly List<string> labels = new List<string>();

		internal static void BeginFrame() {
			labels.Clear();
		}

		/// <summary>
		/// Only records the text in labels, which BeginFrame clears; position is ignored, unlike
		/// Unity, which draws the label there.
		/// </summary>
		public static void Label(Rect position, string text) {
			labels.Add(text);
		}
	}
}
