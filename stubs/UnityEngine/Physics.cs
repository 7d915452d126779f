// Stand-in for the Unity engine's colliders, physics queries, camera, renderer and navigation
// agent, not Unity itself: box colliders, straight-line paths and an orthographic camera only.
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;

		public abstract Bounds bounds { get; }
	}

	/// <summary>
	/// Axis aligned: the box follows the transform's position and ignores its rotation.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction)
		{
			return Engine.Components().OfType<Collider>().Any(c => c.bounds.IntersectRay(origin, direction));
		}
	}

	/// <summary>
	/// Orthographic: orthographicSize is half the height of the view in world units.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float pixelWidth = 800;
		public float pixelHeight = 600;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / pixelHeight;
			Quaternion r = transform.rotation;
			return transform.position
				+ r * new Vector3(1, 0, 0) * ((position.x - pixelWidth / 2) * unitsPerPixel)
				+ r * new Vector3(0, 1, 0) * ((position.y - pixelHeight / 2) * unitsPerPixel)
				+ r * new Vector3(0, 0, 1) * position.z;
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>
	/// Paths are straight lines, found at once. The agent walks its transform toward the destination
	/// at its speed while updatePosition is on, and halts stoppingDistance short of it.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		#region Fields
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updatePosition = true;
		public bool updateRotation = true;

		private Vector3 _destination;
		private Vector3 _velocity;
		private bool _hasPath;
		private bool _stopped;
		#endregion

		public Vector3 destination { get { return _destination; } }
		public Vector3 velocity { get { return _velocity; } }
		public bool hasPath { get { return _hasPath; } }
		public bool pathPending { get { return false; } }
		public float remainingDistance { get { return _hasPath ? Vector3.Distance(transform.position, _destination) : 0; } }

		public bool SetDestination(Vector3 target)
		{
			_destination = target;
			_hasPath = true;
			_stopped = false;
			return true;
		}

		public void Stop()
		{
			_stopped = true;
		}

		/// <summary>
		/// Brakes just inside the stopping distance; with none it lands on the destination.
		/// </summary>
		private void Update()
		{
			_velocity = Vector3.zero;
			float step = speed * Time.deltaTime, left = remainingDistance - stoppingDistance * 0.99f;
			if(_stopped || !updatePosition || left <= 0 || step <= 0)
			{
				return;
			}
			Vector3 from = transform.position;
			transform.position = step >= remainingDistance ? _destination : from + (_destination - from) * (System.Math.Min(step, left) / remainingDistance);
			_velocity = (transform.position - from) * (1 / Time.deltaTime);
		}
	}
}
