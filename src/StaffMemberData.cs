/*
 * A plain data record for a staff member: display name, portrait and description strings, hire
 * status, salary, three skill ratings, and a link to the Staff character in the scene. Every
 * property is a simple read-write accessor with no checks, so any limits on skills or salary are
 * up to callers.
 */
using UnityEngine;

[System.Serializable]
public class StaffMemberData 
{

	#region Fields

	/// <summary>
	/// Links to the scene character, while Staff.Data links the other way.
	/// </summary>
	private Staff _character;
	private bool _hired;

	private string _name = string.Empty;
	private string _portrait = string.Empty;
	private string _description = string.Empty;
	
	private int _salary;

	private int _customerServiceSkill;
	private int _maintenanceSkill;
	private int _cookingSkill;
	
	#endregion
	
	#region Properties

	public Staff Character { get { return _character; } set { _character = value; } }
	public bool Hired { get { return _hired; } set { _hired = value; } }
	public string Name { get { return _name; } set { _name = value; } }
	public string Description { get { return _description; } set { _description = value; } }
	public string Portrait { get { return _portrait; } set { _portrait = value; } }
	public int Salary { get { return _salary; } set { _salary = value; } }
	public int CustomerServiceSkill { get { return _customerServiceSkill; } set { _customerServiceSkill = value; } }
	public int MaintenanceSkill { get { return _maintenanceSkill; } set { _maintenanceSkill = value; } }
	public int CookingSkill { get { return _cookingSkill; } set { _cookingSkill = value; } }
	
	#endregion

}
