/*
 * A staff state in two legs: walk to the meal pick-up held in InteractionTarget and take the meal,
 * then carry it to the ordering guest and mark it delivered. Each leg runs from an OnPathEnded
 * handler that unsubscribes itself, and _meal carries the meal between them. A meal whose guest is
 * gone or leaving is wasted, and the state finishes after the first leg.
 */
using UnityEngine;

public class ServeFoodState : State
{
    Staff _staff;
    Meal _meal;

    public ServeFoodState()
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
        Debug.Log("ServeFoodState");
        Parent.OnPathEnded += GrabFood;
        Parent.MoveTo(_staff.InteractionTarget.transform);
    }

    protected override void RunState()
    {
    }

    private void GrabFood()
    {
        Interactor interactor = _staff.InteractionTarget.GetComponent<Interactor>();
        // IsAvailable already required Data to be a Meal when this state was chosen.
        var meal = interactor.Data as Meal; 
        // Taking the meal frees its pick-up spot and destroys the object, whether or not it is wasted.
        Game.Instance.GetManager<RestaurantManager>().TakeMeal(interactor, _staff.GetComponent<Interactor>());

        if (meal.OrderingGuest == null || meal.OrderingGuest.IsLeaving())
        {
            Finish();
            meal.Waste();
            _staff.GetComponent<Interactor>().Data = null;
        }
        else
        {
            _meal = meal;
            Parent.MoveTo(_meal.OrderingGuest.transform);
            // The next path end, at the guest, runs ServeFood.
            Parent.OnPathEnded += ServeFood;
        }

        _staff.InteractionTarget = null;
        Parent.OnPathEnded -= GrabFood;
    }

    private void ServeFood()
    {
        Parent.OnPathEnded -= ServeFood;
        // Setting Delivered is what completes WaitForFoodState and makes EatState available for
        // the guest.
        _meal.OrderingGuest.ForceAIFinish();
        _meal.OrderingGuest.OrderedMeal.Delivered = true;
        Finish();
        Destroy(_staff.InteractionTarget);
        _staff.InteractionTarget = null;
        // Clearing the staff Interactor's Data drops the carried meal.
        _staff.GetComponent<Interactor>().Data = null;
    }

    protected override void EndState()
    {

    }

    public override bool IsAvailable()
    {
        if (_staff.InteractionTarget != null)
        {
            Interactor interactor = _staff.InteractionTarget.GetComponent<Interactor>();

            if (interactor != null)
            {
                return interactor.Data is Meal;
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
