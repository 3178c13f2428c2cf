// Stands in for the Unity engine's rendering and sound, as state only: nothing is drawn or
// heard. A played clip is written to the log so a run shows it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material()
		{
			colors["_Color"] = Color.white;
		}

		internal Material(Material original)
		{
			name = original.name;
			colors = new Dictionary<string, Color>(original.colors);
			textures = new Dictionary<string, Texture>(original.textures);
			offsets = new Dictionary<string, Vector2>(original.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string property)
		{
			Color c;
			return colors.TryGetValue(property, out c) ? c : new Color(0, 0, 0, 0);
		}

		public void SetColor(string property, Color c)
		{
			colors[property] = c;
		}

		public void SetTexture(string property, Texture texture)
		{
			textures[property] = texture;
		}

		/// <summary>Host API: what a renderer would show.</summary>
		public Texture GetTexture(string property)
		{
			Texture t;
			return textures.TryGetValue(property, out t) ? t : null;
		}

		public void SetTextureOffset(string property, Vector2 offset)
		{
			offsets[property] = offset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shown = new Material();

		/// <summary>
		/// Unity's getter first makes a per-renderer copy of a shared material; this stub returns
		/// the assigned object itself, so one material set on several renderers changes on all.
		/// </summary>
		public Material material { get { return shown; } set { shown = value; } }
		public Material[] materials { get { return new[] { shown }; } }
		/// <summary>
		/// Unity bounds the rendered mesh; here the box sits at the position, sized by absolute
		/// world scale, ignoring rotation.
		/// </summary>
		public Bounds bounds {
			get {
				Vector3 s = transform.WorldScale;
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		[System.NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if (!enabled || !gameObject.activeInHierarchy) {
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			playing = true;
			Heard(clip);
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Heard(clip);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Sound(clip, "a point " + position);
		}

		void Heard(AudioClip played)
		{
			if (!mute) {
				Sound(played, name);
			}
		}

		static void Sound(AudioClip played, string where)
		{
			if (played != null) {
				Debug.Log("[sound] " + played.name + " at " + where);
			}
		}
	}
}
