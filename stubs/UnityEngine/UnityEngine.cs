// A plain stand-in for Unity's engine, which is not rebuilt here: only the members that the
// scripts and the example host call, doing the real math, and one member of its own, RunFrames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		readonly List<(IEnumerator routine, int dueFrame)> routines = new();

		// Runs at once up to the first yield; resumes after a WaitForSeconds, or on the next frame.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				int frames = routine.Current is WaitForSeconds wait ? (int)Math.Round(wait.seconds / Time.deltaTime) : 1;
				routines.Add((routine, Time.frame + Math.Max(frames, 1)));
			}
		}

		internal void ResumeDueCoroutines() {
			foreach (var due in routines.Where(r => r.dueFrame <= Time.frame).ToList()) {
				routines.Remove(due);
				StartCoroutine(due.routine);
			}
		}
	}

	public class GameObject {
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly List<GameObject> scene = new();
		public string name;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		readonly List<Component> components = new();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => scene.FirstOrDefault(o => o.activeSelf && o.name == name);

		// Reaches private methods too, and hands the value on converted to the parameter's type.
		public void SendMessage(string methodName, object value) {
			var receivers = components.OfType<MonoBehaviour>()
				.Select(b => (b, method: b.GetType().GetMethod(methodName, AnyInstance)))
				.Where(r => r.method != null).ToList();
			if (receivers.Count == 0)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			foreach (var (b, method) in receivers)
				method.Invoke(b, new[] { Convert.ChangeType(value, method.GetParameters()[0].ParameterType) });
		}

		/// <summary>
		/// The stand-in's own, not Unity's: runs frames at a fixed step of 1/60 s. Each frame calls,
		/// on each enabled MonoBehaviour of each active GameObject, Start once, then Update, then the
		/// coroutines that are due, then LateUpdate.
		/// </summary>
		public static void RunFrames(int count) {
			for (int i = 0; i < count; i++) {
				Time.frame++;
				var live = scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
				foreach (var b in live.Where(b => !b.started)) {
					b.started = true;
					Call(b, "Start");
				}
				live.ForEach(b => Call(b, "Update"));
				live.ForEach(b => b.ResumeDueCoroutines());
				live.ForEach(b => Call(b, "LateUpdate"));
			}
		}

		static void Call(MonoBehaviour b, string name) =>
			b.GetType().GetMethod(name, AnyInstance, Type.EmptyTypes)?.Invoke(b, null);
	}

	// Positions are world values; a parent does not move its children.
	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Quaternion rotation = new Quaternion(N.Quaternion.Identity);
		readonly List<Transform> children = new();

		public Vector3 eulerAngles => rotation.eulerAngles;

		public void SetParent(Transform parent) => parent.children.Add(this);

		public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;

		public void Rotate(Vector3 eulers) =>
			rotation = new Quaternion(rotation.q * N.Quaternion.CreateFromYawPitchRoll(eulers.y * Quaternion.Deg2Rad, eulers.x * Quaternion.Deg2Rad, eulers.z * Quaternion.Deg2Rad));

		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public enum Space { World }

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 Numerics => new N.Vector3(x, y, z);

		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.Numerics + b.Numerics);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.Numerics * f);

		// t is clamped to 0..1.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(N.Vector3.Lerp(a.Numerics, b.Numerics, Math.Clamp(t, 0f, 1f)));
		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.Numerics, b.Numerics);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		internal const float Deg2Rad = MathF.PI / 180;
		internal readonly N.Quaternion q;

		internal Quaternion(N.Quaternion q) => this.q = q;

		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Numerics), angle * Deg2Rad));

		// From the vector part and w of the difference, in double: precise for small angles too.
		public static float Angle(Quaternion a, Quaternion b) {
			var d = N.Quaternion.Conjugate(a.q) * b.q;
			double sin = Math.Sqrt((double)d.X * d.X + (double)d.Y * d.Y + (double)d.Z * d.Z);
			return (float)(2 * Math.Atan2(sin, Math.Abs(d.W)) * 180 / Math.PI);
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = Angle(from, to);
			return angle == 0 ? to : new Quaternion(N.Quaternion.Normalize(N.Quaternion.Slerp(from.q, to.q, Math.Min(1, maxDegreesDelta / angle))));
		}

		// Unity's order: z, then x, then y; each in 0..360.
		internal Vector3 eulerAngles {
			get {
				double x = q.X, y = q.Y, z = q.Z, w = q.W;
				return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time {
		internal static int frame;
		public static float deltaTime => 1f / 60;
		public static float time => frame / 60f;
	}

	public static class Random {
		static readonly System.Random random = new();
		// The upper bound is left out.
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Scenes are not written here: loading a level records its name.
	public static class Application {
		public static string loadedLevelName { get; private set; }
		public static void LoadLevel(string name) => loadedLevelName = name;
	}
}
