// Stand-in for the Unity engine (not Unity's code): objects, components and the messages that drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		// 初めて有効になった時に Awake
		public void SetActive(bool value)
		{
			// Deactivating sends no OnDisable and activating sends no OnEnable in this stub,
			// unlike Unity; the code here only sends a first Awake.
			active = value;
			if (value)
				foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) mb.Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			c.name = name;
			if (c is Transform t)
			{
				if (transform != null) components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			if (c is MonoBehaviour mb && active) mb.Wake();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.active && go.name == name) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class Transform : Component
	{
		public Vector3 localPosition { get; set; }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.activeSelf && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public class AsyncOperation : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool started, awoken;
		internal readonly List<IEnumerator> routines = new List<IEnumerator>();
		internal readonly Dictionary<IEnumerator, float> waits = new Dictionary<IEnumerator, float>();
		internal int depth;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (Step(routine)) routines.Add(routine);
			return new Coroutine();
		}

		// 一歩進める: false = 終わり
		internal bool Step(IEnumerator routine)
		{
			if (waits.TryGetValue(routine, out float left))
			{
				left -= Time.deltaTime;
				if (left > 0) { waits[routine] = left; return true; }
				waits.Remove(routine);
			}
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.Report(e); return false; }
			// Any yielded value other than WaitForSeconds, including a Coroutine, just resumes at
			// the next Step in this stub, while Unity waits for a yielded Coroutine to finish.
			if (more && routine.Current is WaitForSeconds w) waits[routine] = w.seconds;
			return more;
		}

		internal void Wake()
		{
			if (awoken) return;
			awoken = true;
			Send("Awake");
		}

		internal bool Has(string message) { return Find(GetType(), message) != null; }

		internal void Send(string message)
		{
			MethodInfo m = Find(GetType(), message);
			if (m == null) return;
			try { m.Invoke(this, null); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
		}

		static MethodInfo Find(Type type, string message)
		{
			if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			messages[(type, message)] = found;
			return found;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
	}
}
