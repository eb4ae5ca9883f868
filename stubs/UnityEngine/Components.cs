// Stand-in for the Unity engine's built-in components and assets: Camera, colliders, renderers,
// materials, shaders, textures, TextMesh and fonts, audio, Animation and its clips, and Avatar.
// They hold the values the scripts set and read; nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float aspect = 1f;
		public float depth;
		public static Camera main
		{
			get
			{
				// Any camera tagged MainCamera counts here, even an inactive or disabled one,
				// whereas Unity's Camera.main takes only an enabled one.
				foreach (Component aComp in Engine.AllComponents()) if (aComp is Camera && aComp.tag == "MainCamera") return (Camera)aComp;
				return null;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Bounds here are the transform's position and lossy scale whatever the shape, so a
		/// BoxCollider's center and size change nothing, unlike Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 iCenter, Vector3 iSize) { center = iCenter; size = iSize; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Renderer : Component
	{
		/// <summary>Material slots of a renderer on placeholder art, whose mesh is unknown.</summary>
		public const int cPlaceholderSlots = 32;
		public bool enabled = true;
		Material[] mMaterials;
		Material[] Slots
		{
			get
			{
				if (mMaterials == null)
				{
					mMaterials = new Material[gameObject.IsPlaceholder ? cPlaceholderSlots : 1];
					for (int i = 0; i < mMaterials.Length; i++) mMaterials[i] = new Material((Shader)null);
				}
				return mMaterials;
			}
		}
		public Material material
		{
			get { return Slots.Length > 0 ? Slots[0] : null; }
			set { if (Slots.Length == 0) mMaterials = new Material[1]; mMaterials[0] = value; }
		}
		public Material[] materials { get { return Slots; } set { mMaterials = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Shader : Object
	{
		/// <summary>
		/// A shader of any name is found in this stub, whereas Unity returns null for a shader it
		/// lacks.
		/// </summary>
		public static Shader Find(string iName) { return new Shader { name = iName }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader iShader) { shader = iShader; }
		public Material(Material iOther) { shader = iOther.shader; color = iOther.color; mainTexture = iOther.mainTexture; name = iOther.name; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int iWidth, int iHeight) { width = iWidth; height = iHeight; }
	}

	public class TextAsset : Object
	{
		public string text;
		public byte[] bytes;
	}

	public class Font : Object
	{
		public delegate void FontTextureRebuildCallback();
		public Material material = new Material((Shader)null);
		public FontTextureRebuildCallback textureRebuildCallback;
		/// <summary>Every character asked for so far; nothing is rasterised.</summary>
		public string RequestedCharacters = string.Empty;
		public void RequestCharactersInTexture(string iCharacters) { RequestCharactersInTexture(iCharacters, 0, FontStyle.Normal); }
		public void RequestCharactersInTexture(string iCharacters, int iSize) { RequestCharactersInTexture(iCharacters, iSize, FontStyle.Normal); }
		public void RequestCharactersInTexture(string iCharacters, int iSize, FontStyle iStyle)
		{
			foreach (char aChar in iCharacters)
				if (RequestedCharacters.IndexOf(aChar) < 0) RequestedCharacters += aChar;
		}
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	/// <summary>A 3D text; the host's screen print shows its text. It brings its renderer.</summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1f;
		public Color color = Color.white;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Once playing, the source stays playing until Stop or Pause here, whereas in Unity a clip
		/// that does not loop ends by itself.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip iClip) { }
		public void PlayOneShot(AudioClip iClip, float iVolume) { }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public float length = 1f;
		public WrapMode wrapMode;
		public bool enabled;
	}

	/// <summary>Holds clip states by name; Play marks one as the playing clip.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		public string playing;
		public AnimationState this[string iName]
		{
			// An unknown name makes a new state here, whereas Unity returns null.
			get
			{
				AnimationState aState;
				if (!mStates.TryGetValue(iName, out aState)) mStates[iName] = aState = new AnimationState { name = iName, clip = new AnimationClip { name = iName } };
				return aState;
			}
		}
		public bool isPlaying { get { return playing != null; } }
		/// <summary>
		/// Starts nothing, unlike Unity's Play(), which plays the default clip.
		/// </summary>
		public bool Play() { return playing != null; }
		public bool Play(string iName) { playing = iName; this[iName].enabled = true; return true; }
		public void CrossFade(string iName) { Play(iName); }
		public void CrossFade(string iName, float iFade) { Play(iName); }
		public void Stop() { playing = null; }
		public void Stop(string iName) { if (playing == iName) playing = null; }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return mStates.Values.GetEnumerator(); }
	}

	public class Avatar : Object { }

	/// <summary>Adding the component adds the named ones first, when the object lacks them.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type mType;
		public RequireComponent(Type iType) { mType = iType; }
	}
}
