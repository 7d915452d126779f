using UnityEngine;

public class WaitForSeatState : WaitState
{
    public WaitForSeatState()
    {

    }

    protected override void StartState()
    {
        base.StartState();
        Debug.Log("WaitForSeatState");
    }

    protected override void RunState()
    {
        base.RunState();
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
        return base.IsCompleted();
    }

    public override void Interact(GameObject interactor)
    {
        // Only an interactor named Seat ends the wait, once the guest walks to that seat's marker.
        // A taken seat leaves the guest waiting.
        if (interactor.name == "Seat" && Parent.MoveTo(interactor.GetComponent <Marker >() ))
        {
            Finish();
        }
    }
}
