// Stand-in for the Unity engine: objects, components and scripts, run by Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// The object leaves the scene after the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Only GameObjects can be destroyed here: a component throws InvalidCastException,
			// unlike Unity, which removes the component.
			Engine.destroying.Add((GameObject)obj);
		}

		/// <summary>
		/// Copies the object and its components with their field values, named as "Name(Clone)".
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components.Skip(1))
			{
				copy.Attach(component.Copy());
			}
			Engine.Awaken();
			return (T)(Object)copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.Objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity also calls OnEnable or OnDisable on the scripts.
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.Awaken();
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.waking.Add((MonoBehaviour)component);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			if (copy is MonoBehaviour)
			{
				((MonoBehaviour)copy).started = false;
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// Start, Update, FixedUpdate and the contact messages are called by name, private ones
	/// included.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs to the first yield at once; the rest runs in the frame loop.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(new Engine.Routine { owner = this, body = routine });
		}

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(CallLater(methodName, time, -1));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(CallLater(methodName, time, repeatRate));
		}

		IEnumerator CallLater(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
			while (repeatRate >= 0)
			{
				yield return new WaitForSeconds(repeatRate);
				Engine.Call(this, methodName);
			}
		}
	}
}
