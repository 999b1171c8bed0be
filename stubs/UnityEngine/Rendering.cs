// Stand-in for the Unity engine (not rebuilt here): renderers, materials, textures, cameras,
// particles, animation, layers, colliders and UI graphics. Nothing is drawn; they keep state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Rendering, animation and UI types here only hold fields; MovieTexture and Animation time
	/// their playback against Engine.now.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}
	public class Sprite : Object { }
	public class Texture : Object { }

	public partial class MovieTexture : Texture
	{
		float length;
		[NonSerialized] double end = -1;
		public float duration { get { return length; } }
		public bool isPlaying { get { return Engine.now < end; } }
		public void Play() { end = Engine.now + length; }
		public void Stop() { end = -1; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		[NonSerialized] public bool isPlaying;
		/// <summary>
		/// withChildren is ignored and nothing is emitted, whereas Unity also plays child particle
		/// systems when it is true.
		/// </summary>
		public void Play(bool withChildren = true) { isPlaying = true; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		[NonSerialized] string playing;
		[NonSerialized] double end;
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) { return clips.TryGetValue(name, out AnimationClip c) ? c : null; }
		public bool Play(string animation)
		{
			AnimationClip c = GetClip(animation);
			if (c == null) return false;
			playing = animation;
			end = Engine.now + c.length;
			return true;
		}
		public bool IsPlaying(string name)
		{
			return playing == name && (clips[name].wrapMode == WrapMode.Loop || Engine.now < end);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public float speed = 1;
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
		/// <summary>
		/// Does nothing here, whereas Unity sets the trigger parameter on the Animator.
		/// </summary>
		public void SetTrigger(string name) { }
	}

	public struct LayerMask
	{
		public int value;
		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }, layerName);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
