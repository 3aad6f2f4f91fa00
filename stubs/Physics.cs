// Stand-in for the Unity engine's 2D physics: circles and axis-aligned boxes, one step of 1/60 s,
// only the members that the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public float mass = 1;

		public void AddForce(Vector2 force, ForceMode2D mode) {
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Physics2D.step);
		}
	}

	public class PhysicsMaterial2D : Object {
		public float bounciness;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>
	/// What each object of a pair that starts touching is told: the other collider and its transform.
	/// </summary>
	public class Collision2D {
		public Collider2D collider;
		public Transform transform;
	}

	public struct RaycastHit2D {
		public Vector2 point;
	}

	public static class Physics2D {
		internal const float step = 1f / 60;
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true) {
			if(ignore) {
				ignored.Add((collider1, collider2));
				ignored.Add((collider2, collider1));
			} else {
				ignored.Remove((collider1, collider2));
				ignored.Remove((collider2, collider1));
			}
		}

		/// <summary>
		/// Only the zero-length ray that the game casts: it hits the first collider, triggers too, that
		/// holds the point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			// The direction is ignored: this stub only asks whether an enabled collider holds the
			// origin, unlike Unity, which casts the ray from the origin along the direction
			// without end.
			bool isHit = Colliders().Any(c => Contains(c, origin));
			return new RaycastHit2D { point = isHit ? origin : Vector2.zero };
		}

		static IEnumerable<Collider2D> Colliders() {
			return Host.objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);
		}

		static bool Contains(Collider2D collider, Vector2 point) {
			Vector2 d = point - (Vector2)collider.transform.position;
			CircleCollider2D circle = collider as CircleCollider2D;
			if(circle != null) { return d.magnitude <= circle.radius; }
			Vector2 size = ((BoxCollider2D)collider).size;
			return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2;
		}

		/// <summary>
		/// Velocities, then positions; overlapping pairs are pushed apart and bounced along the normal,
		/// shared by inverse mass, and told when they start touching.
		/// </summary>
		internal static void Step() {
			foreach(Rigidbody2D body in Host.objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null)) {
				body.velocity += gravity * body.gravityScale * step;
				body.transform.position = (Vector2)body.transform.position + body.velocity * step;
			}
			Collider2D[] colliders = Colliders().Where(c => !c.isTrigger).ToArray();
			HashSet<(Collider2D, Collider2D)> wasTouching = touching;
			touching = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < colliders.Length; i++) {
				for(int j = i + 1; j < colliders.Length; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D bodyA = a.rigidbody2D, bodyB = b.rigidbody2D;
					float weightA = bodyA != null ? 1 / bodyA.mass : 0;
					float weightB = bodyB != null ? 1 / bodyB.mass : 0;
					if(a.gameObject == b.gameObject || weightA + weightB == 0 || ignored.Contains((a, b)) || !Overlap(a, b, out Vector2 normal, out float depth)) {
						continue;
					}
					float shareA = weightA / (weightA + weightB), shareB = weightB / (weightA + weightB);
					a.transform.position = (Vector2)a.transform.position - normal * (depth * shareA);
					b.transform.position = (Vector2)b.transform.position + normal * (depth * shareB);
					Vector2 relative = (bodyB != null ? bodyB.velocity : Vector2.zero) - (bodyA != null ? bodyA.velocity : Vector2.zero);
					float approach = relative.x * normal.x + relative.y * normal.y;
					if(approach < 0) {
						// Only the speed along the normal changes, with no friction along the
						// contact, unlike Unity, where colliders without a material still use its
						// default friction.
						float impulse = -(1 + Math.Max(Bounciness(a), Bounciness(b))) * approach;
						if(bodyA != null) { bodyA.velocity -= normal * (impulse * shareA); }
						if(bodyB != null) { bodyB.velocity += normal * (impulse * shareB); }
					}
					touching.Add((a, b));
					if(!wasTouching.Contains((a, b))) {
						a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b, transform = b.transform });
						b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a, transform = a.transform });
					}
				}
			}
		}

		static float Bounciness(Collider2D collider) {
			return collider.sharedMaterial != null ? collider.sharedMaterial.bounciness : 0;
		}

		/// <summary>
		/// The normal points from a to b. A circle whose centre is inside a box counts as its bounding
		/// square.
		/// </summary>
		static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out float depth) {
			CircleCollider2D circleA = a as CircleCollider2D, circleB = b as CircleCollider2D;
			Vector2 positionA = a.transform.position, positionB = b.transform.position;
			if(circleA != null && circleB == null) {
				bool isOverlapping = Overlap(b, a, out normal, out depth);
				normal = -normal;
				return isOverlapping;
			}
			if(circleA != null) {
				Vector2 d = positionB - positionA;
				normal = d.magnitude > 0 ? d.normalized : Vector2.up;
				depth = circleA.radius + circleB.radius - d.magnitude;
				return depth > 0;
			}
			Vector2 halfA = ((BoxCollider2D)a).size / 2;
			if(circleB != null) {
				Vector2 closest = new Vector2(Math.Clamp(positionB.x, positionA.x - halfA.x, positionA.x + halfA.x), Math.Clamp(positionB.y, positionA.y - halfA.y, positionA.y + halfA.y));
				Vector2 d = positionB - closest;
				if(d.magnitude > 0) {
					normal = d.normalized;
					depth = circleB.radius - d.magnitude;
					return depth > 0;
				}
			}
			Vector2 halfB = circleB != null ? new Vector2(circleB.radius, circleB.radius) : ((BoxCollider2D)b).size / 2;
			Vector2 offset = positionB - positionA;
			float depthX = halfA.x + halfB.x - Math.Abs(offset.x);
			float depthY = halfA.y + halfB.y - Math.Abs(offset.y);
			if(depthX < depthY) {
				normal = new Vector2(offset.x < 0 ? -1 : 1, 0);
				depth = depthX;
			} else {
				normal = new Vector2(0, offset.y < 0 ? -1 : 1);
				depth = depthY;
			}
			return depthX > 0 && depthY > 0;
		}
	}
}
