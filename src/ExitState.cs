/*
 * Walks the agent to the object named Despawner, becoming available once the agent reports
 * IsLeaving. It never completes, so only a linked state of strictly higher priority replaces it.
 */
using UnityEngine;

public class ExitState : State
{
    private Transform _exitMarker;
    private Agent _agent;

    public ExitState()
    {
        
    }
    private void Start()
    {
        _exitMarker = GameObject.Find("Despawner").transform;
        // _agent and Parent both come from this GameObject, so they are the same Agent.
        _agent = this.gameObject.GetComponent<Agent>() ;
    }

    private void Update()
    {
    }

    protected override void StartState()
    {
        Debug.Log("ExitRestaurantState");
        Parent.MoveTo(_exitMarker);
    }

    protected override void RunState()
    {
        
    }

    protected override void EndState()
    {
        
    }

    public override bool IsAvailable()
    {
        return _agent.IsLeaving();
    }

    public override bool IsCompleted()
    {
        return false;
    }

    public override void Interact(GameObject interactor)
    {
        
    }
}
