// Stands in for the Unity engine: MonoBehaviour, coroutines, Invoke, Time and the player loop that steps the frames.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly IEnumerator routine;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}
	}

	public class MonoBehaviour : Component
	{
		private bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(routine);

			if(routine.MoveNext())
			{
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine)
		{
			coroutines.Remove(coroutine);
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<float, string>(Time.timeSinceLevelLoad + time, methodName));
		}

		internal void enable()
		{
			if(!awoken)
			{
				awoken = true;
				call("Awake");
			}
			call("OnEnable");
		}

		// The engine finds a script's messages by name, private ones on its base classes too.
		internal void call(string methodName)
		{
			for(System.Type type = GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);

				if(method != null)
				{
					method.Invoke(this, null);
					return;
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			// deltaTime is always 0.02 here, unlike Unity, where it is the time the last frame
			// took.
			get { return 0.02f; }
		}

		public static float fixedDeltaTime
		{
			get { return 0.02f; }
		}

		public static float timeSinceLevelLoad { get; internal set; }
	}

	// The engine's frame: Start, FixedUpdate, Update, coroutines, due Invoke calls, then time moves on one fixed step.
	public static class PlayerLoop
	{
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		public static void Step(int frames)
		{
			for(int i = 0; i < frames; i++)
			{
				foreach(MonoBehaviour behaviour in active())
				{
					if(!behaviour.started)
					{
						behaviour.started = true;
						behaviour.call("Start");
					}
				}
				foreach(MonoBehaviour behaviour in active())
				{
					behaviour.call("FixedUpdate");
				}
				foreach(MonoBehaviour behaviour in active())
				{
					behaviour.call("Update");
				}
				foreach(MonoBehaviour behaviour in active())
				{
					foreach(Coroutine coroutine in behaviour.coroutines.ToArray())
					{
						// The value a coroutine yields is never read, so it resumes on every frame
						// even after yielding a wait, unlike Unity, which honours WaitForSeconds
						// and the other yield instructions.
						if(behaviour.coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
						{
							behaviour.coroutines.Remove(coroutine);
						}
					}
					foreach(KeyValuePair<float, string> invoke in behaviour.invokes.ToArray())
					{
						if(invoke.Key <= Time.timeSinceLevelLoad && behaviour.gameObject.activeSelf)
						{
							behaviour.invokes.Remove(invoke);
							behaviour.call(invoke.Value);
						}
					}
				}
				Time.timeSinceLevelLoad += Time.fixedDeltaTime;
			}
		}

		private static List<MonoBehaviour> active()
		{
			return behaviours.FindAll(behaviour => behaviour.gameObject.activeSelf);
		}
	}
}
