// Stand-in for the Unity engine: camera, sprites, textures, sound, particles and the immediate
// mode GUI. Nothing is drawn or played: the GUI keeps what its last pass drew, and a sound that
// plays prints its clip's name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Orthographic, over the whole screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { return Engine.Running<Camera>().FirstOrDefault(); } }
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector3(p.x + (v.x * 2 - 1) * w, p.y + (v.y * 2 - 1) * h, p.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 v)
		{
			return ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z));
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object
	{
		/// <summary>Its extent around its pivot, in world units.</summary>
		public Bounds bounds;
	}

	public class Renderer : Behaviour { }

	public class LineRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public int sortingOrder;
		public Bounds bounds
		{
			get
			{
				Bounds b = sprite.bounds;
				Vector3 s = transform.localScale;
				return new Bounds(transform.position + Vector3.Scale(s, b.center), Vector3.Scale(s, b.size));
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool mute;
		public void Play() { if (clip != null) Debug.Log("Sound " + clip.name); }
	}

	/// <summary>State only.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying, enableEmission = true;
		public int iEmitted;
		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { iEmitted += count; }
	}

	public enum TextAnchor { UpperLeft, MiddleCenter, LowerLeft }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
	}

	/// <summary>Rects have a top-left origin. A button returns true in the frame in which a click
	/// ends inside it.</summary>
	public static class GUI
	{
		public static Color color = Color.white, contentColor = Color.white;
		/// <summary>Stand-in only: what the last OnGUI pass drew.</summary>
		public static List<string> screen = new List<string>();
		internal static readonly List<string> drawing = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style) { drawing.Add("label \"" + text + "\" " + position); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Texture2D art = style.normal.background;
			drawing.Add("button \"" + text + "\"" + (art != null ? " [" + art.name + "]" : "") + " " + position);
			return Input.WasClickEndedIn(position);
		}
		public static void DrawTexture(Rect position, Texture image)
		{
			drawing.Add("texture " + image.name + (color.a < 1 ? " alpha " + color.a.ToString("0.00") : "") + " " + position);
		}
	}
}
