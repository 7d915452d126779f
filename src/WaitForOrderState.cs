/*
 * A guest wait that shows a staff thought and loses satisfaction through WaitState until a staff
 * member interacts.
 */
using UnityEngine;

public class WaitForOrderState : WaitState
{
    private Staff _server;
    public WaitForOrderState()
    {

    }

    protected override void StartState()
    {
        base.StartState();
        Debug.Log("WaitForOrderState");
        GuestObj.ShowThought(true, "staff");
    }

    protected override void RunState()
    {
        base.RunState();
    }

    protected override void EndState()
    {
        GuestObj.ShowThought(false, string.Empty);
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
        _server = interactor.GetComponent<Staff>();
        if (_server != null)
        {
            GuestObj.OrderFood( );
            // After ordering, satisfaction stops dropping, but the state completes only when
            // Finish is called, since IsCompleted is the base flag.
            ProcessDelta = false;
        }
    }
}
