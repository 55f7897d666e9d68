// Stand-in for UnityEngine's Renderer, Material, TextMesh, Collider, AudioSource, AudioClip and Camera: not
// Unity, only the members that the scripts of src/ and the start call. Nothing is drawn or heard.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		public Material material = new Material();

		internal override Component Clone()
		{
			var copy = (Renderer)base.Clone();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class Material
	{
		public Color color = Color.white;

		internal Material()
		{
		}
	}

	public class TextMesh : Component
	{
		public string text;

		public float characterSize = 1;
	}

	//A unit box, scaled by the object's lossyScale and turned by its rotation (Player.Triggers).
	public class Collider : Component
	{
	}

	//Plays for its clip's length of game time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float pitch = 1;

		bool playing;
		float startTime;

		public bool isPlaying => playing && clip != null && time < clip.length;

		public float time => Time.time - startTime;

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}

	//An orthographic camera; Camera.main is the level's "Main Camera".
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => (Camera)GameObject.Find("Main Camera")?.GetComponent(typeof(Camera));

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var up = (position.y / Screen.height * 2 - 1) * orthographicSize;
			var right = (position.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height;
			return transform.position + transform.rotation * new Vector3(right, up, position.z);
		}
	}
}
