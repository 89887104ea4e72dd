// Stand-in of the Unity 4 engine's built-in components and attributes (no engine here): no rendering, no
// audio output; each keeps what it was given. Only what the scripts call.
using System;

namespace UnityEngine
{
	/// <summary>Orthographic: the screen maps to orthographicSize * 2 world units of height around the camera.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object c in FindObjectsOfType(typeof(Camera)))
					if (((Camera)c).tag == "MainCamera")
						return (Camera)c;
				return null;
			}
		}

		Vector3 WorldSize { get { return new Vector3(orthographicSize * 2f * Screen.width / Screen.height, orthographicSize * 2f, 1f); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position, s = WorldSize;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * s.x, c.y + (p.y / Screen.height - 0.5f) * s.y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position, s = WorldSize;
			return new Vector3(((p.x - c.x) / s.x + 0.5f) * Screen.width, ((p.y - c.y) / s.y + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	/// <summary>A circle of the given radius around its transform, for triggers and raycasts.</summary>
	public class Collider2D : Behaviour
	{
		public float radius = 0.5f;
	}

	public class LineRenderer : Behaviour
	{
		public Vector3[] positions { get; } = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object
	{
	}

	public class Animator : Behaviour
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
