// Stand-in for the Unity player loop, which the host drives: scene building, Awake/OnEnable/Start/Update, coroutine
// steps, deferred destroys and level loads, and the engine's log on standard error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static bool building;
		static int frame;
		internal static int pendingLevel = -1;

		/// <summary>Builds scene i; set by the host. Application.LoadLevel calls it after clearing the scene.</summary>
		public static Action<int> loadLevel;

		public static IEnumerable<GameObject> roots => objects.Where(g => g.transform.parent == null).ToList();

		/// <summary>Runs build, which makes a scene's objects and sets their fields; Awake and OnEnable follow it.</summary>
		public static void BuildScene(Action build)
		{
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject g in roots) if (g.activeSelf) Activate(g);
		}

		/// <summary>Destroys every object at once and drops every coroutine and pending destroy.</summary>
		public static void Clear()
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			pendingLevel = -1;
		}

		public static void Frame(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// Only Start, Update and coroutines run each frame. Unity also calls FixedUpdate and
			// LateUpdate, which no script receives here.
			foreach (Behaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (Behaviour b in Live().Where(b => b.started))
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Coroutine co in coroutines.ToList())
				if (co.frame < frame && co.due <= Time.time + 1e-6 && coroutines.Contains(co)) { coroutines.Remove(co); Step(co); }
			foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-6).ToList())
			{
				destroys.Remove(d);
				if (d.obj is GameObject g) Kill(g);
				else if (d.obj is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			Input.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				Clear();
				loadLevel(level);
			}
		}

		static List<Behaviour> Live() => objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && !b.destroyed).Cast<Behaviour>().ToList();

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
			g.transform.SetParent(null);
			g.destroyed = true;
			// No OnDisable or OnDestroy is called on the destroyed scripts, though Unity calls
			// both.
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
			coroutines.RemoveAll(co => ReferenceEquals(co.owner.gameObject, g));
		}

		/// <summary>Awake (first time) and OnEnable for the scripts of g and its active children.</summary>
		internal static void Activate(GameObject g)
		{
			if (building) return;
			foreach (Component c in g.components.ToList()) Wake(c);
			foreach (Transform child in g.transform.children.ToList()) if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (building || !(c is MonoBehaviour b)) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled) Call(b, "OnEnable");
		}

		internal static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); return; }
			if (!more) return;
			co.frame = frame;
			// Any yielded value other than WaitForSeconds resumes on the next frame, so yielding a
			// nested Coroutine does not wait for it to finish, as it would in Unity.
			co.due = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			coroutines.Add(co);
		}

		/// <summary>Coroutines stop when their object is destroyed or goes inactive.</summary>
		internal static void StopInactive() => coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);

		internal static IEnumerable<MethodInfo> Methods(Type type, string name)
		{
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) yield return m;
		}

		internal static void Call(Component c, string name)
		{
			MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			// The return value is dropped, so a Start declared as IEnumerator never runs its body,
			// unlike Unity, which runs it as a coroutine.
			if (m != null) Invoke(c, m, null);
		}

		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
		}

		static void LogException(Exception e) => Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		internal static void Log(string line) => Console.Error.WriteLine(line);

		internal static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies()
			.Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
	}
}
