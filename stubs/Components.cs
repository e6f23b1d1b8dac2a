// Stand-in for Unity's components: Renderer, Material, TextMesh, audio, particles, animation,
// the orthographic Camera and BoxCollider. Nothing is drawn or heard: a sound's play is logged,
// and an animation clip only sends its events.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture
	{
		public string name;
	}

	public class Material
	{
		public string name;
		public Color color = Color.white;
		public int renderQueue = 2000;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(string name)
		{
			this.name = name;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			offsets.TryGetValue(propertyName, out offset);
			return offset;
		}

		/// <summary>
		/// Ignores both arguments in this stub, unlike Unity, which sets the material's texture
		/// property.
		/// </summary>
		public void SetTexture(string propertyName, Texture texture)
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;

		public Material material
		{
			get { return own ?? (own = new Material(gameObject.name)); }
			set { own = value; }
		}
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class AudioClip
	{
		public string name;

		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;

		public void Play()
		{
			Engine.Log(gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
		}

		/// <summary>
		/// Does nothing in this stub; in Unity it stops the clip that is playing.
		/// </summary>
		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip shot)
		{
			Engine.Log(gameObject.name + " plays " + shot.name);
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which starts emitting particles.
		/// </summary>
		public void Play()
		{
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip
	{
		public string name;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent e)
		{
			events.Add(e);
			events.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	/// <summary>Playing the clip sends each of its events' messages to the object that long after
	/// the start; playing again starts over.</summary>
	public class Animation : Component
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		Coroutine playing;

		public bool Play()
		{
			return Play(clip);
		}

		/// <summary>False, as in Unity, when no clip has that name.</summary>
		public bool Play(string animation)
		{
			return clip != null && clip.name == animation && Play(clip);
		}

		bool Play(AnimationClip played)
		{
			if (played == null)
				return false;
			if (playing != null)
				playing.done = true;
			playing = new Coroutine { routine = Events(played) };
			Engine.routines.Add(playing);
			playing.Step();
			return true;
		}

		IEnumerator Events(AnimationClip played)
		{
			float start = Time.time;
			foreach (AnimationEvent e in played.events)
			{
				if (Time.time < start + e.time)
					yield return new WaitForSeconds(start + e.time - Time.time);
				gameObject.SendMessage(e.functionName);
			}
		}
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>
		/// In this stub this is the first live object's Camera, with none of Unity's check for an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.activeInHierarchy && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		float unit { get { return 2 * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			Vector3 origin = new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z);
			return new Ray(origin, new Vector3(0, 0, 1));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / unit + Screen.width / 2f, (position.y - c.y) / unit + Screen.height / 2f, position.z - c.z);
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}
}
