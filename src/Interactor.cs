/*
 * A clickable object that passes its mouse-down to the interaction manager and declares whether it
 * may act as a selection source, a target, or both. Data is an untyped slot for whatever callers
 * attach.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Interactor : MonoBehaviour 
{
	#region Fields

	[SerializeField]
	private bool _interactionTarget = true;

	[SerializeField]
	private bool _interactionSource = true;
	private object _data;
	#endregion

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
		Game.Instance.GetManager<InteractionManager>().PushInteraction(this);
	}

	/// <summary>
	/// An empty receiver for the manager's RunInteraction message.
	/// </summary>
	public void RunInteraction(GameObject interactor)
	{
	}

	public bool InteractionTarget { get { return _interactionTarget; } }
	public bool InteractionSource { get { return _interactionSource; } }
	public object Data { get { return _data; } set { _data = value; } }
}
