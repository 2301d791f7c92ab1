// Stand-in for the Unity engine's player loop (UnityEngine: Time, coroutines, script messages, Input, Physics2D), written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// stand-in only: the frame loop the example and tests drive; all game code runs inside Step.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
		internal static double now;

		static int frame;

		// stand-in only: one frame: pending Start calls, Update, coroutines, then due destroys.
		public static void Step(float deltaTime = 1f / 60f)
		{
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour mb in Live())
				if (mb.live && !mb.started)
				{
					mb.started = true;
					Send(mb, "Start", null);
				}
			foreach (MonoBehaviour mb in Live())
				if (mb.live && mb.started) Send(mb, "Update", null);
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.frame != frame && co.Ready()) Advance(co);
			for (int i = 0; i < destroys.Count; i++)
				if (destroys[i].at <= now)
				{
					Object obj = destroys[i].obj;
					destroys.RemoveAt(i--);
					DestroyNow(obj);
				}
		}

		// stand-in only: empties the scene, assets, coroutines, time and input.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			StopCoroutines(co => true);
			destroys.Clear();
			Resources.assets.Clear();
			now = 0;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			frame = 0;
			Input.mousePosition = Vector3.zero;
			Input.touches = new Touch[0];
		}

		static List<MonoBehaviour> Live()
		{
			var live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.live) live.Add(mb);
			return live;
		}

		// Brings every script under go in line with its object's state: Awake the first time it is
		// active, OnEnable/OnDisable as it turns on or off; deactivation ends its coroutines.
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (go.activeInHierarchy)
				{
					if (!mb.awoken)
					{
						mb.awoken = true;
						Send(mb, "Awake", null);
					}
					if (mb.enabled && !mb.live && go.activeInHierarchy && !mb.destroyed)
					{
						mb.live = true;
						Send(mb, "OnEnable", null);
					}
					else if (!mb.enabled && mb.live)
					{
						mb.live = false;
						Send(mb, "OnDisable", null);
					}
				}
				else
				{
					if (mb.live)
					{
						mb.live = false;
						Send(mb, "OnDisable", null);
					}
					StopCoroutines(co => ReferenceEquals(co.owner, mb));
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		// A method of that name (any visibility, base classes too) taking nothing, or value.
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			var key = (type, name, value?.GetType());
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == name && !m.IsGenericMethodDefinition
						&& (ps.Length == 0 || ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)))
					{
						found = m;
						break;
					}
				}
			return methods[key] = found;
		}

		// Calls a message; an exception is logged, as Unity does, and a returned IEnumerator runs as a coroutine.
		internal static bool Send(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name, value);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
				if (result is IEnumerator routine) StartCoroutine(target, routine);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs to the next yield: a nested IEnumerator runs inside it at once, anything else is waited on.
		static void Advance(Coroutine co)
		{
			co.frame = frame;
			try
			{
				while (co.stack.Count > 0 && !co.done)
				{
					IEnumerator top = co.stack.Peek();
					if (!top.MoveNext())
					{
						co.stack.Pop();
						continue;
					}
					if (top.Current is IEnumerator nested)
					{
						co.stack.Push(nested);
						continue;
					}
					co.wait = top.Current;
					if (co.wait is WaitForSeconds w) co.resumeAt = now + w.seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			co.done = true;
			coroutines.Remove(co);
			// Whoever waits on it goes on in the same frame.
			foreach (Coroutine waiting in coroutines.ToArray())
				if (waiting.wait == co && !waiting.done) Advance(waiting);
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			coroutines.RemoveAll(co => match(co) && (co.done = true));
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj != null) destroys.Add((obj, now + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				Kill(go);
				go.transform.Detach();
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				Retire(c);
			}
			else if (!(obj is Component)) obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Retire(c);
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			objects.Remove(go);
			go.destroyed = true;
		}

		static void Retire(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.live)
				{
					mb.live = false;
					Send(mb, "OnDisable", null);
				}
				if (mb.awoken) Send(mb, "OnDestroy", null);
				StopCoroutines(co => ReferenceEquals(co.owner, mb));
			}
			c.destroyed = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double resumeAt;
		internal int frame;
		internal bool done;

		// WaitForSeconds counts scaled time; null or anything else is one frame.
		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Engine.now >= resumeAt;
			if (wait is Coroutine c) return c.done;
			if (wait is WWW www) return www.isDone;
			return true;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// setter: stand-in only
		public static Vector3 mousePosition { get; set; }
		// setter: stand-in only
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount => touches.Length;
	}

	public struct RaycastHit2D
	{
		public Vector2 point { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		// A point test at origin (direction and distance unused) against the x/y extent of each enabled
		// BoxCollider on an active object whose layer is in layerMask, centred on its transform.position
		// + center; the last such object in scene order (the most recently made, drawn on top) wins.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			var hit = new RaycastHit2D();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
					if (c is BoxCollider box && box.enabled)
					{
						Vector3 centre = go.transform.position + box.center;
						if (Math.Abs(origin.x - centre.x) <= box.size.x / 2f && Math.Abs(origin.y - centre.y) <= box.size.y / 2f)
							hit = new RaycastHit2D { point = origin, collider = box };
					}
			}
			return hit;
		}
	}
}
