// Stand-in for the engine's player loop, driven by a host program or a test: it runs frames
// (scene loads, Start, Update, coroutines, animation, OnGUI, deferred destroys), holds what each
// scene contains, the input for the next frame, assets and the data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal const string DontDestroyOnLoadScene = "DontDestroyOnLoad";

		static List<GameObject> g_objects = new List<GameObject>();
		static List<Coroutine> g_coroutines = new List<Coroutine>();
		static List<Object> g_toDestroy = new List<Object>();
		static List<(string name, LoadSceneMode mode, AsyncOperation op)> g_loads = new List<(string, LoadSceneMode, AsyncOperation)>();
		static Dictionary<string, Action> g_scenes = new Dictionary<string, Action>();
		static Dictionary<string, Action> g_bundleScenes = new Dictionary<string, Action>();
		internal static HashSet<string> g_loadedBundles = new HashSet<string>();
		static List<string> g_sceneOrder = new List<string>();
		static Dictionary<string, Object> g_resources = new Dictionary<string, Object>();
		static Dictionary<(Type, string), MethodInfo[]> g_methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static HashSet<KeyCode> g_keysDown = new HashSet<KeyCode>();
		internal static string g_activeScene = string.Empty;
		static string g_buildingScene;
		static int g_deferDepth;
		static List<GameObject> g_deferred = new List<GameObject>();

		/// <summary>Every line logged through Debug, errors prefixed "Error: ", warnings "Warning: ".</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>The labels GUILayout drew in the last frame's OnGUI.</summary>
		public static readonly List<string> GuiLabels = new List<string>();

		/// <summary>The lines Debug.DrawLine drew since the start of this frame.</summary>
		public static readonly List<(Vector3 start, Vector3 end, Color color)> DrawnLines = new List<(Vector3, Vector3, Color)>();

		public static bool HasQuit { get { return Application.g_quit; } }

		/// <summary>Starts afresh (the objects of before count as destroyed): no objects, scenes, assets or time; dataPath and persistentDataPath under the folder, the prefs saved there.</summary>
		public static void Reset(string dataFolder)
		{
			foreach (GameObject go in g_objects)
			{
				go.m_destroyed = true;
				go.m_components.ForEach(c => c.m_destroyed = true);
			}
			g_objects.Clear();
			g_coroutines.Clear();
			g_toDestroy.Clear();
			g_loads.Clear();
			g_scenes.Clear();
			g_bundleScenes.Clear();
			g_loadedBundles.Clear();
			g_sceneOrder.Clear();
			g_resources.Clear();
			g_keysDown.Clear();
			g_activeScene = string.Empty;
			g_deferDepth = 0;
			g_deferred.Clear();
			Log.Clear();
			GuiLabels.Clear();
			DrawnLines.Clear();
			Time.Reset();
			Application.Reset(Path.GetFullPath(dataFolder));
			PlayerPrefs.Load();
		}

		public static bool IsEditor { set { Application.g_isEditor = value; } }

		/// <summary>Names a scene and what it holds: the action builds its objects when the scene loads.
		/// A scene in the bundle of its name loads, in place of a built-in one, only while that bundle is loaded.</summary>
		public static void RegisterScene(string name, Action build, bool inBundle = false)
		{
			if (inBundle)
			{
				g_bundleScenes[name] = build;
				return;
			}
			if (!g_scenes.ContainsKey(name))
			{
				g_sceneOrder.Add(name);
			}
			g_scenes[name] = build;
		}

		public static void AddResource(string path, Object asset) { g_resources[path] = asset; }

		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { g_keysDown.Add(key); }

		/// <summary>An asset game object, as a prefab is: never in a scene, never sent messages, only copied.</summary>
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_isAsset = true;
			g_objects.Remove(go);
			return go;
		}

		/// <summary>Builds objects the way a scene load does: their Awake and OnEnable run once all are built.</summary>
		public static void Build(Action build)
		{
			g_deferDepth++;
			try
			{
				build();
			}
			finally
			{
				g_deferDepth--;
			}
			if (g_deferDepth == 0)
			{
				List<GameObject> created = new List<GameObject>(g_deferred);
				g_deferred.Clear();
				foreach (GameObject go in created)
				{
					Wake(go);
				}
			}
		}

		public static void SetApplicationPaused(bool paused) { SendToAll("OnApplicationPause", paused); }

		/// <summary>
		/// Each frame here runs loads, Start, Update, coroutines, animation, audio, OnGUI and
		/// destroys, but never sends LateUpdate or FixedUpdate; Unity sends LateUpdate every frame
		/// and FixedUpdate on each fixed time step.
		/// </summary>
		public static void RunFrame(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			DrawnLines.Clear();
			while (g_loads.Count > 0)
			{
				var load = g_loads[0];
				g_loads.RemoveAt(0);
				LoadNow(load.name, load.mode, load.op);
			}
			RunStarts();
			foreach (MonoBehaviour script in RunningScripts())
			{
				if (script.m_started)
				{
					Invoke(script, "Update");
				}
			}
			foreach (Coroutine co in g_coroutines.ToArray())
			{
				if (!co.m_done && co.m_frame < Time.frameCount && IsReady(co.m_waitingOn))
				{
					Step(co);
				}
			}
			foreach (Component c in LiveComponents())
			{
				if (c is Animation anim && anim.enabled && c.gameObject.activeInHierarchy)
				{
					anim.Advance(Time.deltaTime);
				}
				else if (c is AudioSource source)
				{
					// Audio advances here even when the source is disabled or its object is
					// inactive; in Unity, disabling an AudioSource or deactivating its object
					// stops playback.
					source.Advance(Time.unscaledDeltaTime);
				}
			}
			GuiLabels.Clear();
			foreach (MonoBehaviour script in RunningScripts())
			{
				Invoke(script, "OnGUI");
			}
			while (g_toDestroy.Count > 0)
			{
				Object obj = g_toDestroy[0];
				g_toDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
			g_keysDown.Clear();
		}

		// Objects and components

		internal static void Register(GameObject go)
		{
			go.m_scene = g_buildingScene ?? g_activeScene;
			g_objects.Add(go);
			if (g_deferDepth > 0)
			{
				g_deferred.Add(go);
			}
		}

		internal static string SceneOf(GameObject go)
		{
			Transform t = go.transform;
			while (t.parent != null)
			{
				t = t.parent;
			}
			return t.gameObject.m_scene;
		}

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.m_children.ToArray())
			{
				foreach (GameObject go in Subtree(child.gameObject))
				{
					yield return go;
				}
			}
		}

		static IEnumerable<Component> LiveComponents()
		{
			return g_objects.ToArray().Where(go => !go.m_destroyed).SelectMany(go => go.m_components.ToArray());
		}

		static IEnumerable<MonoBehaviour> RunningScripts()
		{
			foreach (Component c in LiveComponents())
			{
				if (c is MonoBehaviour script && !script.m_destroyed && script.enabled && script.m_awoken && script.gameObject.activeInHierarchy)
				{
					yield return script;
				}
			}
		}

		/// <summary>Runs Awake (once) and OnEnable for the scripts of an object that is now active.</summary>
		internal static void Wake(GameObject go)
		{
			if (g_deferDepth > 0 || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_components.ToArray())
			{
				if (!c.m_awoken && !c.m_destroyed && go.activeInHierarchy)
				{
					c.m_awoken = true;
					if (c is MonoBehaviour script)
					{
						Invoke(script, "Awake");
						if (script.enabled && !script.m_destroyed && go.activeInHierarchy)
						{
							Enable(script);
						}
					}
				}
			}
		}

		/// <summary>OnEnable and OnDisable come in pairs: each is sent only after the other.</summary>
		internal static void Enable(MonoBehaviour script)
		{
			if (!script.m_live)
			{
				script.m_live = true;
				Invoke(script, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour script)
		{
			if (script.m_live)
			{
				script.m_live = false;
				Invoke(script, "OnDisable");
			}
		}

		/// <summary>Applies an activation or parent change and sends OnEnable/OnDisable where the effective state changed.</summary>
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			List<GameObject> subtree = Subtree(root).ToList();
			List<bool> before = subtree.Select(go => go.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < subtree.Count; i++)
			{
				GameObject go = subtree[i];
				bool now = go.activeInHierarchy;
				if (now && !before[i])
				{
					foreach (Component c in go.m_components.ToArray())
					{
						if (c.m_awoken && c is MonoBehaviour script && script.enabled)
						{
							Enable(script);
						}
					}
					Wake(go);
				}
				else if (!now && before[i])
				{
					foreach (Component c in go.m_components.ToArray())
					{
						if (c is MonoBehaviour script)
						{
							Disable(script);
							StopCoroutines(script);
						}
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !g_toDestroy.Contains(obj))
			{
				g_toDestroy.Add(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
			{
				return;
			}
			if (obj is GameObject root)
			{
				List<GameObject> subtree = Subtree(root).ToList();
				foreach (GameObject go in subtree)
				{
					foreach (Component c in go.m_components.ToArray())
					{
						DestroyComponent(c);
					}
				}
				Transform parent = root.transform.parent;
				if (parent != null)
				{
					parent.m_children.Remove(root.transform);
				}
				foreach (GameObject go in subtree)
				{
					go.m_destroyed = true;
					g_objects.Remove(go);
				}
			}
			else if (obj is Component component && !(obj is Transform))
			{
				DestroyComponent(component);
				component.gameObject.m_components.Remove(component);
			}
			else
			{
				// A Transform lands here and is only marked destroyed, with no message; Unity
				// refuses to destroy a Transform and logs an error.
				obj.m_destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_awoken && c is MonoBehaviour script)
			{
				Disable(script);
				Invoke(script, "OnDestroy");
				StopCoroutines(script);
			}
			c.m_destroyed = true;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			Transform t = go.transform;
			while (t.parent != null)
			{
				t = t.parent;
			}
			t.gameObject.m_scene = DontDestroyOnLoadScene;
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			return LiveComponents().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).Cast<Object>().ToArray();
		}

		/// <summary>
		/// Copies an object as the engine does: a game object with its whole hierarchy, each component's
		/// serialised fields (public or [SerializeField]) copied, references inside the copied hierarchy
		/// pointing at the copies. The copy wakes once it is complete.
		/// </summary>
		internal static Object Instantiate(Object original)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				return original.ShallowCopy();
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CopyHierarchy(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component from && !(from is Transform))
					{
						Serialisation.CopyFields(from, pair.Value, typeof(Component), map);
					}
				}
			});
			return map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_activeSelf = source.m_activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
			{
				copy.m_scene = null;
				copy.transform.m_parent = parent;
				parent.m_children.Add(copy.transform);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.m_components)
			{
				if (!(c is Transform))
				{
					Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
					clone.m_gameObject = copy;
					copy.m_components.Add(clone);
					map[c] = clone;
				}
			}
			foreach (Transform child in source.transform.m_children)
			{
				CopyHierarchy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Messages

		/// <summary>Calls a script's method by name, public or not; an exception is logged, as the engine does.</summary>
		internal static bool Invoke(MonoBehaviour script, string methodName, object arg = null, bool hasArg = false)
		{
			MethodInfo[] candidates = FindMethods(script.GetType(), methodName);
			if (candidates.Length == 0)
			{
				return false;
			}
			MethodInfo method = candidates.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? candidates[0];
			object[] args = method.GetParameters().Length == 1 ? new object[] { arg } : new object[0];
			try
			{
				object result = method.Invoke(script, args);
				if (methodName == "Start" && result is IEnumerator routine)
				{
					StartCoroutine(script, routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static MethodInfo[] FindMethods(Type type, string name)
		{
			MethodInfo[] found;
			if (!g_methods.TryGetValue((type, name), out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				}
				found = list.ToArray();
				g_methods[(type, name)] = found;
			}
			return found;
		}

		/// <summary>Sends a message to the scripts of one active object; returns how many received it.</summary>
		internal static int Send(GameObject go, string methodName, object value)
		{
			int received = 0;
			if (!go.activeInHierarchy)
			{
				return 0;
			}
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour script && !script.m_destroyed && Invoke(script, methodName, value, value != null))
				{
					received++;
				}
			}
			return received;
		}

		static void SendToAll(string methodName, object value)
		{
			foreach (MonoBehaviour script in RunningScripts())
			{
				Invoke(script, methodName, value, value != null);
			}
		}

		internal static void OnQuit() { SendToAll("OnApplicationQuit", null); }

		static void RunStarts()
		{
			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour script in RunningScripts())
				{
					if (!script.m_started)
					{
						script.m_started = true;
						started = true;
						Invoke(script, "Start");
					}
				}
			}
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
			g_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (co.m_routine.MoveNext())
				{
					co.m_waitingOn = co.m_routine.Current;
					co.m_frame = Time.frameCount;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			co.m_done = true;
			g_coroutines.Remove(co);
		}

		static bool IsReady(object waitingOn)
		{
			if (waitingOn is AsyncOperation op)
			{
				return op.isDone;
			}
			if (waitingOn is WWW www)
			{
				return www.isDone;
			}
			if (waitingOn is Coroutine co)
			{
				return co.m_done;
			}
			// In this stub, any other yielded value, null included, resumes on the next frame; in
			// Unity, a WaitForSeconds first waits out its seconds of scaled time.
			return true;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in g_coroutines.Where(c => c.m_owner == (object)owner).ToArray())
			{
				co.m_done = true;
				g_coroutines.Remove(co);
			}
		}

		// Scenes

		internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			g_loads.Add((name, mode, op));
			return op;
		}

		internal static bool IsLoading { get { return g_loads.Count > 0 || g_buildingScene != null; } }

		static void LoadNow(string name, LoadSceneMode mode, AsyncOperation op)
		{
			Action build;
			if (!(g_loadedBundles.Contains(name) && g_bundleScenes.TryGetValue(name, out build)) && !g_scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				op.isDone = true;
				return;
			}
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in g_objects.ToArray())
				{
					if (go.transform.parent == null && go.m_scene != DontDestroyOnLoadScene)
					{
						DestroyNow(go);
					}
				}
				g_activeScene = name;
			}
			Debug.Log("Scene loaded: " + name + (mode == LoadSceneMode.Additive ? " (additive)" : string.Empty));
			g_buildingScene = name;
			try
			{
				Build(build);
			}
			finally
			{
				g_buildingScene = null;
			}
			op.isDone = true;
			// The level number is the scene's place in RegisterScene's first-seen order, or -1 for
			// a scene registered only in a bundle; Unity passes the scene's build settings index.
			SendToAll("OnLevelWasLoaded", g_sceneOrder.IndexOf(name));
		}

		internal static Object LoadResource(string path)
		{
			Object asset;
			if (g_resources.TryGetValue(path, out asset))
			{
				return asset;
			}
			foreach (string ext in new[] { ".txt", ".bytes" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
				{
					asset = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
					g_resources[path] = asset;
					return asset;
				}
			}
			return null;
		}
	}
}
