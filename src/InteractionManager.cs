/*
 * Runs a two-click interaction. The first clicked Interactor that can be a source becomes the
 * selection and gets a following marker. The next clicked one that can be a target receives the
 * interaction. Interactors report clicks through PushInteraction. Update counts every left click
 * as empty, and a push that selects or targets takes that count back, so only other clicks build
 * up toward clearing the selection.
 */
using UnityEngine;

[System.Serializable]
public class InteractionManager : GameplayManager {

	#region Fields

	public dfControl _selectionControl;
	public dfFollowObject _selectionFollower;

	private Interactor _selection;
	private Interactor _target;

	private int _emptyTouchdowns;
	[SerializeField]
	private int _maxEmptyTouchdowns = 2;
	#endregion
	
	public override void Awake()
	{
	}
	
	public override void Start()
	{
	}
	
	public override void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			HandleEmptyInteraction();
		}
	}

	private void HandleEmptyInteraction()
	{
		++_emptyTouchdowns;
		// With the default of 2, two clicks that select or target nothing clear the selection.
		if(_emptyTouchdowns >= _maxEmptyTouchdowns)
		{
			_emptyTouchdowns = 0;
			CancelSelection();
		}
	}

	public void PushInteraction(Interactor interactor)
	{
		if(_selection == null)
		{
			if(interactor.InteractionSource)
			{
				_selection = interactor;
				Debug.Log("Selected " + _selection.name);
				
				_selectionControl.IsVisible = true;
				_selectionFollower.attach = _selection.gameObject;
				_selectionFollower.enabled = true;

				--_emptyTouchdowns;
			}
		}
		else if(_target == null && interactor.InteractionTarget)
		{
			_target = interactor;
			Debug.Log("Targeted " + _target.name);
			--_emptyTouchdowns;
		}
		
		RunInteraction();
	}

	public void RunInteraction()
	{
		// Clicking the selected object again makes the target equal the selection, which just
		// cancels. This is also true when both are null, so a push that selects nothing clears the
		// marker.
		bool clicked = _selection == _target;
		if(_selection != null
		   && _target != null
		   && _selection != _target 
		   && !clicked)
		{
			Debug.Log("Run interaction for " + _target.name + " with " + _selection.name);
			// Both objects get RunInteraction through SendMessage, each receiving the other's
			// GameObject, so every component with that method name on either object runs.
			_target.SendMessage("RunInteraction", _selection.gameObject);
			_selection.SendMessage("RunInteraction", _target.gameObject);
			CancelSelection();
		}
		if(clicked)
		{
			CancelSelection();
		}
	}
	
	public void CancelSelection()
	{
		Debug.Log("Selection cleared");
		_selection = null;
		_target = null;
	
		_selectionControl.IsVisible = false;
		_selectionFollower.attach = null;
		_selectionFollower.enabled = false;
	}
}
