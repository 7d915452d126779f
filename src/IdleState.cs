/*
 * The staff fallback state: always available, it walks to the StaffArea and never completes, so a
 * linked state replaces it only with a strictly higher priority.
 */
using UnityEngine;

public class IdleState : State
{
    private Area _idleArea;
    private Staff _staff;

    public IdleState()
    {

    }

    private void Start()
    {
        _idleArea = GameObject.Find("StaffArea").GetComponent<Area>();
        _staff = Parent.GetComponent<Staff>();
    }

    private void Update()
    {
    }

    protected override void StartState()
    {
        Debug.Log("IdleState");
        Parent.MoveTo(_idleArea);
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
        return false;
    }

    public override void Interact(GameObject interactor)
    {
        // An interaction only records the interactor as the staff's target; the linked states test
        // it in IsAvailable on the next AI update.
        _staff.InteractionTarget = interactor;
    }
}
