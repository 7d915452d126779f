/*
 * An Agent subtype for staff members that carries their data record and a GameObject they are set
 * to interact with. Movement and state handling come from Agent unchanged.
 */
using UnityEngine;

public class Staff : Agent {
	
	#region Fields

	private StaffMemberData _data;
	private GameObject _interactionTarget;
	
	#endregion
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();
	}

	public GameObject InteractionTarget { get { return _interactionTarget; } set { _interactionTarget = value; } }
	public StaffMemberData Data { get { return _data; } set { _data = value; } }
}
