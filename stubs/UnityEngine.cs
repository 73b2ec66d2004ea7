// Stand-in for the Unity engine: only the members that the game's scripts call, doing for those
// calls what the engine does. There is no renderer, no sound device and no real input here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// every GameObject made and not destroyed
		internal static List<GameObject> scene = new List<GameObject>();

		// Copies the object with all its children and their components. A component field that
		// referenced an object inside the original points at its copy, as for prefabs.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject clone = Copy((GameObject)original, copies);
			foreach (Object copy in copies.Values.OfType<MonoBehaviour>())
			{
				foreach (FieldInfo field in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					Object value = field.GetValue(copy) as Object;
					if (value != null && copies.ContainsKey(value))
						field.SetValue(copy, copies[value]);
				}
			}
			clone.name = original.name + "(Clone)";
			// The rotation argument is ignored here, while Unity applies it to the clone.
			clone.transform.localPosition = position;
			return clone;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components.Where(item => item != original.transform))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copies).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		public static void DestroyImmediate(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			// Unlike Unity, an object destroyed here does not afterwards compare equal to null.
			gameObject.transform.SetParent(null, false);
			RemoveFromScene(gameObject);
		}

		static void RemoveFromScene(GameObject gameObject)
		{
			scene.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children)
			{
				RemoveFromScene(child.gameObject);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			// Only each object's own activeSelf is checked, so a component under an inactive
			// parent can still be found, which Unity does not do.
			return scene.Where(item => item.activeSelf).Select(item => item.GetComponent<T>()).FirstOrDefault(item => item != null);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			// a RectTransform takes the place of the plain Transform
			if (component is Transform)
			{
				components.Remove(transform);
				transform = component as Transform;
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// The object and all below it; inactive objects and what lies below them are skipped.
		public T[] GetComponentsInChildren<T>()
		{
			if (!activeSelf)
				return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		// Calls that method, public or not, on each component.
		public void SendMessage(string methodName)
		{
			// A method name that no component has is skipped silently here, while Unity by default
			// logs an error.
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(component, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform item = transform; item != null; item = item.parent)
			{
				T component = item.GetComponent<T>();
				if (component != null)
					return component;
			}
			return default(T);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 localPosition;

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// worldPositionStays is ignored and localPosition never changes, while Unity with true
		/// adjusts it to keep the world position.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (this.parent != null)
				this.parent.children.Remove(this);
			this.parent = parent;
			if (parent != null)
				parent.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3();
		public static readonly Vector3 forward = new Vector3 { z = 1f };
	}

	public struct Quaternion
	{
		public float angle;
		public Vector3 axis;

		public static readonly Quaternion identity = new Quaternion();

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion { angle = angle, axis = axis };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static readonly Color white = new Color(1f, 1f, 1f, 1f);
	}

	public static class Input
	{
		// the key that the host reports released in the current frame
		public static string keyUp;

		public static bool GetKeyUp(string name)
		{
			return name == keyUp;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public class AudioClip : Object
	{
	}

	// There is no sound device: the clip is named on the console instead.
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class HideInInspectorAttribute : Attribute
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}
