// Stand-in for Unity's camera, input and 2D physics: not Unity. An orthographic camera's maths, input that
// the host sets, and bodies that fly by their velocity under gravity; collisions and triggers are not
// detected here, the host sends them as messages.
using System;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject found = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy);
				return (object)found == null ? null : found.GetComponent<Camera>();
			}
		}

		float halfWidth => orthographicSize * Engine.screenWidth / Engine.screenHeight;

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2 * halfWidth, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / (2 * halfWidth) + 0.5f, (w.y - p.y) / (2 * orthographicSize) + 0.5f, w.z - p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Engine.screenWidth, s.y / Engine.screenHeight, s.z));
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static bool button;
		static bool buttonBefore;
		static Vector2[] touches = new Vector2[0];

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && Input.button && !buttonBefore;

		public static bool GetMouseButton(int button) => button == 0 && Input.button;

		internal static bool GetMouseButtonUp(int button) => button == 0 && !Input.button && buttonBefore;

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => new Touch { position = touches[index] };

		/// <summary>
		/// The host: the pointer at a screen point, with the button down or up.
		/// </summary>
		public static void SetMouse(Vector3 position, bool down)
		{
			mousePosition = position;
			button = down;
		}

		/// <summary>
		/// The host: the fingers held on the screen, none to lift them.
		/// </summary>
		public static void SetTouches(params Vector2[] points) => touches = points;

		internal static void EndFrame() => buttonBefore = button;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>
		/// Only the zero-length ray that src/ casts: the first active box collider that holds the point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (var obj in Engine.objects)
			{
				BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
				Vector3 centre = obj.transform.position;
				if (obj.activeInHierarchy && (object)box != null && Math.Abs(origin.x - centre.x) <= box.size.x / 2 && Math.Abs(origin.y - centre.y) <= box.size.y / 2)
					return new RaycastHit2D { collider = box };
			}
			return default;
		}

		/// <summary>
		/// One physics step: each simulated Dynamic body moves by its velocity under gravity, unless it
		/// rests on the ground with no velocity.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (var obj in Engine.objects.ToArray())
			{
				Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
				if ((object)body == null || !obj.activeInHierarchy || !body.simulated || body.bodyType != RigidbodyType2D.Dynamic) continue;
				if (body.resting && body.velocity.x == 0 && body.velocity.y == 0) continue;
				body.resting = false;
				body.velocity = new Vector2(body.velocity.x + gravity.x * dt, body.velocity.y + gravity.y * dt);
				obj.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
			}
		}
	}

	public class Collider2D : Component
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Vector2 relativeVelocity;
	}

	public enum RigidbodyType2D
	{
		Dynamic,
		Kinematic,
		Static
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool simulated = true;
		public RigidbodyType2D bodyType;

		/// <summary>
		/// The host: the body lies on the ground, and gravity leaves it there until it is given a velocity.
		/// </summary>
		public bool resting;

		public bool isKinematic
		{
			get => bodyType == RigidbodyType2D.Kinematic;
			set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
		}
	}
}
