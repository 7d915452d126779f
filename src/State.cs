/*
 * Base for agent AI states, each a component on the agent's GameObject. The active state
 * subscribes UpdateState to Game.OnUpdateAI; each tick runs RunState, picks the available linked
 * state with the highest priority and decides whether to switch. Activate starts the first state,
 * and each EnterState sets the parent's AIState so other code can see which state is active.
 */
using UnityEngine;

public abstract class State : MonoBehaviour
{
    public State[] _linkedStates;
    public int _priority;

    private Agent _parent;
    private bool _finished;

    protected abstract void RunState();

    protected abstract void StartState();

    protected abstract void EndState();

    public abstract bool IsAvailable();

    public abstract void Interact(GameObject interactor);

    protected State()
    {                
    }

    private void Awake()
    {
        _parent = gameObject.GetComponent<Agent>();
    }

    public void Activate()
    {
        EnterState();
    }

    private void EnterState()
    {
        _finished = false;
        _parent.AIState = this;
        Game.OnUpdateAI += UpdateState;
        StartState();
    }

    private void ExitState()
    {
        Game.OnUpdateAI -= UpdateState;
        EndState();
    }

    private void UpdateState()
    {
        RunState();

        State availableState = null;

        for(int i = 0; i < _linkedStates.Length; i++)
        {
            if (_linkedStates[i].IsAvailable())
            {
                // With <=, a later linked state wins a tie: for two states of priority 2, the
                // second is kept.
                if (availableState == null || availableState.Priority <= _linkedStates[i].Priority)
                {
                    availableState = _linkedStates[i];
                }
            }
        }

        // A completed state hands over even to a lower-priority state, and waits while none is
        // available. An unfinished one yields only to a strictly higher priority.
        if (IsCompleted() && (availableState != null || Parent.Terminated))
        {
            ExitState();

            // On a terminated parent no state follows, so no state remains subscribed to AI
            // updates.
            if (!Parent.Terminated)
            {
                availableState.EnterState();
            }
        }
        else if (availableState != null )
        {
            if(availableState.Priority > _priority)
            {
                ExitState();
             availableState.EnterState();
            }
        }
    }

    public void Finish()
    {
        // Finish only flags completion; any switch happens in the next UpdateState.
        _finished = true;
    }

    public virtual bool IsCompleted()
    {
        return _finished;
    }

    public int Priority
    {
        get
        {
            return _priority;
        }
    }

    public Agent Parent
    {
        get
        {
            return _parent;
        }
    }
}
