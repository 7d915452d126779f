/*
 * A staff state that walks to the guest held in the staff's InteractionTarget, waits five seconds
 * on arrival, then issues that guest's order to the RestaurantManager and finishes. IsAvailable
 * offers it only while the target's Guest is in WaitForOrderState. The OnPathEnded handler
 * subscribed in StartState is removed only at the end of TakeOrder.
 */
using UnityEngine;
using System.Collections;

public class CollectOrderState : State
{
    private Staff _staff;
    private bool _takingOrder;

    public CollectOrderState()
    {

    }

    private void Start()
    {
        _staff = Parent.GetComponent<Staff>();
    }

    private void Update()
    {
    }

    protected override void StartState()
    {
        Debug.Log("CollectOrderState");
        // Arrival at the target guest triggers TalkToGuest.
        Parent.OnPathEnded += TalkToGuest;
        Parent.MoveTo(_staff.InteractionTarget.transform);
    }

    protected override void RunState()
    {
        
    }

    private void TalkToGuest()
    {
        StartCoroutine(TakeOrder());
    }

    private IEnumerator TakeOrder()
    {
        _takingOrder = true;
        // The guest is read from InteractionTarget after the five-second wait, not on arrival.
        yield return new WaitForSeconds(5);
        Guest guest = _staff.InteractionTarget.GetComponent<Guest>();
        Game.Instance.GetManager<RestaurantManager>().IssueOrder(guest);
        // Clearing the target keeps IsAvailable false until a new target is set.
        _staff.InteractionTarget = null;
        Parent.OnPathEnded -= TalkToGuest;
        guest.ForceAIFinish();
        Finish();
    }

    protected override void EndState()
    {
        
    }

    public override bool IsAvailable()
    {
        if (_staff.InteractionTarget != null)
        {
            Guest guest = _staff.InteractionTarget.GetComponent<Guest>();

            if (guest != null)
            {
                return guest.AIState is WaitForOrderState;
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
