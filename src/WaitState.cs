/*
 * Base for guest wait states: each AI update measures time since the last step through TimeManager
 * and, once at least _satisfactionChangeDelay has passed, applies _satisfactionDecrease to the
 * guest unless ProcessDelta is off.
 */
using UnityEngine;

public abstract class WaitState : State
{
    TimeManager _timeManager;
    Guest _guest;
    float _time;
    /// <summary>
    /// Negative by default, so each step lowers satisfaction by one.
    /// </summary>
    public int _satisfactionDecrease = -1;
    public float _satisfactionChangeDelay = 1;
    private bool _processDelta = true;

    protected WaitState()
    {

    }

    private void Start()
    {
        _timeManager = Game.Instance.GetManager<TimeManager>();
        _guest = gameObject.GetComponent<Guest>();
    }

    protected override void StartState()
    {
        _time = _timeManager.TimeElapsed;
    }

    protected override void RunState()
    {
        float delta = _timeManager.GetDelta(_time);

        if (delta >= _satisfactionChangeDelay)
        {
            // Keeping the overshoot holds steps on schedule: with delay 1 and delta 1.3, _time is
            // set 0.3 before now, so the next step comes 0.7 later.
            _time = _timeManager.TimeElapsed - (delta - _satisfactionChangeDelay);
            if (_processDelta)
            {
                _guest.ChangeSatisfaction(_satisfactionDecrease);
            }
        }
    }

    public bool ProcessDelta
    {
        get
        {
            return _processDelta;
        }
        set
        {
            _processDelta = value;
        }
    }


    public Guest GuestObj
    {
        get
        {
            return _guest;
        }
    }
}
