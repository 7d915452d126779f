/*
 * A guest state, available once the ordered meal is Delivered, that waits the meal's
 * ConsumptionTime in seconds through a coroutine and then finishes.
 */
using UnityEngine;
using System.Collections;

public class EatState : State
{
    Guest _guest;

    public EatState()
    {

    }

    private void Start()
    {
        _guest = Parent.GetComponent<Guest>();
    }

    private void Update()
    {
    }

    protected override void StartState()
    {
        Debug.Log("EatState");
        StartCoroutine(Eat());
    }

    protected override void RunState()
    {
        
    }

    private IEnumerator Eat()
    {
        yield return new WaitForSeconds(_guest.OrderedMeal.ConsumptionTime);
        // Finish only sets the flag; UpdateState hands over on a later AI update once a linked
        // state is available.
        Finish();
    }

    protected override void EndState()
    {
        
    }

    public override bool IsAvailable()
    {
        return _guest.OrderedMeal.Delivered;
    }

    public override bool IsCompleted()
    {
        return base.IsCompleted();
    }

    public override void Interact(GameObject interactor)
    {
        
    }
}
