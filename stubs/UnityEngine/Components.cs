// Stand-in for Unity's built-in components (the engine is not rebuilt): plain state, no rendering, physics or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] bool instanced;
		Material shared = new Material("Default-Material");
		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		// like Unity: the first access copies the shared material for this renderer
		public Material material
		{
			get
			{
				if (!instanced && shared != null) { shared = new Material(shared) { name = shared.name + " (Instance)" }; instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class Material : Object
	{
		[NonSerialized] Dictionary<string, Color> colors = new Dictionary<string, Color>();
		[NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture;
		public Material(string name) { this.name = name; colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name; mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors); floats = new Dictionary<string, float>(source.floats);
		}
		internal override Object CopyAsset() { return new Material(this); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string n) { Color c; return colors.TryGetValue(n, out c) ? c : Color.clear; }
		public void SetColor(string n, Color c) { colors[n] = c; }
		public float GetFloat(string n) { float f; return floats.TryGetValue(n, out f) ? f : 0; }
		public void SetFloat(string n, float f) { floats[n] = f; }
		public void SetTextureOffset(string n, Vector2 v) { } // nothing is drawn
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
		}
		internal override Object CopyAsset() { var t = (Texture2D)base.CopyAsset(); t.pixels = (Color[])pixels.Clone(); return t; }
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void Apply() { }
		// copies from the stand-in screen (EngineHost.ScreenColor)
		public void ReadPixels(Rect source, int destX, int destY)
		{
			if (!EngineHost.drawn) { Debug.LogError("ReadPixels: the frame is not drawn yet (read at WaitForEndOfFrame); nothing read"); return; }
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++)
					SetPixel(destX + i, destY + j, EngineHost.ScreenPixel((int)source.x + i, (int)source.y + j));
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		/// <summary>
		/// Only the texture and its name are kept; rect, pivot and pixelsPerUnit are ignored, while
		/// Unity stores them in the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, name = texture != null ? texture.name : "" };
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Halo : Behaviour { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	// Raycasts and bounds use the collider's axis-aligned box (default 1x1x1, scaled by the transform)
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 BoxSize { get { return Vector3.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(BoxSize, transform.lossyScale);
				return new Bounds(transform.TransformPoint(BoxCenter), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 BoxCenter { get { return center; } }
		internal override Vector3 BoxSize { get { return size; } }
	}
	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 BoxSize { get { return Vector3.one * radius * 2; } }
		/// <summary>
		/// This gives the collider's own transform pose, while Unity's pose also includes
		/// suspension travel and wheel spin.
		/// </summary>
		public void GetWorldPose(out Vector3 pos, out Quaternion quat) { pos = transform.position; quat = transform.rotation; }
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, connectedAnchor;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> points = new List<Vector3>();
		public void SetPosition(int index, Vector3 p) { while (points.Count <= index) points.Add(Vector3.zero); points[index] = p; }
		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// This always returns true and isPlaying never turns off, while Unity returns false when
		/// there is no default clip to play.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		// the active enabled camera tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.objects)
					if (!g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
						foreach (Component c in g.components) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}
		// a plain pinhole camera
		public Ray ScreenPointToRay(Vector3 p)
		{
			float th = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			var d = new Vector3((p.x / Screen.width * 2 - 1) * th * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * th, 1);
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * (d * nearClipPlane), r * d);
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		// against each active collider's axis-aligned box
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				float d;
				// A ray that starts inside a box hits it at distance 0, while Unity's
				// Physics.Raycast does not detect colliders that contain the ray's origin.
				if (!c.enabled || !c.bounds.IntersectRay(ray, out d) || d > best) continue;
				best = d; found = true;
				hit = new RaycastHit { collider = c, distance = d };
			}
			return found;
		}
	}
}
