// Stand-in for the Unity engine (not the engine): the scene's objects and the frame loop
// (Start, FixedUpdate, Update, coroutines, destroys, level loads), with messages found by name.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string levelToLoad;

		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		static MethodInfo Find(System.Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (System.Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
			return methods[(type, name)] = m;
		}

		internal static void Send(Component c, string name, object arg = null)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return;
			object result;
			// An exception from a message ends the whole frame here, while Unity logs it and goes
			// on with the other scripts.
			try { result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
		}

		internal static void Awake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			c.EngineAwake();
			if (c is MonoBehaviour) Send(c, "Awake");
		}

		internal static void AwakeAll(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeAll(child.gameObject);
		}

		// Live objects, roots in the order they were made, each parent before its children.
		static List<GameObject> InOrder()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.transform.parent == null) Collect(go, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			if (!go.activeSelf || go.destroyed) return;
			list.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in InOrder())
				foreach (Component c in go.components)
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed && ((MonoBehaviour)c).started == started)
						list.Add((MonoBehaviour)c);
			return list;
		}

		static void Each(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour b in list)
				if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
		}

		internal static void Frame(float seconds)
		{
			Time.Advance(seconds);
			for (List<MonoBehaviour> fresh = Behaviours(false); fresh.Count > 0; fresh = Behaviours(false))
				foreach (MonoBehaviour b in fresh)
					// One that an earlier Start has deactivated or disabled waits, as in Unity.
					if (b && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
			List<MonoBehaviour> running = Behaviours(true);
			// FixedUpdate runs once per frame with the frame's time step, whereas Unity runs it at
			// a fixed step, zero or more times a frame.
			Each(running, "FixedUpdate");
			foreach (GameObject go in InOrder())
				foreach (Component c in go.components.ToArray()) c.EngineUpdate(Time.deltaTime);
			// Unlike Unity, no LateUpdate is sent after Update.
			Each(running, "Update");
			RunCoroutines();
			Input.EndFrame();
			ProcessDestroys();
			if (levelToLoad != null) LoadPendingLevel();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext()) { co.done = true; return; }
			object y = co.routine.Current;
			co.resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : Time.time;
			co.waitFor = y as Coroutine ?? (y is IEnumerator ? StartCoroutine(co.owner, (IEnumerator)y) : null);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.owner) { co.done = true; continue; }
				if (co.done || Time.time < co.resumeAt || (co.waitFor != null && !co.waitFor.done)) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			// OnDestroy runs while the object's components and children can still be reached.
			foreach (Component c in go.components.ToArray())
				if (c.awoken && c is MonoBehaviour && !c.destroyed) Send(c, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		static void LoadPendingLevel()
		{
			string level = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			coroutines.RemoveAll(c => !c.owner);
			Application.loadedLevelName = level;
			Time.timeSinceLevelLoad = 0;
			foreach (GameObject go in InOrder())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) Send(c, "OnLevelWasLoaded", 0);
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			destroyQueue.Clear();
			coroutines.Clear();
			levelToLoad = null;
		}
	}
}
