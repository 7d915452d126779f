/*
 * The base for scene managers that Game collects and looks up by exact type. Its empty virtual
 * Unity callbacks let subclasses override them.
 */
using UnityEngine;

[System.Serializable]
public class GameplayManager : MonoBehaviour {

	public virtual void Awake()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
}
