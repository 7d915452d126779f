/*
 * A guest wait that shows a coin thought and loses satisfaction until CollectPaymentState calls
 * Pay on it.
 */
using UnityEngine;

public class WaitToPayState : WaitState
{
    private Staff _server;
    public WaitToPayState()
    {

    }

    protected override void StartState()
    {
        base.StartState();
        Debug.Log("WaitToPayState");
        GuestObj.ShowThought(true, "coin50");
    }

    protected override void RunState()
    {
        base.RunState();
    }

    protected override void EndState()
    {
        GuestObj.ShowThought(false, string.Empty);
    }

    public void Pay()
    {
        // Pay calls Leave, shows the meal price and adds it to the HotelManager money; it does not
        // call Finish, so this state is left only when a linked state of higher priority becomes
        // available.
        Guest guest = gameObject.GetComponent<Guest>();
        guest.Leave();
        guest.ShowPayment(guest.OrderedMeal.Price);
        Game.Instance.GetManager<HotelManager>().ChangeMoney(guest.OrderedMeal.Price);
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
    }
}
