/*
 * A marker whose positions come from its collider's world-space bounds. It tests whether a point
 * lies inside and picks random points within the box.
 */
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
		// x and z are random within the bounds, but y is fixed at the object's own height, so the
		// point lies on a flat slice of the box.
		return new Vector3(UnityEngine.Random.Range(_collider.bounds.min.x, _collider.bounds.max.x),
		                   this.transform.position.y,
		                   UnityEngine.Random.Range(_collider.bounds.min.z, _collider.bounds.max.z));
	}
}
