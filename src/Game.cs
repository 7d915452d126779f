/*
 * A scene-wide singleton. Awake collects the GameplayManagers present at that moment, and Update
 * fires the static OnUpdateAI event on a fixed interval rather than every frame. Managers created
 * after Awake are not in the list GetManager searches.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public static Game Instance;
	public static event UpdateAI OnUpdateAI;

	// Members
	private GameplayManager[] _managers;
	private float _nextAIUpdate;
	public float _aiUpdateDelay = 0.15f;
	
	private void Awake()
	{
		Instance = this;
		_managers = GameObject.FindObjectsOfType<GameplayManager>();
	}
	
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
		if(_nextAIUpdate <= Time.time)
		{
			if(OnUpdateAI != null)
			{
				OnUpdateAI();
			}
			// With the 0.15 s default, AI listeners run at most about six or seven times a second,
			// whatever the frame rate.
			_nextAIUpdate = Time.time + _aiUpdateDelay;
		}
	}
	
	public T GetManager<T>() where T : GameplayManager
	{
		for(int i = 0; i < _managers.Length; ++i)
		{
			// Types must match exactly, so a subclass of T is not returned. If several managers
			// share a type, the first in the array wins.
			if(_managers[i].GetType() == typeof(T))
			{
				return _managers[i] as T;
			}
		}
		return null;
	}
}
