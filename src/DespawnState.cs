/*
 * A terminal state that becomes available once the parent agent is Terminated, reports completed
 * at once, and destroys its GameObject when exited.
 */
using UnityEngine;

public class DespawnState : State
{
    public DespawnState()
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
        Debug.Log("DespawnState");
    }

    protected override void RunState()
    {
        
    }

    protected override void EndState()
    {
        Destroy(gameObject);
    }

    public override bool IsAvailable()
    {
        // UpdateState exits on a terminated parent without entering another state.
        return Parent.Terminated;
    }

    public override bool IsCompleted()
    {        
        return true;
    }

    public override void Interact(GameObject interactor)
    {
        
    }
}
