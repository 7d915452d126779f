/*
 * Walks the agent into the area named EntranceArea and completes once its position lies inside it.
 * It is always available, and RunState reissues the move whenever the agent has stopped.
 */
using UnityEngine;

public class EnterRestaurantState : State
{
    private const float _minDistance = 2;
    private Area _entrance;

    public EnterRestaurantState()
    {
    }
    private void Start()
    {
        // The area is looked up by name once, so it must exist in the scene when Start runs.
        _entrance =  GameObject.Find( "EntranceArea").GetComponent< Area >() ;
    }

    private void Update()
    {
    }

    protected override void StartState()
    {
        Debug.Log("EnterRestaurantState");
        Parent.MoveTo(_entrance);
    }

    protected override void RunState()
    {
        if (!Parent.IsMoving())
        {
            Parent.MoveTo(_entrance);
        }
    }

    protected override void EndState()
    {
    }

    public override bool IsAvailable()
    {
        return true;
    }

    public override bool IsCompleted()
    {
        return _entrance.IsInArea(Parent.transform.position);
    }

    public override void Interact(GameObject interactor)
    {
    }
}
