/*
 * An entry state that is always available and completed at once, so the first AI update hands over
 * to the highest-priority available linked state.
 */
using UnityEngine;

public class SpawnState : State
{
    public SpawnState()
    {
       
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    protected override void StartState()
    {
        Debug.Log("SpawnState");
    }

    protected override void RunState()
    {
        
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
        return true;
    }

    public override void Interact(GameObject interactor)
    {
        
    }
}
