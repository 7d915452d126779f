// Stand-in for the Unity engine's player loop (scene loading, messages, frames, coroutines,
// triggers, time, input and the console), not Unity itself. Engine is the host's side of it: the
// host builds a scene, plays it and advances it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		#region Fields
		public const float FrameTime = 1f / 30;

		internal static List<GameObject> _objects = new List<GameObject>();
		internal static bool _loading;
		private static List<GameObject> _dying = new List<GameObject>();
		private static List<Coroutine> _coroutines = new List<Coroutine>();
		private static HashSet<Tuple<Collider, Collider>> _touching = new HashSet<Tuple<Collider, Collider>>();
		private static Dictionary<Tuple<Type, string>, MethodInfo> _messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
		private static GameObject _over;
		private static GameObject _lastOver;
		private static int _frame;
		#endregion

		/// <summary>
		/// Starts a new play session with an empty scene that loads until Play. As the engine's domain
		/// reload does, the scripts' static references and event subscribers are dropped.
		/// </summary>
		public static void Reset()
		{
			_objects.Clear();
			_dying.Clear();
			_coroutines.Clear();
			_touching.Clear();
			_over = _lastOver = null;
			_frame = 0;
			_loading = true;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Random.seed = Environment.TickCount;
			foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")))
			{
				foreach(FieldInfo f in a.GetTypes().Where(t => !t.ContainsGenericParameters).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
				{
					if(!f.IsLiteral && !f.IsInitOnly && (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Object).IsAssignableFrom(f.FieldType)))
					{
						f.SetValue(null, null);
					}
				}
			}
		}

		/// <summary>
		/// Takes the object and its children out of the scene: a template gets no messages and is not
		/// found, only copied by Instantiate.
		/// </summary>
		public static void Template(GameObject go)
		{
			foreach(GameObject part in go.Hierarchy())
			{
				_objects.Remove(part);
			}
		}

		/// <summary>
		/// Ends loading: every component in the scene gets Awake, in order.
		/// </summary>
		public static void Play()
		{
			_loading = false;
			foreach(Component c in Components())
			{
				Send(c, "Awake");
			}
		}

		/// <summary>
		/// Moves the pointer over an object (or none) to a pixel position, presses a mouse button
		/// (-1 for none) and runs one frame.
		/// </summary>
		public static void Pointer(GameObject over, Vector3 position, int button)
		{
			_over = over;
			Input.mousePosition = position;
			Input._button = button;
			Step();
			Input._button = -1;
		}

		public static void Step()
		{
			++_frame;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach(Component c in Components().Where(c => !c._started))
			{
				c._started = true;
				Send(c, "Start");
			}

			if(!ReferenceEquals(_over, _lastOver) && _lastOver != null)
			{
				_lastOver.SendMessage("OnMouseExit", null);
			}
			_lastOver = _over;
			if(_over != null)
			{
				if(Input.GetMouseButtonDown(0))
				{
					_over.SendMessage("OnMouseDown", null);
				}
				_over.SendMessage("OnMouseOver", null);
			}

			foreach(Component c in Components())
			{
				Behaviour b = c as Behaviour;
				if(c._started && (b == null || b.enabled))
				{
					Send(c, "Update");
				}
			}

			foreach(Coroutine co in _coroutines.ToArray())
			{
				if(co._frame < _frame && Time.time >= co._resumeAt)
				{
					Resume(co);
				}
			}

			Collider[] colliders = Components().OfType<Collider>().ToArray();
			foreach(Collider trigger in colliders.Where(c => c.isTrigger))
			{
				foreach(Collider other in colliders.Where(c => c.gameObject != trigger.gameObject && c.GetComponent<NavMeshAgent>() != null))
				{
					Tuple<Collider, Collider> pair = Tuple.Create(trigger, other);
					if(!trigger.bounds.Intersects(other.bounds))
					{
						_touching.Remove(pair);
					}
					else if(_touching.Add(pair))
					{
						trigger.gameObject.SendMessage("OnTriggerEnter", other);
					}
				}
			}

			while(_dying.Count > 0)
			{
				GameObject go = _dying[0];
				_dying.RemoveAt(0);
				foreach(GameObject part in go.Hierarchy().ToArray().Where(p => !p._destroyed))
				{
					part.SendMessage("OnDestroy", null);
					part._destroyed = true;
					part._components.ForEach(c => c._destroyed = true);
					_objects.Remove(part);
				}
				go.transform.parent = null;
			}
		}

		internal static Component[] Components()
		{
			return _objects.SelectMany(go => go._components).ToArray();
		}

		internal static void Destroy(GameObject go)
		{
			_dying.Add(go);
		}

		/// <summary>
		/// Copies the object with its children and components into the scene. Serialized fields are
		/// copied; references into the copied hierarchy point at the copy. Then every copied component
		/// gets Awake.
		/// </summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component))
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			foreach(Component c in copy.GetComponentsInChildren<Component>())
			{
				Send(c, "Awake");
			}
			return copy;
		}

		private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach(Component c in original._components.Where(c => !(c is Transform)))
			{
				map[c] = copy.Add(c.GetType());
			}
			for(int i = 0; i < original.transform.childCount; ++i)
			{
				Copy(original.transform.GetChild(i).gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}

		/// <summary>
		/// Serialized fields are the public ones and those marked SerializeField.
		/// </summary>
		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for(Type t = from.GetType(); t != null; t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
					{
						f.SetValue(to, CopyValue(f.GetValue(from), map));
					}
				}
			}
		}

		/// <summary>
		/// Arrays and serializable classes are copied deep, as the engine's serializer does.
		/// </summary>
		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			Array array = value as Array;
			if(!ReferenceEquals(obj, null))
			{
				Object copy;
				return map.TryGetValue(obj, out copy) ? copy : obj;
			}
			if(array != null)
			{
				Array copy = (Array)array.Clone();
				for(int i = 0; i < copy.Length; ++i)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if(value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		/// <summary>
		/// Calls the message method of that name on the component's type or its base types, private
		/// ones too. An exception it throws is printed and the frame goes on.
		/// </summary>
		internal static void Send(Component c, string message, object value = null)
		{
			Tuple<Type, string> key = Tuple.Create(c.GetType(), message);
			MethodInfo m;
			if(!_messages.TryGetValue(key, out m))
			{
				for(Type t = c.GetType(); m == null && t != null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				}
				_messages[key] = m;
			}
			if(m != null)
			{
				try
				{
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
				catch(TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
			}
		}

		internal static void Resume(Coroutine co)
		{
			_coroutines.Remove(co);
			if(co._owner == null)
			{
				return;
			}
			try
			{
				if(co._routine.MoveNext())
				{
					WaitForSeconds wait = co._routine.Current as WaitForSeconds;
					co._resumeAt = Time.time + (wait == null ? 0 : wait._seconds);
					co._frame = _frame;
					_coroutines.Add(co);
				}
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		internal float _resumeAt;
		internal int _frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			_routine = routine;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	/// <summary>
	/// time and deltaTime are scaled by timeScale; at 0 the game's clock stands still.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static int _button = -1;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// True in the frame the button is pressed.
		/// </summary>
		public static bool GetMouseButtonDown(int button)
		{
			return _button == button;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine("{0}: {1}{2}{3}", e.GetType().Name, e.Message, Environment.NewLine, e.StackTrace);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public enum KeyCode
	{
		None = 0
	}
}
