/*
 * A scene point that a limited number of users can claim at once. Use claims a slot if one is
 * free, and Free releases one.
 */
using UnityEngine;

public class Marker : MonoBehaviour 
{
	#region Fields

	private int _users;
	public int _capacity = 1;

	#endregion

	public bool IsAvailable() { return _capacity > _users; }

	public bool Use()
	{
		if(IsAvailable())
		{
			++_users;
			return true;
		}
		return false;
	}

	public void Free()
	{
		// There is no check against zero, so each Free must match an earlier successful Use.
		--_users;
	}
	
	public virtual Vector3 GetRandomPosition()
	{
		return Position;
	}

	public Vector3 Position { get { return gameObject.transform.position; } }
	public Quaternion Rotation { get { return gameObject.transform.rotation; } }
}
