// Stand-in for the Unity engine: camera, light, renderer, physics, animator, gizmos and the
// inspector's attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// a perspective camera with a 60 degree field of view, at its transform
	public class Camera : Behaviour
	{
		static readonly float halfHeight = (float)Math.Tan(30 * Mathf.Deg2Rad);

		// the enabled camera tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.objects)
				{
					Camera camera = o.GetComponent<Camera>();
					if (o.activeSelf && o.tag == "MainCamera" && camera && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		// position.z is the distance in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float height = halfHeight * position.z;
			float width = height * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * width, (position.y / Screen.height * 2 - 1) * height, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.rotation.Inverse() * (position - transform.position);
			float height = halfHeight * local.z;
			float width = height * Screen.width / Screen.height;
			return new Vector3((local.x / width + 1) / 2 * Screen.width, (local.y / height + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			position.z = 1;
			return new Ray(transform.position, ScreenToWorldPoint(position) - transform.position);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	// texture offsets kept by property name
	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 value)
		{
			offsets[name] = value;
		}

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 value;
			offsets.TryGetValue(name, out value);
			return value;
		}
	}

	// after each frame's scripts, a body that is not kinematic moves by velocity x deltaTime
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	// keeps the parameters that the scripts set; clips are art and are not played
	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		HashSet<string> triggers = new HashSet<string>();

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			triggers.Remove(name);
		}

		// a trigger reads as a bool while it is set
		public bool GetBool(string name)
		{
			return triggers.Contains(name);
		}
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		// the distance along the ray to where it enters the box (0 from inside)
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0;
			float far = float.PositiveInfinity;
			bool crosses = Slab(ray.origin.x, ray.direction.x, center.x, size.x, ref near, ref far)
				&& Slab(ray.origin.y, ray.direction.y, center.y, size.y, ref near, ref far)
				&& Slab(ray.origin.z, ray.direction.z, center.z, size.z, ref near, ref far);
			distance = near;
			return crosses;
		}

		static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far)
		{
			float min = center - size / 2;
			float max = center + size / 2;
			if (Math.Abs(direction) < 1e-6f)
			{
				return origin >= min && origin <= max;
			}
			float t1 = (min - origin) / direction;
			float t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// the nearest active collider whose bounds the ray crosses within maxDistance
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject o in Engine.objects)
			{
				Collider collider = o.GetComponent<Collider>();
				float distance;
				if (o.activeSelf && collider && collider.bounds.IntersectRay(ray, out distance) && distance <= nearest)
				{
					nearest = distance;
					hitInfo.transform = o.transform;
				}
			}
			return hitInfo.transform;
		}
	}

	// keeps the lines drawn, from and to, for the start and the tests to read
	public static class Gizmos
	{
		public static Color color;
		public static List<Vector3[]> lines = new List<Vector3[]>();

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			lines.Add(new[] { from, to });
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
