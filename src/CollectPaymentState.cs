/*
 * A staff state that walks to the guest in the staff's InteractionTarget and, on arrival, calls
 * Pay on that guest's WaitToPayState, clears the target and finishes. The cast in CollectPayment
 * depends on IsAvailable having seen a WaitToPayState.
 */
using UnityEngine;

public class CollectPaymentState : State
{
    private Staff _staff; 

    public CollectPaymentState()
    {

    }

    private void Start()
    {
        // Parent is the Agent on this same GameObject, so this finds the same Staff as
        // Parent.GetComponent.
        _staff = GetComponent<Staff>();
    }

    private void Update()
    {
    }

    protected override void StartState()
    {
        Debug.Log("CollectPaymentState");
        Parent.MoveTo(_staff.InteractionTarget.transform);
        Parent.OnPathEnded += CollectPayment;
    }

    protected override void RunState()
    {
        
    }

    protected override void EndState()
    {
       
    }

    private void CollectPayment()
    {
        var state = _staff.InteractionTarget.GetComponent<Agent>().AIState as WaitToPayState;
        state.Pay();
        _staff.InteractionTarget = null;
        Finish();
        Parent.OnPathEnded -= CollectPayment;
    }

    public override bool IsAvailable()
    {
        if (_staff.InteractionTarget != null)
        {
            Guest guest = _staff.InteractionTarget.GetComponent<Guest>();

            if (guest != null)
            {
                return guest.AIState is WaitToPayState;
            }
        }
        return false;
    }

    public override bool IsCompleted()
    {        
        return base.IsCompleted();
    }

    public override void Interact(GameObject interactor)
    {
        
    }
}
