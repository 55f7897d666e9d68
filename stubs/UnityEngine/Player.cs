// Stand-in for the Unity player's engine loop: not Unity. It keeps the levels that the host registers and
// the loaded level's objects, and runs a frame as the engine does: Start then Update of each script,
// coroutines and Invokes that are due, triggers, then destroys and a level load. The host's side:
// AddLevel and Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public int frame;
			public float due;
		}

		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<GameObject> objects;
		internal static string levelName;
		internal static int? pendingLevel;
		internal static int frame;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		//Registers a level, in build order, with the code that makes its objects.
		public static void AddLevel(string name, Action build)
		{
			levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			frame++;
			if (objects != null)
			{
				var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
				foreach (var script in scripts.Where(s => !s.started))
				{
					script.started = true;
					if (Call(script, "Start") is IEnumerator routine)
						Step(script, routine);
				}
				foreach (var script in scripts.Where(s => !s.dead))
					Call(script, "Update");
				foreach (var timer in timers.Where(t => t.frame < frame && t.due <= Time.time).ToList())
				{
					timers.Remove(timer);
					if (timer.owner.dead)
						continue;
					if (timer.routine != null)
						Step(timer.owner, timer.routine);
					else
						Call(timer.owner, timer.method);
				}
				Triggers();
			}
			foreach (var destroy in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(destroy);
				Kill(destroy.Key);
			}
			if (pendingLevel != null)
				Load(pendingLevel.Value);
			Input.EndFrame();
		}

		static void Load(int index)
		{
			pendingLevel = null;
			foreach (var o in objects?.ToList() ?? new List<GameObject>())
				Kill(o);
			timers.Clear();
			destroys.Clear();
			touching.Clear();
			objects = new List<GameObject>();
			levelName = levels[index].Key;
			levels[index].Value();
			foreach (var o in objects.ToList())
				Call(o, "Awake");
		}

		//Wakes each script of an object and of its children.
		internal static void Awake(GameObject o)
		{
			Call(o, "Awake");
			foreach (var child in o.transform.children)
				Awake(child.gameObject);
		}

		static void Call(GameObject o, string method, params object[] args)
		{
			foreach (var script in o.components.OfType<MonoBehaviour>().ToList())
				Call(script, method, args);
		}

		//Calls a script's method by name, as the engine does; what it throws is logged, as Unity logs it.
		static object Call(MonoBehaviour script, string method, params object[] args)
		{
			var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return found?.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		//Runs a coroutine up to its next yield, then waits for the seconds it names, or for the next frame.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Debug.Log(e.GetType().Name + ": " + e.Message);
				return;
			}
			var wait = routine.Current as WaitForSeconds;
			timers.Add(new Timer { owner = owner, routine = routine, frame = frame, due = Time.time + (wait == null ? 0 : wait.seconds) });
		}

		static void Kill(Object obj)
		{
			obj.dead = true;
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			var o = (GameObject)obj;
			objects.Remove(o);
			foreach (var c in o.components)
				c.dead = true;
			foreach (var child in o.transform.children)
				Kill(child.gameObject);
		}

		//Each script of two objects whose colliders begin to overlap gets OnTriggerEnter with the other's.
		static void Triggers()
		{
			var colliders = objects.SelectMany(o => o.components).OfType<Collider>().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (var i = 0; i < colliders.Count; i++)
				for (var j = i + 1; j < colliders.Count; j++)
				{
					var pair = (colliders[i], colliders[j]);
					if (!Overlap(colliders[i].transform, colliders[j].transform))
						continue;
					now.Add(pair);
					if (touching.Contains(pair))
						continue;
					Call(colliders[i].gameObject, "OnTriggerEnter", colliders[j]);
					Call(colliders[j].gameObject, "OnTriggerEnter", colliders[i]);
				}
			touching = now;
		}

		//Two turned boxes overlap unless one of their 15 separating axes parts them.
		static bool Overlap(Transform a, Transform b)
		{
			var halfA = HalfAxes(a);
			var halfB = HalfAxes(b);
			var axes = halfA.Concat(halfB).Concat(halfA.SelectMany(u => halfB.Select(v => Cross(u, v))));
			var distance = b.position - a.position;
			foreach (var axis in axes.Where(n => Dot(n, n) > 1e-6f))
			{
				var reach = halfA.Concat(halfB).Sum(h => Math.Abs(Dot(h, axis)));
				if (Math.Abs(Dot(distance, axis)) > reach)
					return false;
			}
			return true;
		}

		static Vector3[] HalfAxes(Transform t)
		{
			var half = t.lossyScale * 0.5f;
			return new[] { t.rotation * new Vector3(half.x, 0, 0), t.rotation * new Vector3(0, half.y, 0), t.rotation * new Vector3(0, 0, half.z) };
		}

		static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
}
