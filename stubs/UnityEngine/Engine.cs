// Stand-in for the Unity engine (not rebuilt here): the members only a host uses, which Unity
// itself does not have. The host (example/, tests/) plays the editor's part and runs the frames.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>The snapshot an AudioMixerSnapshot.TransitionTo moved to last.</summary>
		public static AudioMixerSnapshot Snapshot { get; internal set; }

		/// <summary>Registers a scene builder, in build order.</summary>
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Takes an object out of the scene: it gets no messages and Find skips it;
		/// Instantiate of it gives an active scene copy.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefabRoot = true;
			return go;
		}

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines, Invokes, LateUpdate, destroys,
		/// then a pending scene load; then time moves one fixed step on.</summary>
		public static void Step()
		{
			RunFrame();
			Input.keysUp.Clear();
			frame++;
			now = frame * (double)Time.deltaTime;
		}

		/// <summary>Quits the running game (OnApplicationQuit, then every object destroyed) and
		/// forgets scenes, time and input.</summary>
		public static void Reset()
		{
			unloading = true;
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m && m.awoken) Send(m, "OnApplicationQuit", null);
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			unloading = false;
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			scenes.Clear();
			pendingLoad = null;
			frame = 0;
			now = 0;
			levelName = "";
			levelIndex = -1;
			Snapshot = null;
			Debug.lastRay = default(Ray);
			Input.axes.Clear();
			Input.keysUp.Clear();
			Input.mousePosition = Vector3.zero;
			Cursor.visible = true;
		}
	}

	public static partial class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		/// <summary>Host: the value GetAxis gives from now on.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// <summary>Host: the key is released during the next frame.</summary>
		public static void SetKeyUp(KeyCode key) { keysUp.Add(key); }
	}

	public static partial class Debug
	{
		/// <summary>Host: the last ray DrawRay drew (start and direction).</summary>
		public static Ray LastRay { get { return lastRay; } }
	}

	public partial class MovieTexture
	{
		/// <summary>Host: the movie's length in seconds.</summary>
		public void SetDuration(float seconds) { length = seconds; }
	}
}
