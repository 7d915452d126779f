using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Area : Marker
{
	public Collider _collider;

	private void Awake()
	{
	}
	
	public bool IsInArea(Vector3 pos)
	{	
		return _collider.bounds.Contains(pos);
	}
	
	public override Vector3 GetRandomPosition ()
	{
		return new Vector3(UnityEngine.Random.Range(_collider.bounds.min.x, _collider.bounds.max.x),
		                   UnityEngine.Random.Range(_collider.bounds.min.y, _collider.bounds.max.y),
		                   this.transform.position.z);
	}
}
