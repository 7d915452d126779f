/*
 * Runs an in-game clock. Each unpaused frame adds deltaTime times _ratio seconds to the elapsed
 * total, so a ratio of 60 turns one real second into one game minute. The date is set to 8:00 on
 * the current real day plus that total. The static OnNewDay and OnNewHour events are raised when
 * the day of month or the hour changes. Pause requests are counted, and time and Time.timeScale
 * resume only when every Pause has a matching Continue.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TimeManager : GameplayManager
{
	[SerializeField]
	private float _ratio = 60; // how much the seconds value is multipled from standard time

	public static event NewTime OnNewDay;
	public static event NewTime OnNewHour;

	private float _timeElapsed;
	private DateTime _startDate;
	private DateTime _date;
	private int _paused;
	
	public float TimeElapsed{ get{ return _timeElapsed; } }
	public DateTime Date{ get{ return _date; } }
	
	public override void Awake()
	{
	}
	
	public override void Start ()
	{
		DateTime now = DateTime.Now;
		_startDate = new DateTime(now.Year, now.Month, now.Day, 8, 0 , 0);
	}
	
	public override void Update ()
	{
		if(!IsPaused())
		{
			
			_timeElapsed += _ratio * Time.deltaTime;
			int prevDay = _date.Day;
			int prevHour = _date.Hour;
			
			_date = _startDate.AddSeconds(_timeElapsed);
			if(prevDay != _date.Day)
			{
				SignalNewDay();
			}
			
			if(prevHour != _date.Hour)
			{
				SignalNewHour();
			}
		}
	}
	
	private void SignalNewDay()
	{
		if(OnNewDay != null)
		{
			OnNewDay();
		}
	}
	
	private void SignalNewHour()
	{
		if(OnNewHour != null)
		{
			OnNewHour();
		}	
	}
	
	public float GetDelta(float time)
	{
		return _timeElapsed - time;
	}

	public void Pause()
	{
		Pause(true);
	}

	public void Continue()
	{
		Pause(false);
	}

	public bool IsPaused()
	{
		return _paused > 0;
	}

	public void Pause(bool pause)
	{
		if(pause)
			_paused ++;
		else
			_paused --;
		
		if(IsPaused())
			Time.timeScale = 0;
		else
			Time.timeScale = 1;

	}
}
