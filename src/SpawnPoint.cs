/*
 * Instantiates a template at this point's position and rotation. If auto-spawn is on, it does so
 * after random delays, but not during blocked hours. On each new hour it reads the time manager's
 * clock and blocks spawning outside the half-open range from start hour to end hour. It subscribes
 * to that static event in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour 
{
	#region Fields

	[SerializeField]
	private GameObject _template;

	[SerializeField]
	private bool _autoSpawn;

	[SerializeField]
	private int _minInstances = 1;
	
	[SerializeField]
	private int _maxInstances = 1;
	
	[SerializeField]
	private float _minDelay;

	[SerializeField]
	private float _maxDelay;

	[SerializeField]
	private int _startHour;

	[SerializeField]
	private int _endHour = 24;
	
	// Members
	private float _nextSpawn;
	/// <summary>
	/// Stays false until the first hour change, so spawning is open before then.
	/// </summary>
	private bool _timeBlock;
	
	#endregion
	
	private void Start()
	{
		TimeManager.OnNewHour += TestTimeBlock;
	}

	private void OnDestroy()
	{
		TimeManager.OnNewHour -= TestTimeBlock;
	}
	
	private void Update()
	{
		if(_autoSpawn && _nextSpawn <= Time.time)
		{
			Spawn();
			// The delay is rerolled after every attempt, including blocked or empty ones.
			_nextSpawn = Time.time + UnityEngine.Random.Range(_minDelay, _maxDelay);
		}
	}

	private void TestTimeBlock()
	{
		TimeManager tm = Game.Instance.GetManager<TimeManager>();
		// Example: start 8 and end 20 allow hours 8 through 19.
		if(tm.Date.Hour >= _startHour && tm.Date.Hour < _endHour)
		{
			_timeBlock = false;
		}
		else
		{
			_timeBlock = true;
		}
	}
	
	public GameObject Spawn()
	{
		if(_template != null && !_timeBlock)
		{
			// Integer Range excludes the max, so with both defaults at 1 the roll is 1. A zero
			// roll skips the spawn, and each call makes at most one object.
			int i = UnityEngine.Random.Range(_minInstances, _maxInstances);
			if(i > 0)
			{
				return GameObject.Instantiate(_template, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
			}
		}
		return null;
	}
}
