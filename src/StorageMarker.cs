/*
 * A marker that also records which GameObjects hold its slots, in an array sized to the capacity
 * at Awake.
 */
using UnityEngine;

public class StorageMarker : Marker 
{

	private GameObject[] _userHandles;

	private void Awake()
	{
		// Capacity changes made after Awake do not resize this array.
		_userHandles = new GameObject[_capacity];
	}

	public void Use(GameObject user)
	{
		// The base Use runs first, so a handle is stored only when a slot was free.
		if(user != null && Use())
		{
			for(int i = 0; i < _capacity; ++i)
			{
				if(_userHandles[i] == null)
				{
					_userHandles[i] = user;
					break;
				}
			}
		}
	}

	public void Free(GameObject user)
	{
		if(user != null)
		{
			// Every slot holding this user is released, each with its own Free.
			for(int i = 0; i < _capacity; ++i)
			{
				if(_userHandles[i] == user)
				{
					_userHandles[i] = null;
					Free();
				}
			}
		}
	}

	public bool IsUsedBy(GameObject user)
	{
		for(int i = 0; i < _capacity; ++i)
		{
			// Passing null returns true whenever any slot is empty.
			if(_userHandles[i] == user)
			{
				return true;
			}
		}
		return false;
	}
	
	public GameObject[] Users { get { return _userHandles; } }
}
