// Stand-in for the Unity engine (not Unity's code): the built-in components the scripts use. Nothing is
// drawn or heard, and no collision is detected: the host sends OnTrigger*/OnCollision* messages itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
		public Texture mainTexture;
		public Vector2 mainTextureOffset = Vector2.zero, mainTextureScale = Vector2.one;
		public Material() { }
		public Material(Material source)
		{
			name = source.name; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.clear; }
		public void SetColor(string property, Color c) { colors[property] = c; }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		/// <summary>This renderer's own material.</summary>
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// Bounds here are the transform's position and lossyScale, not the mesh's world bounds as
		/// in Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override void Cloned() { if (mat != null) mat = new Material(mat); }
	}
	public class MeshRenderer : Renderer { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool isKinematic;
		Vector3 force;
		/// <summary>A force on a body of mass 1, applied in the frame's physics step.</summary>
		public void AddForce(Vector3 f) { force += f; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// <summary>One physics step: forces, drag, then the move. There is no gravity here: nothing stops a fall.</summary>
		internal void Simulate(float dt)
		{
			if (isKinematic) { force = Vector3.zero; return; }
			velocity += force * dt;
			force = Vector3.zero;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		/// <summary>
		/// Rotation is left out of the size: the box's bounds stay its scaled size, while Unity's
		/// grow to hold a rotated box.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class MeshCollider : Collider { public bool convex; }

	/// <summary>What OnCollision* receives: the other object.</summary>
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}

	/// <summary>An orthographic camera looking along its forward axis.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, nearClipPlane = 0.3f;
		public bool orthographic = true;
		public static Camera main
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		/// <summary>
		/// Both conversions are orthographic whatever orthographic says, and nearClipPlane is
		/// unused; Unity projects in perspective when orthographic is false.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (pixelHeight / 2f);
			return transform.position + transform.right * ((p.x - pixelWidth / 2f) * unit) + transform.up * ((p.y - pixelHeight / 2f) * unit) + transform.forward * p.z;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			float unit = orthographicSize / (pixelHeight / 2f);
			return new Vector3(Vector3.Dot(d, transform.right) / unit + pixelWidth / 2f, Vector3.Dot(d, transform.up) / unit + pixelHeight / 2f, Vector3.Dot(d, transform.forward));
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		/// <summary>Every clip played, in order: what a listener would have heard.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void Play() { played.Add(clip); }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
		/// <summary>
		/// volumeScale is ignored; the clip is only recorded in played, as in Play.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
	}

	public class ParticleSystem : Component { }

	public class GUIElement : Behaviour { }
	/// <summary>A screen-space picture: its rect is its transform's viewport position, localScale and pixelInset.</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y, s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
		public bool HitTest(Vector3 screenPoint) { return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPoint); }
	}
	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public Material material = new Material();
	}
	public class GUILayer : Behaviour
	{
		/// <summary>The enabled GUITexture nearest the camera whose rect holds the point.</summary>
		public GUIElement HitTest(Vector3 screenPoint)
		{
			return Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Where(g => g.HitTest(screenPoint))
				.OrderByDescending(g => g.transform.position.z).FirstOrDefault();
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}
	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public Vector2 CalcSize(GUIContent c)
		{
			if (c.image != null) return new Vector2(c.image.width, c.image.height);
			int size = fontSize == 0 ? 12 : fontSize;
			// A guessed size from the character count, not Unity's font measurement: 10 characters
			// at size 12 give 72 by 14.4.
			return new Vector2(c.text.Length * size * 0.6f, size * 1.2f);
		}
	}
	public class GUISkin
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle();
		public GUIStyle GetStyle(string name) { return name.ToLowerInvariant() == "button" ? button : name.ToLowerInvariant() == "box" ? box : label; }
	}

	/// <summary>Immediate-mode GUI: draws are recorded in EngineHost.Drawn; a button is pressed by EngineHost.Click.</summary>
	public static class GUI
	{
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static void Reset() { groups.Clear(); color = Color.white; matrix = Matrix4x4.identity; }
		static Rect Screen(Rect r)
		{
			Vector2 o = groups.Count > 0 ? groups.Peek() : Vector2.zero;
			// Only the matrix's scale, m00 and m11, is applied; Unity's GUI.matrix also moves and
			// rotates.
			return new Rect((r.x + o.x) * matrix.m00, (r.y + o.y) * matrix.m11, r.width * matrix.m00, r.height * matrix.m11);
		}
		static void Record(string what, Rect r) { EngineHost.Drawn.Add(what + " " + Screen(r)); }
		public static void BeginGroup(Rect r) { Rect s = Screen(r); groups.Push(new Vector2(s.x / matrix.m00, s.y / matrix.m11)); }
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }
		public static void Label(Rect r, string text) { Record("Label " + text, r); }
		public static void Label(Rect r, Texture image) { Record("Label texture " + (image == null ? "" : image.name), r); }
		public static void DrawTexture(Rect r, Texture image) { Record("Texture " + (image == null ? "" : image.name), r); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
		static bool Pressed(Rect r) { return EngineHost.click.HasValue && Screen(r).Contains(EngineHost.click.Value); }
		/// <summary>
		/// True on the frame the host's click falls in the rect, with no separate press and release
		/// as in Unity; nothing is drawn, only recorded.
		/// </summary>
		public static bool Button(Rect r, string text) { Record("Button " + text, r); return Pressed(r); }
		public static bool Button(Rect r, Texture image, string style) { Record("Button texture " + (image == null ? "" : image.name), r); return Pressed(r); }
	}

	public enum EventType { Layout, Repaint }

	/// <summary>The GUI event OnGUI handles: the stand-in calls OnGUI once a frame, as the repaint.</summary>
	public class Event { public static Event current = new Event(); public EventType type = EventType.Repaint; }

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 a, Vector3 b) { EngineHost.Drawn.Add("Gizmo line " + a + " " + b); }
		public static void DrawCube(Vector3 center, Vector3 size) { EngineHost.Drawn.Add("Gizmo cube " + center + " " + size); }
	}
}
