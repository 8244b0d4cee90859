// Stand-in for Unity's raycasts: the nearest active SphereCollider on a layer in the mask. There is
// no physics engine; a ray that starts inside a sphere does not hit it, as in Unity.
using System;

namespace UnityEngine
{
	public class SphereCollider : Component
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask (int value)
		{
			return new LayerMask { value = value };
		}
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Component c in EngineHost.ActiveComponents ()) {
				SphereCollider sphere = c as SphereCollider;
				if (sphere == null || (layerMask & 1 << sphere.gameObject.layer) == 0)
					continue;
				Vector3 fromCenter = origin - (sphere.transform.position + sphere.center);
				float b = Vector3.Dot (fromCenter, d);
				float c2 = Vector3.Dot (fromCenter, fromCenter) - sphere.radius * sphere.radius;
				float disc = b * b - c2;
				if (c2 <= 0 || disc < 0)
					continue;
				float t = -b - (float)Math.Sqrt (disc);
				if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
					hitInfo = new RaycastHit { transform = sphere.transform, distance = t };
			}
			return hitInfo.transform != null;
		}
	}
}
