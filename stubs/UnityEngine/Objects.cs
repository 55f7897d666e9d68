// Stand-in for UnityEngine's Object, Component, Behaviour, MonoBehaviour, GameObject and Transform: not
// Unity, only the members that the scripts of src/ and the start call. Player.cs runs them as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;

		public virtual string name { get; set; }

		public override string ToString() => name + " (" + GetType().FullName + ")";

		//Copies a GameObject with its children and its components' fields, names it "<name>(Clone)" and wakes it.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied; a component original throws InvalidCastException,
			// where Unity copies its object and returns the copied component.
			var source = (GameObject)original;
			var copy = Copy(source, source.name + "(Clone)", position - source.transform.position);
			copy.transform.rotation = rotation;
			Player.Awake(copy);
			return copy;
		}

		static GameObject Copy(GameObject source, string name, Vector3 offset)
		{
			var copy = new GameObject(name);
			copy.transform.position = source.transform.position + offset;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var component in source.components)
			{
				var clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (var child in source.transform.children)
				Copy(child.gameObject, child.name, offset).transform.parent = copy.transform;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				Player.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Player.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public Transform transform => gameObject.transform;

		public Renderer renderer => gameObject.renderer;

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

		public Camera camera => (Camera)GetComponent(typeof(Camera));

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return gameObject.components.Where(type.IsInstanceOfType).ToArray();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Player.timers.Add(new Player.Timer { owner = this, method = methodName, frame = Player.frame, due = Time.time + time });
		}

		public void CancelInvoke()
		{
			Player.timers.RemoveAll(t => t.owner == this && t.method != null);
		}

		/// <summary>
		/// Returns nothing, unlike Unity's, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Player.Step(this, routine);
		}

		public void StartCoroutine_Auto(IEnumerator routine)
		{
			Player.Step(this, routine);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// Kept outside components, so GetComponent(typeof(Transform)) gives null, unlike Unity.
		/// </summary>
		public readonly Transform transform = new Transform();

		//Joins the loaded level; made before any level is loaded, it is an asset (a prefab).
		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			if (Player.objects != null)
				Player.objects.Add(this);
		}

		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.requiredComponent) == null)
					AddComponent(required.requiredComponent);
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		//Finds an object of the level by name, or by a path "A/B" from a top object A to its child B.
		public static GameObject Find(string name)
		{
			var names = name.Split('/');
			var found = Player.objects.FirstOrDefault(o => o.name == names[0] && (names.Length == 1 || o.transform.parent == null));
			for (var i = 1; i < names.Length && found != null; i++)
				found = found.transform.children.Select(c => c.gameObject).FirstOrDefault(c => c.name == names[i]);
			return found;
		}
	}

	//Moves and turns in the object's own axes; position and rotation are the world's.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// Each object keeps its own world position, so moving a parent leaves its children in
		/// place, unlike Unity, where they follow.
		/// </summary>
		public Vector3 position { get; set; }

		public Quaternion rotation { get; set; } = Quaternion.Euler(0, 0, 0);

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 lossyScale
		{
			get
			{
				if (parent == null)
					return localScale;
				var p = parent.lossyScale;
				return new Vector3(localScale.x * p.x, localScale.y * p.y, localScale.z * p.z);
			}
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				// The old parent keeps this child in its list and a null parent throws, unlike
				// Unity, which detaches the child.
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulerAngles)
		{
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}
	}
}
