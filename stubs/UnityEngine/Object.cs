// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), not Unity itself. Written from the calls this repository makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Object model for scene objects: each GameObject owns a component list headed by its
	/// Transform and adds itself to the engine's scene when constructed, and equality treats
	/// destroyed objects as null.
	/// </summary>
	public class Object
	{
		#region Fields
		private string _name = string.Empty;
		internal bool _destroyed;
		#endregion

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// The object leaves the scene at the end of the frame; from then on it compares equal to null.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Only a GameObject is queued; passing a component does nothing here, whereas Unity
			// removes that component.
			GameObject go = obj as GameObject;
			if(go != null)
			{
				Engine.Destroy(go);
			}
		}

		public static Object Instantiate(Object original)
		{
			Transform t = ((GameObject)original).transform;
			return Engine.Instantiate((GameObject)original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate((GameObject)original, position, rotation);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Components().OfType<T>().ToArray();
		}

		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		private static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj._destroyed;
		}
	}

	public sealed class GameObject : Object
	{
		#region Fields
		internal readonly List<Component> _components = new List<Component>();
		private readonly Transform _transform;
		public string tag = "Untagged";
		#endregion

		public GameObject(string name)
		{
			this.name = name;
			_transform = (Transform)Add(typeof(Transform));
			Engine._objects.Add(this);
		}

		public Transform transform { get { return _transform; } }

		internal Component Add(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			return c;
		}

		/// <summary>
		/// Outside scene loading the new component gets Awake at once, as in the engine.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			T c = (T)Add(typeof(T));
			if(!Engine._loading)
			{
				Engine.Send(c, "Awake");
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return _components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return _components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Looks at this object first, then its children depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Hierarchy().SelectMany(go => go._components.OfType<T>()).ToArray();
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			for(int i = 0; i < _transform.childCount; ++i)
			{
				foreach(GameObject go in _transform.GetChild(i).gameObject.Hierarchy())
				{
					yield return go;
				}
			}
		}

		public void SendMessage(string methodName, object value)
		{
			// A message that no component handles is ignored silently, whereas Unity's default
			// SendMessage logs an error when there is no receiver.
			foreach(Component c in _components.ToArray())
			{
				Engine.Send(c, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			// Unity's Find skips inactive objects and accepts paths with slashes; this stub
			// compares the whole name only.
			return Engine._objects.FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine._objects.FirstOrDefault(go => go.tag == tag);
		}
	}

	public class Component : Object
	{
		#region Fields
		internal GameObject _gameObject;
		internal bool _started;
		#endregion

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine up to its first yield now; the engine resumes it after each wait.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			Engine.Resume(co);
			return co;
		}
	}

	/// <summary>
	/// Positions and rotations are world values; a parent only groups its children.
	/// </summary>
	public class Transform : Component
	{
		#region Fields
		private Vector3 _position;
		private Quaternion _rotation = Quaternion.identity;
		private Transform _parent;
		private readonly List<Transform> _children = new List<Transform>();
		#endregion

		public Vector3 position { get { return _position; } set { _position = value; } }
		public Quaternion rotation { get { return _rotation; } set { _rotation = value; } }
		public Vector3 eulerAngles { get { return _rotation.eulerAngles; } set { _rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return _rotation * new Vector3(0, 0, 1); } }
		public int childCount { get { return _children.Count; } }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if(!ReferenceEquals(_parent, null))
				{
					_parent._children.Remove(this);
				}
				_parent = value;
				if(!ReferenceEquals(value, null))
				{
					value._children.Add(this);
				}
			}
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - _position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(Math.Atan2(-d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}
}
