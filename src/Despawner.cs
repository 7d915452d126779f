/*
 * A trigger volume that marks entering agents as terminated and destroys any other entering object
 * outright.
 */
using UnityEngine;

public class Despawner : MonoBehaviour {
	private void OnTriggerEnter(Collider other)
	{
		Agent a = other.GetComponent<Agent>();
		if(a != null)
		{
			a.Terminate();
		}
		else
		{
			Destroy(other.gameObject);
		}
	}
}
