/*
 * Moves a navigation-mesh character to a point, to a transform it keeps re-targeting each frame,
 * or to a marker with limited capacity, and raises OnPathEnded when it arrives. Update checks for
 * arrival only while _moving is set. On arrival it clears the target, stops the agent and turns
 * off position updates. Every public MoveTo overload goes through the private Vector3 overload,
 * which first releases any held marker, so a marker claimed here is held one at a time. An
 * optional serialized State is activated in Start and receives interactions and forced finishes.
 */
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
public class Agent : MonoBehaviour 
{
	[SerializeField]
	private State _state;

	// Members
	private Transform _target;
	private NavMeshAgent _nav;
	private bool _terminate;
	private bool _moving = true;
	private bool _leaving;
	private Marker _usedMarker;
	
	public event PathEnded OnPathEnded;
	
	// Awake is called after all objects are initialized so you can safely speak to other objects or query using eg. GameObject.FindWithTag
	protected virtual void Awake() 
	{
		_nav = gameObject.GetComponent<NavMeshAgent>();
	}
	
	// Use this for initialization
	protected virtual void Start() {
		if(_state != null)
		{
			_state.Activate();
		}
	}
	
	// Update is called once per frame
	protected virtual void Update () 
	{	
		if(_moving)
		{
			if(!_nav.pathPending && _nav.remainingDistance <= _nav.stoppingDistance)
			{

				// Being within stopping distance of the path end is not enough alone: the agent
				// must also have no path, be at rest, have no target, or be within stopping
				// distance of the target's current position.
				if(!_nav.hasPath || Mathf.Approximately(_nav.velocity.sqrMagnitude, 0f) || _target == null || Vector3.Distance(transform.position, _target.position) <= _nav.stoppingDistance)
				{
					_target = null;
					_nav.Stop();
					// Position updates stay off until the next MoveTo turns them back on.
					_nav.updatePosition = false;
					_moving = false;
					if(OnPathEnded != null)
					{
						OnPathEnded();
					}
				}
			}

			// Track target, since NavMesh does not do this automatically
			if(_target != null)
			{
				// Re-issues the destination every frame. MoveTo(Vector3) clears _target, and
				// MoveTo(Transform) then restores it.
				MoveTo(_target);
			}
		}
	}

	public void Terminate()
	{
		_terminate = true;
	}
	
	public float GetRemainingDistanceToTarget()
	{
		return _nav.remainingDistance;
	}
	
	public float GetDistanceToTarget()
	{
		// Needs a tracked target, but _target is null after arrival and after a move to a marker
		// or a plain position.
		return Vector3.Distance(transform.position, _target.position);
	}
	
	public bool IsCloseToTarget()
	{
		return _nav.remainingDistance <= _nav.stoppingDistance;
	}

	public bool MoveTo(Marker marker)
	{
		if(marker != null && marker.IsAvailable())
		{
			MoveTo(marker.Position);
			// The marker is claimed only after the move, because MoveTo(Vector3) releases whatever
			// marker was held before, possibly this same one.
			marker.Use();
			_usedMarker = marker;
			return true;
		}
		return false;
	}
	
	public bool MoveTo(Transform target)
	{
		if(target != null)
		{
			MoveTo(target.position);
			// This is set after the Vector3 call because that call clears _target. Swapping the
			// two lines would leave nothing to track.
			_target = target;
			return true;
		}
		return false;
	}
	
	private void MoveTo(Vector3 pos)
	{
		if(_usedMarker != null)
		{
			_usedMarker.Free();
			_usedMarker = null;
		}
		_target = null;
		_nav.updateRotation = false;
		_nav.updatePosition = true;
		_nav.SetDestination(pos);
		_moving = true;
	}
	
	public bool IsMoving()
	{
		return _moving;
	}

	public virtual void RunInteraction(GameObject interactor)
	{
		if(_state != null)
		{
			_state.Interact(interactor);
		}
	}
	
	public void ForceAIFinish()
	{
		if(_state != null)
		{
			_state.Finish();
		}
	}
	
	public void Leave()
	{
		_leaving = true;
	}

	public bool Terminated { get { return _terminate; } }
	
	public Vector3 Destination { get { return _nav.destination; } }

	public State AIState { get { return _state; } set { _state = value; } }

	public virtual bool IsLeaving() { return _leaving; }
}
