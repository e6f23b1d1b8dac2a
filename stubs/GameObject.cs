// Stand-in for Unity's GameObject, Component, Transform and MonoBehaviour: objects live in
// Engine.objects, and an object is live only when it and all its parents are active.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public int layer;
		bool active = true;
		internal bool initialized;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was || !activeInHierarchy)
				return;
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy && go.transform.IsChildOf(transform))
					Engine.Enable(go);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal T Need<T>() where T : Component, new()
		{
			return GetComponent<T>() ?? AddComponent<T>();
		}

		/// <summary>
		/// Unlike Unity, where these give null when the object has no such component, this stub
		/// adds one on first use.
		/// </summary>
		public Renderer renderer { get { return Need<Renderer>(); } }
		public Animation animation { get { return Need<Animation>(); } }
		public AudioSource audio { get { return Need<AudioSource>(); } }

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, null, true);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value, true);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	/// <summary>Position is in the world; a child keeps its offset from its parent's position.</summary>
	public class Transform : Component
	{
		Vector3 local;
		Transform above;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			// A child's position here ignores its parent's rotation and scale, which Unity's
			// position applies.
			get { return above == null ? local : above.position + local; }
			set { local = above == null ? value : value - above.position; }
		}

		public Transform parent
		{
			get { return above; }
			set
			{
				Vector3 p = position;
				above = value;
				position = p;
			}
		}

		public bool IsChildOf(Transform other)
		{
			return this == other || (above != null && above.IsChildOf(other));
		}

		public void Translate(float x, float y, float z)
		{
			// Moves along the world axes whatever the rotation, whereas Unity's Translate moves
			// along the object's own axes by default.
			position += new Vector3(x, y, z);
		}

		public void Rotate(Vector3 eulers)
		{
			// Angles are added with no wrap into 0 to 360 as Unity gives them, so they can go
			// negative.
			eulerAngles += eulers;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine at once up to its first yield; the frames resume it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine r = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(r);
			r.Step();
			return r;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine r in Engine.routines)
				if (r.owner == this)
					r.done = true;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.repeats.Add(new Coroutine { owner = this, method = methodName, time = Time.time + time, rate = repeatRate });
		}

		public static void print(object message)
		{
			Engine.Log(message);
		}
	}
}
