// Plain stand-in for the Unity engine, which does not run here: objects and components, the frame
// loop (Engine.Run) that calls Start, Update and coroutines, SendMessage for trigger messages, and
// devices (sound, animation, level loads) that only log what they do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			return scene.Find(o => o.active && o.name == name);
		}

		public virtual void SetActiveRecursively(bool state)
		{
			active = state;
		}

		public virtual T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public virtual Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		/// <summary>
		/// Calls the method on this object's scripts, public or private, with value when it takes
		/// one; one that returns IEnumerator runs as a coroutine.
		/// </summary>
		public virtual void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.Call(methodName, value);
			}
		}

		public virtual Transform transform
		{
			get { return (Transform) GetComponent(typeof(Transform)); }
		}

		public virtual Renderer renderer
		{
			get { return (Renderer) GetComponent(typeof(Renderer)); }
		}

		public virtual ParticleEmitter particleEmitter
		{
			get { return (ParticleEmitter) GetComponent(typeof(ParticleEmitter)); }
		}

		public virtual Animation animation
		{
			get { return (Animation) GetComponent(typeof(Animation)); }
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public virtual Transform transform
		{
			get { return gameObject.transform; }
		}

		public virtual Light light
		{
			get { return (Light) GetComponent(typeof(Light)); }
		}

		public virtual Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		private List<(IEnumerator routine, float due)> routines = new List<(IEnumerator routine, float due)>();

		/// <summary>
		/// Runs to the first yield now; after a WaitForSeconds it goes on at the first frame that
		/// many seconds later.
		/// </summary>
		public virtual void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add((routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		internal void Resume()
		{
			foreach ((IEnumerator routine, float due) entry in routines.ToArray())
			{
				if (Time.time >= entry.due)
				{
					routines.Remove(entry);
					StartCoroutine(entry.routine);
				}
			}
		}

		internal void Call(string name, object value)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(m => m.Name == name);
			if (method != null && method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value }) is IEnumerator routine)
			{
				StartCoroutine(routine);
			}
		}
	}

	/// <summary>
	/// The frame loop: each frame of 1/60 s calls Start once, then Update, on the scripts of
	/// active objects, then resumes their coroutines that are due.
	/// </summary>
	public static class Engine
	{
		private static int frames;

		public static void Run(float seconds)
		{
			for (int n = (int) Math.Round(seconds * 60); n > 0; n--)
			{
				Time.deltaTime = 1f / 60;
				Time.time = ++frames / 60f;
				MonoBehaviour[] live = GameObject.scene.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
				foreach (MonoBehaviour behaviour in live)
				{
					if (!behaviour.started)
					{
						behaviour.started = true;
						behaviour.Call("Start", null);
					}
					behaviour.Call("Update", null);
				}
				foreach (MonoBehaviour behaviour in live)
				{
					behaviour.Resume();
				}
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// Ends the current scene; scenes are not part of this code, so the next one starts empty.
		/// </summary>
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			GameObject.scene.Clear();
			Debug.Log("LoadLevel " + index);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The art and sound are not in this code: gives a blank asset of the type, named by its path.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			Object asset = (Object) Activator.CreateInstance(type);
			asset.name = path;
			return asset;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Light : Component
	{
		public float intensity;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Camera : Component
	{
	}

	public class Collider : Component
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public virtual void Play()
		{
			Debug.Log("AudioSource.Play " + clip.name);
		}

		public virtual void PlayOneShot(AudioClip clip)
		{
			Debug.Log("AudioSource.PlayOneShot " + clip.name);
		}
	}

	public class Animation : Component
	{
		public virtual void Play()
		{
			Debug.Log("Animation.Play " + gameObject.name);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>
		/// Spherical interpolation along the shorter arc, t clamped to 0..1; nearly equal rotations
		/// are interpolated linearly, and the result is normalised.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0)
			{
				dot = -dot;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			float wa = 1 - t;
			float wb = t;
			if (dot < 0.9995f)
			{
				float angle = (float) Math.Acos(dot);
				wa = (float) (Math.Sin(wa * angle) / Math.Sin(angle));
				wb = (float) (Math.Sin(wb * angle) / Math.Sin(angle));
			}
			Quaternion q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float length = (float) Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	public static class Mathf
	{
		public const float PI = (float) Math.PI;

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static float Sin(float f)
		{
			return (float) Math.Sin(f);
		}

		public static float Cos(float f)
		{
			return (float) Math.Cos(f);
		}
	}
}
