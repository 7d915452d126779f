/*
 * A guest wait that shows a thought icon and loses satisfaction through WaitState until the
 * ordered meal is Delivered, which completes it.
 */
using UnityEngine;

public class WaitForFoodState : WaitState
{
    public WaitForFoodState()
    {

    }

    protected override void StartState()
    {
        base.StartState();
        Debug.Log("WaitForFoodState");
        GuestObj.ShowThought(true, "icon_091");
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
        return GuestObj.OrderedMeal.Delivered;
    }

    public override void Interact(GameObject interactor)
    {
        // Only an interactor named Pan passes the guest's meal to the RestaurantManager for
        // preparation; any other interactor is ignored.
        if (interactor.name == "Pan")
        {
            Game.Instance.GetManager<RestaurantManager>().SetMealToPrepare(GuestObj.OrderedMeal);
        }
    }
}
