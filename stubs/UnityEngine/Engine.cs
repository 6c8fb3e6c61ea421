// Stand-in for the engine's player loop (UnityEngine): it runs the scripts the way the engine
// does, one fixed frame of 1/60 s at a time, and holds the engine's static services (Time, Input,
// Screen, Application, Debug, Physics, PlayerPrefs). The members marked "host" are what the
// example, as the engine's host, calls: build the scene, run frames, set input, name the data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly HashSet<Component> awakened = new HashSet<Component>();
		static readonly HashSet<GameObject> assets = new HashSet<GameObject>();
		static bool loading, endOfFrame;
		// A level loaded while a frame runs replaces the scene when the frame ends.
		internal static bool inFrame;
		internal static int levelToLoad = -1;

		/// <summary>host: the error lines that frames reported (exceptions in scripts and Debug.LogError).</summary>
		public static readonly List<string> errors = new List<string>();

		/// <summary>host: the folder that PlayerPrefs and P31Prefs keep their files in; null keeps them in memory.</summary>
		public static string dataFolder;

		/// <summary>host: while a scene is being built, Awake waits until it is complete, as a loaded scene does.</summary>
		public static void BeginScene() { loading = true; }

		public static void EndScene()
		{
			loading = false;
			foreach (GameObject g in objects.ToArray())
			{
				if (g.activeInHierarchy)
					Awaken(g);
			}
		}

		/// <summary>host: the hierarchy becomes an asset (a prefab): out of the scene, it runs nothing and is only cloned.</summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (GameObject g in root.Hierarchy())
			{
				assets.Add(g);
				objects.Remove(g);
				behaviours.RemoveAll(b => b.gameObject == g);
			}
			return root;
		}

		/// <summary>host: runs one frame.</summary>
		public static void Step()
		{
			Time.BeginFrame();
			endOfFrame = false;
			inFrame = true;

			foreach (MonoBehaviour b in Pending())
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Live())
				Call(b, "Update");

			foreach (KeyValuePair<float, Action> invoke in invokes.Where(i => i.Key <= Time.time).ToArray())
			{
				invokes.Remove(invoke);
				Guard(invoke.Value);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.wait == Coroutine.Wait.Frame && c.resumeFrame <= Time.frameCount && Time.time >= c.resumeTime)
					Resume(c);
			}

			global::iTween.Advance(Time.deltaTime);
			foreach (Animation a in Components<Animation>())
				a.Advance(Time.deltaTime);
			foreach (MonoBehaviour b in Live())
				Call(b, "LateUpdate");

			GUILayout.drawn.Clear();
			foreach (MonoBehaviour b in Live())
			{
				GUILayout.owner = b.gameObject;
				Call(b, "OnGUI");
			}
			foreach (AudioSource source in Components<AudioSource>())
				source.Advance(Time.deltaTime);

			endOfFrame = true;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.wait == Coroutine.Wait.EndOfFrame && c.resumeFrame <= Time.frameCount)
					Resume(c);
			}
			coroutines.RemoveAll(c => c.done);

			foreach (Object obj in destroyQueue.ToArray())
				DestroyNow(obj);
			destroyQueue.Clear();
			inFrame = false;
			if (levelToLoad >= 0)
				Application.LoadLevel(levelToLoad);

			if (Application.quitCalled && !Application.isQuitting)
			{
				Application.isQuitting = true;
				foreach (MonoBehaviour b in behaviours.ToArray())
					Call(b, "OnApplicationQuit");
			}
			Input.EndFrame();
		}

		/// <summary>host: runs frames for this many seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (int frames = Mathf.CeilToInt(seconds / FrameTime - 0.001f); frames > 0 && !Application.quitCalled; frames--)
				Step();
		}

		/// <summary>host: every object of the scene, in creation order.</summary>
		public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed); }

		/// <summary>host: sends a message by name to every script on the object, as the engine's SendMessage does; the receiver is not required.</summary>
		public static void SendMessage(GameObject target, string methodName, object value = null)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
				Call(b, methodName, value);
		}

		/// <summary>host: empties the scene, as loading another level does.</summary>
		public static void Clear()
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g.transform.parent == null)
					DestroyNow(g);
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			global::iTween.tweens.Clear();
			Application.quitCalled = Application.isQuitting = false;
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static void Added(Component c, bool awake = true)
		{
			if (assets.Contains(c.gameObject))
				return;
			if (c is MonoBehaviour b)
				behaviours.Add(b);
			if (awake && !loading && !assets.Contains(c.gameObject) && c.gameObject.activeInHierarchy)
				Awaken(c);
		}

		internal static void Awaken(GameObject root)
		{
			foreach (GameObject g in root.Hierarchy().Where(g => g.activeInHierarchy).ToArray())
			{
				foreach (Component c in g.components.ToArray())
					Awaken(c);
			}
		}

		static void Awaken(Component c)
		{
			if (!awakened.Add(c))
				return;
			if (c is MonoBehaviour b)
				Call(b, "Awake");
			else if (c is Animation a)
				a.PlayAutomatically();
		}

		internal static void ActiveChanged(GameObject g, bool active)
		{
			if (active)
			{
				Awaken(g);
				foreach (Animation a in g.GetComponentsInChildren<Animation>())
					a.PlayAutomatically();
				return;
			}
			HashSet<GameObject> gone = new HashSet<GameObject>(g.Hierarchy());
			foreach (Coroutine c in coroutines.Where(c => gone.Contains(c.owner.gameObject)))
				c.done = true;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return behaviours.ToArray().Where(b => !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy);
		}

		static IEnumerable<MonoBehaviour> Pending()
		{
			for (bool found = true; found; )
			{
				found = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && awakened.Contains(b))
					{
						found = true;
						yield return b;
					}
				}
			}
		}

		static IEnumerable<T> Components<T>() where T : Component
		{
			return objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().ToArray());
		}

		// ---- calling scripts by name ----

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			return methods[key] = m;
		}

		// Calls the method if the script has it; one returning IEnumerator starts as a coroutine.
		internal static bool Call(MonoBehaviour b, string methodName, object value = null)
		{
			MethodInfo m = FindMethod(b.GetType(), methodName);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			object result = null;
			if (!Guard(() => result = m.Invoke(b, args)))
				return true;
			if (result is IEnumerator routine)
				StartCoroutine(b, routine, methodName);
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			return value;
		}

		// An exception in a script is reported as an error line and the frame goes on.
		internal static bool Guard(Action action)
		{
			try
			{
				action();
				return true;
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				ReportError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				return false;
			}
		}

		internal static void ReportError(string message) { errors.Add(message); }

		// ---- coroutines and timers ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				ReportError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (methodName == null || c.methodName == methodName)))
				c.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
		{
			invokes.Add(new KeyValuePair<float, Action>(Time.time + delay, () =>
			{
				if (!owner.destroyed)
					Call(owner, methodName);
			}));
		}

		static void Resume(Coroutine c)
		{
			if (c.owner.destroyed)
			{
				c.done = true;
				return;
			}
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved = false;
				if (!Guard(() => moved = top.MoveNext()))
				{
					Finish(c);
					return;
				}
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
						Finish(c);
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.resumeTime = 0f;
				c.resumeFrame = Time.frameCount + 1;
				c.waitingFor = yielded as Coroutine;
				if (yielded is WaitForEndOfFrame)
				{
					c.wait = Coroutine.Wait.EndOfFrame;
					c.resumeFrame = endOfFrame ? Time.frameCount + 1 : Time.frameCount;
				}
				else if (c.waitingFor != null && !c.waitingFor.done)
					c.wait = Coroutine.Wait.Coroutine;
				else
				{
					c.wait = Coroutine.Wait.Frame;
					if (yielded is WaitForSeconds seconds)
						c.resumeTime = Time.time + seconds.seconds;
				}
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine waiting in coroutines.Where(w => !w.done && w.wait == Coroutine.Wait.Coroutine && w.waitingFor == c).ToArray())
				Resume(waiting);
		}

		// ---- destroying ----

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject g)
			{
				GameObject[] all = g.Hierarchy().ToArray();
				foreach (MonoBehaviour b in all.SelectMany(x => x.components.OfType<MonoBehaviour>()).ToArray())
				{
					if (awakened.Contains(b))
						Call(b, "OnDestroy");
				}
				if (g.transform.parent != null)
					g.transform.parent.children.Remove(g.transform);
				foreach (GameObject x in all)
				{
					x.destroyed = true;
					foreach (Component c in x.components)
						Forget(c);
					objects.Remove(x);
				}
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				Forget(c);
			}
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			awakened.Remove(c);
			if (c is MonoBehaviour b)
			{
				behaviours.Remove(b);
				foreach (Coroutine co in coroutines.Where(co => co.owner == b))
					co.done = true;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		// A method found by name that returns nothing is simply called, as the engine does.
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null)
			{
				Engine.ReportError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object result = null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			if (!Engine.Guard(() => result = m.Invoke(this, args)))
				return null;
			return result is IEnumerator routine ? Engine.StartCoroutine(this, routine, methodName) : null;
		}

		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, EndOfFrame, Coroutine }

		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal Wait wait;
		internal int resumeFrame;
		internal float resumeTime;
		internal Coroutine waitingFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// The scenes that the host builds are ready at once, so the operation is done when it is made.
	public sealed class AsyncOperation : YieldInstruction
	{
	}

	/// <summary>Legacy animation: clips with a length and events (messages by name) at times.</summary>
	public class Animation : Behaviour
	{
		sealed class Clip
		{
			internal float length;
			internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
		}

		sealed class State
		{
			internal string name;
			internal float time = -1f;
			internal int frame = Time.frameCount;
		}

		Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
		[NonSerialized] List<State> playing = new List<State>();

		/// <summary>host: the default clip, played by Play() and, with playAutomatically, when the object appears.</summary>
		public string clip;
		public bool playAutomatically = true;

		/// <summary>host: adds a clip of this length, with messages sent at times (time, name, time, name...).</summary>
		public void AddClip(string name, float length, params object[] events)
		{
			Clip c = new Clip { length = length };
			for (int i = 0; i + 1 < events.Length; i += 2)
				c.events.Add(new KeyValuePair<float, string>(System.Convert.ToSingle(events[i]), (string)events[i + 1]));
			clips = new Dictionary<string, Clip>(clips) { [name] = c };
			if (clip == null)
				clip = name;
		}

		public bool isPlaying { get { return playing.Count > 0; } }

		public bool Play() { return clip != null && Play(clip); }

		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation))
			{
				Engine.ReportError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing.Clear();
			playing.Add(new State { name = animation });
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			if (clips.ContainsKey(animation) && !playing.Any(s => s.name == animation))
				playing.Add(new State { name = animation });
		}

		public void Stop() { playing.Clear(); }

		internal void PlayAutomatically()
		{
			if (playAutomatically && clip != null)
				Play(clip);
		}

		internal void Advance(float delta)
		{
			foreach (State state in playing.ToArray())
			{
				// A clip starts on the next frame, after the Start of an object that has just appeared.
				if (state.frame == Time.frameCount)
					continue;
				Clip c = clips[state.name];
				float from = state.time, to = state.time < 0f ? 0f : state.time + delta;
				state.time = to;
				foreach (KeyValuePair<float, string> e in c.events)
				{
					bool due = from < 0f ? e.Key <= to : e.Key > from && e.Key <= to;
					if (due && !destroyed && playing.Contains(state))
						Engine.SendMessage(gameObject, e.Value);
				}
				if (to >= c.length)
					playing.Remove(state);
			}
		}
	}

	public static class Time
	{
		static float scale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; private set; }
		// Advances with the frames, so a run repeats exactly.
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value; } }

		/// <summary>host: a new run of the program starts its clock at zero.</summary>
		public static void Restart()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			scale = 1f;
		}

		internal static void BeginFrame()
		{
			frameCount++;
			deltaTime = Engine.FrameTime * scale;
			time += deltaTime;
			realtimeSinceStartup += Engine.FrameTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape = 27, Menu = 319 }

	public struct Touch
	{
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }

		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		static Touch[] currentTouches = new Touch[0];
		static bool mouseHeld, mouseDown, mouseUp;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
		public static int touchCount { get { return currentTouches.Length; } }
		public static Vector3 mousePosition { get; private set; }
		public static bool anyKey { get { return keysDown.Count > 0 || mouseHeld || currentTouches.Length > 0; } }

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>host: the touches of the next frame.</summary>
		public static void SetTouches(params Touch[] touches) { currentTouches = touches; }

		/// <summary>host: the mouse of the next frame (button 0 held or not).</summary>
		public static void SetMouse(Vector3 position, bool held)
		{
			mousePosition = position;
			mouseDown = held && !mouseHeld;
			mouseUp = !held && mouseHeld;
			mouseHeld = held;
		}

		/// <summary>host: the key goes down for the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame()
		{
			mouseDown = mouseUp = false;
			keysDown.Clear();
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC (" + Environment.OSVersion.Platform + ")"; } }
	}

	public static class Application
	{
		/// <summary>host: builds the level; LoadLevel empties the scene and calls it again (at the end of the frame when a script loads it).</summary>
		public static Action levelBuilder;
		/// <summary>host: what each additively loaded scene adds.</summary>
		public static readonly Dictionary<string, Action> additiveScenes = new Dictionary<string, Action>();
		/// <summary>host: the addresses that OpenURL was given.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitCalled { get; internal set; }
		internal static bool isQuitting;

		public static int loadedLevel { get { return 0; } }
		public static int targetFrameRate { get; set; }

		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = Engine.inFrame ? index : -1;
			if (Engine.inFrame)
				return;
			Engine.Clear();
			Engine.BeginScene();
			levelBuilder?.Invoke();
			Engine.EndScene();
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			Action build;
			if (additiveScenes.TryGetValue(levelName, out build))
				build();
			else
				Engine.ReportError("Level '" + levelName + "' couldn't be loaded because it has not been added to the build settings.");
			return new AsyncOperation();
		}

		public static void OpenURL(string url) { openedURLs.Add(url); }
		public static void Quit() { quitCalled = true; }
	}

	public static class Debug
	{
		static readonly bool echo = Environment.GetEnvironmentVariable("ENGINE_LOG") == "1";

		public static void Log(object message) { Log(message, null); }
		public static void Log(object message, Object context) { if (echo) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { LogWarning(message, null); }
		public static void LogWarning(object message, Object context) { if (echo) Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { LogError(message, null); }
		public static void LogError(object message, Object context) { Engine.ReportError(System.Convert.ToString(message)); }
	}

	public static class Physics
	{
		// Hits the enabled colliders on the masked layers, nearest first.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (GameObject g in Engine.AllObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
			{
				Collider c = g.GetComponent<Collider>();
				float hit;
				if (c != null && c.enabled && Hit(ray, c, out hit) && (hitInfo.collider == null || hit < nearest))
				{
					nearest = hit;
					hitInfo.collider = c;
					hitInfo.distance = hit;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Hit(Ray ray, Collider c, out float distance)
		{
			Vector3 center = c.transform.position, half = Vector3.Scale(c.transform.lossyScale, c.size) * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { center.x - Math.Abs(half.x), center.y - Math.Abs(half.y), center.z - Math.Abs(half.z) };
			float[] hi = { center.x + Math.Abs(half.x), center.y + Math.Abs(half.y), center.z + Math.Abs(half.z) };
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = Math.Max(near, 0f);
			return near <= far && far >= 0f;
		}
	}

	/// <summary>Keys kept in a file of the host's data folder; a missing key reads 0.</summary>
	internal sealed class PrefsFile
	{
		readonly string fileName;
		Dictionary<string, string> values;
		string loadedFrom;

		internal PrefsFile(string fileName) { this.fileName = fileName; }

		Dictionary<string, string> Values
		{
			get
			{
				string path = Engine.dataFolder == null ? null : Path.Combine(Engine.dataFolder, fileName);
				if (values == null || path != loadedFrom)
				{
					values = new Dictionary<string, string>();
					loadedFrom = path;
					if (path != null && File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		internal double Get(string key)
		{
			string text;
			return Values.TryGetValue(key, out text) ? double.Parse(text, CultureInfo.InvariantCulture) : 0.0;
		}

		internal void Set(string key, double value)
		{
			Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
			Save();
		}

		internal void Remove(string key)
		{
			Values.Remove(key);
			Save();
		}

		internal void Clear()
		{
			Values.Clear();
			Save();
		}

		internal void Save()
		{
			if (loadedFrom == null)
				return;
			Directory.CreateDirectory(Engine.dataFolder);
			File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly PrefsFile file = new PrefsFile("PlayerPrefs.txt");

		public static int GetInt(string key) { return (int)file.Get(key); }
		public static float GetFloat(string key) { return (float)file.Get(key); }
		public static void SetInt(string key, int value) { file.Set(key, value); }
		public static void SetFloat(string key, float value) { file.Set(key, value); }
		public static void DeleteAll() { file.Clear(); }
		public static void Save() { file.Save(); }
	}

	public static class GUILayout
	{
		internal static readonly Dictionary<GameObject, List<string>> drawn = new Dictionary<GameObject, List<string>>();
		internal static GameObject owner;

		/// <summary>host: the texts that the object's OnGUI drew in the last frame.</summary>
		public static IList<string> DrawnBy(GameObject g)
		{
			List<string> texts;
			return drawn.TryGetValue(g, out texts) ? texts : new List<string>();
		}

		static void Draw(string text)
		{
			if (!drawn.ContainsKey(owner))
				drawn[owner] = new List<string>();
			drawn[owner].Add(text);
		}

		public static void Label(string text) { Draw(text); }
		// Nothing presses an immediate-mode button here.
		public static bool Button(string text) { Draw("[" + text + "]"); return false; }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	// Editor-only drawing: nothing to draw here.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
