// Stand-in for the Unity engine (colliders, renderers, animation, particles, camera, assets): they only keep their values
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Camera : Behaviour { }

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
		public float normalizedTime { get; set; }
	}

	// no clips here: a played animation ends with the frame it was started in
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		int playFrame = -1;
		public AnimationState this[string name]
		{
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(); return s; }
		}
		public bool isPlaying { get { return playFrame == Time.frameCount; } }
		public bool Play() { playFrame = Time.frameCount; return true; }
		public bool Play(string animation) { return Play(); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public bool emit { get; set; } = true;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal byte[] data;
	}

	public class Material : Object
	{
		/// <summary>
		/// Unity has no parameterless Material constructor, and Unity's copy constructor copies the
		/// shader and every property, not only the texture and colour as this stub does.
		/// </summary>
		public Material() { }
		public Material(Material source) { if (!(source is null)) { mainTexture = source.mainTexture; color = source.color; } }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
