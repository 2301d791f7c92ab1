// Stand-in for the Unity engine's built-in components (UnityEngine: renderers, Sprite, Animator, colliders, Camera, ParticleSystem; UnityEngine.AI.NavMeshAgent), written for this project's scripts; they keep what is set and draw nothing.

namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		// setter: stand-in only (a placeholder sprite's size)
		public Bounds bounds { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public override Bounds bounds => new Bounds(transform.position, sprite != null ? Vector3.Scale(sprite.bounds.size, transform.localScale) : Vector3.zero);
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];

		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;

		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) => points[index];

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}

	public sealed class ParticleSystem : Component { }

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) => name == state;
	}

	// The last trigger set is the current state.
	public class Animator : Behaviour
	{
		string state;

		public void SetTrigger(string name) { state = name; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class Camera : Behaviour
	{
		// The first enabled camera on an active scene object.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		// Orthographic, one world unit per screen pixel, screen origin at world origin. A camera
		// turned 90 degrees about x looks straight down: screen x -> world x, screen y -> world z,
		// the given z -> world y. Any other camera looks along +z: x, y, z pass through.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.eulerAngles.x == 90f ? new Vector3(position.x, position.z, position.y) : position;
		}
	}
}

namespace UnityEngine.AI
{
	public sealed class NavMeshAgent : Behaviour { }
}
