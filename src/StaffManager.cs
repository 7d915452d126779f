/*
 * Generates a random pool of job candidates each new day. On the payment day it charges each hired
 * member's salary to the hotel's money and fires those it cannot pay. The detail slot shows one
 * member at a time, and PopulateStaffSlot records whoever it shows in _selectedStaffMember.
 * HireStaff, FireStaff and NextPotentialStaffMember act on that record, so a member must be shown
 * first. Hiring also spawns a character and links it to the member's data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class StaffManager : GameplayManager
{
	[SerializeField]
	private dfControl _guiStaffSlot;

	[SerializeField]
	private dfControl[] _guiStaffListingItems;

	[SerializeField]
	private string[] _potentialNames;

	[SerializeField]
	private string[] _potentialSurnames;

	[SerializeField]
	private string[] _potentialPortraits;

	[SerializeField]
	private string _emptyPortrait = string.Empty;

	[SerializeField]
	private int _skillMax; //maximum skill level

	[SerializeField]
	private int _pricePerSkillLevel; // used to determine salary based on skill level

	[SerializeField]
	private int _maxPotentialStaffMembers;

	[SerializeField]
	private int _paymentDay = 1;

	[SerializeField]
	private SpawnPoint _staffSpawnPoint; // location where the staff member should go when hired
	
	private List<StaffMemberData> _potentialStaffMembers = new List<StaffMemberData>();
	private List<StaffMemberData> _staffMembers = new List<StaffMemberData>();
	private StaffMemberData _selectedStaffMember;
	
	
	public override void Awake()
	{
		TimeManager.OnNewDay += DailyUpdate;
	}

	/// <summary>
	/// OnNewDay is static, so without unsubscribing it would keep calling DailyUpdate on this
	/// manager after it is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		TimeManager.OnNewDay -= DailyUpdate;
	}
	
	public override void Start ()
	{
		ResetPotentialStaffBank();
		RefreshStaffView();
	}
	
	public override void Update ()
	{
	}

	public void DailyUpdate()
	{
		// Date.Day is the day of the month, so with _paymentDay 1 salaries are paid once per
		// month, on each 1st.
		if(_paymentDay == Game.Instance.GetManager<TimeManager>().Date.Day)
		{
			DeductSalaries();
		}
		ResetPotentialStaffBank();
	}
	
	public void ResetPotentialStaffBank()
	{
		_potentialStaffMembers.Clear();
		// Integer Random.Range excludes its upper bound, so the +1 makes the maximum reachable: a
		// maximum of 3 gives one to three candidates.
		int newStaffCount = UnityEngine.Random.Range(1, _maxPotentialStaffMembers+1);
		for(int i=0; i<newStaffCount; i++)
		{
			_potentialStaffMembers.Add(GenerateStaffMember());
		}
	}
	
	public void HireStaff()
	{

		StaffMemberData staff = _selectedStaffMember;
		HotelManager hm = Game.Instance.GetManager<HotelManager>();
		// Hiring charges one salary up front; nothing changes if the hotel cannot afford it.
		if(hm.CanAfford(-staff.Salary))
		{
			hm.ChangeMoney(-staff.Salary);
			staff.Hired = true;
			_potentialStaffMembers.Remove(staff);
			_staffMembers.Add(staff);
			
			// RefreshStaffView selects the first hired member, so the new hire is shown again
			// afterwards to stay selected.
			RefreshStaffView();
			PopulateStaffSlot(staff);
			
			// spawn the new hire onsite
			GameObject staffMemberGO = _staffSpawnPoint.Spawn();
			if(staffMemberGO != null)
			{
				staffMemberGO.GetComponent<Staff>().Data = staff;
				staff.Character = staffMemberGO.GetComponent<Staff>();
			}
		}
	}
	
	public void FireStaff()
	{
		StaffMemberData staff = _selectedStaffMember;
		staff.Hired = false;
		PopulateStaffSlot(null);
		_staffMembers.Remove(staff);
		RefreshStaffView();

		// A member hired while the spawn point spawned nothing has no character on site.
		if(staff.Character != null)
			staff.Character.Leave();
	}

	public void SelectStaff()
	{
		for(int i=0; i<_guiStaffListingItems.Length; i++)
		{
			if(_guiStaffListingItems[i].ContainsFocus)
			{
				SelectStaff(i);
				return; // stop going through the rest of the guis that could possibly be seleted
			}
		}
	}
	
	public void NextPotentialStaffMember()
	{
		if(_selectedStaffMember != null)
		{
			for(int i=0; i<_potentialStaffMembers.Count; i++)
			{
				// Shows the candidate after the selected one, wrapping to the first, e.g. with
				// three candidates a selection at index 2 moves to 0; a hired selection matches no
				// candidate and stays.
				if(_potentialStaffMembers[i] == _selectedStaffMember)
				{
					i++;
					if(i>=_potentialStaffMembers.Count)
						i=0;
				
					PopulateStaffSlot(_potentialStaffMembers[i]);
					break;
				}	
			}
		}
	}

	private void DeductSalaries()
	{
		HotelManager hm = Game.Instance.GetManager<HotelManager>();
		List<int> forQuit = new List<int>();
		for(int i=0; i<_staffMembers.Count; i++)
		{
			if(hm.CanAfford(-_staffMembers[i].Salary))
				hm.ChangeMoney(-_staffMembers[i].Salary);
			else
				forQuit.Add(i);
		}

		// fire from the highest index down so the remaining indices stay valid
		for(int i=forQuit.Count-1; i>=0; i--)
		{
			// FireStaff acts on _selectedStaffMember, so each unpaid member is selected first, and
			// the selection is cleared afterwards instead of staying on the first remaining
			// member.
			_selectedStaffMember = _staffMembers[forQuit[i]];
			FireStaff();
			_selectedStaffMember = null;
		}
	}
	
	private void SelectStaff(int index)
	{
		// Listing items map by index to hired members; an item past the hired count shows the
		// first candidate instead, or nothing if there are none.
		if(index >= 0 && index < _staffMembers.Count)
		{
			PopulateStaffSlot(_staffMembers[index]);
		}else{
			PopulateStaffSlot(_potentialStaffMembers.Count > 0 ? _potentialStaffMembers[0] : null);
		}
	}
	
	private void RefreshStaffView()
	{
		PopulateStaffSlot(_staffMembers.Count > 0? _staffMembers[0] : null);
		PopulateStaffListing();
	}
	
	private StaffMemberData GenerateStaffMember()
	{
		StaffMemberData data = new StaffMemberData();
		data.Name = string.Format("{0} {1}", _potentialNames[UnityEngine.Random.Range(0, _potentialNames.Length)], _potentialSurnames[UnityEngine.Random.Range(0, _potentialSurnames.Length)]);
		data.Portrait = _potentialPortraits[UnityEngine.Random.Range(0, _potentialPortraits.Length)];
		data.Description = string.Empty;
		
		// Skills fall in 0 to _skillMax - 1 because the upper bound is excluded.
		data.CookingSkill = UnityEngine.Random.Range(0, _skillMax);
		data.CustomerServiceSkill = UnityEngine.Random.Range(0, _skillMax);
		data.MaintenanceSkill = UnityEngine.Random.Range(0, _skillMax);
		
		// Salary is the skill total times the price per level, e.g. skills 2, 1 and 3 at 10 each
		// give 60.
		data.Salary = data.CookingSkill * _pricePerSkillLevel + 
							data.CustomerServiceSkill * _pricePerSkillLevel + 
							data.MaintenanceSkill * _pricePerSkillLevel;
		return data;
	}
	

	private void PopulateStaffListing()
	{
		for(int i=0; i<_guiStaffListingItems.Length; i++)
		{
			dfSprite portrait = _guiStaffListingItems[i].Find("Portrait") as dfSprite;
			if(_staffMembers.Count > i)
			{
				portrait.SpriteName = _staffMembers[i].Portrait; 
			}else{
				portrait.SpriteName = _emptyPortrait;
			}
		}
	}
	
	private void PopulateStaffSlot(StaffMemberData data)
	{		
		// Without a detail slot the selection is not updated either, so hire and fire keep acting
		// on the previous member.
		if(_guiStaffSlot != null)
		{
			_selectedStaffMember = data;
			
			(_guiStaffSlot.Find("Name") as dfLabel).Text = data == null? string.Empty : data.Name;
			(_guiStaffSlot.Find("Bio") as dfLabel).Text = data == null? string.Empty: data.Description;
			(_guiStaffSlot.Find("Portrait") as dfSprite).SpriteName = data == null? string.Empty : data.Portrait;
			(_guiStaffSlot.Find("SalaryValue") as dfLabel).Text = data==null?string.Empty: data.Salary.ToString();
	
			(_guiStaffSlot.Find("CustomerServiceLevel") as dfProgressBar).Value = data == null? 0 : data.CustomerServiceSkill;
			(_guiStaffSlot.Find("MaintenanceLevel") as dfProgressBar).Value = data == null? 0 : data.MaintenanceSkill;
			(_guiStaffSlot.Find("CookingLevel") as dfProgressBar).Value = data == null? 0 : data.CookingSkill;
			
			// A hired member shows Train and Fire, a candidate shows Hire and Next, and an empty
			// slot shows only Next.
			_guiStaffSlot.Find("TrainButton").IsVisible = data != null && data.Hired;
			_guiStaffSlot.Find("FireButton").IsVisible = data != null && data.Hired;
			_guiStaffSlot.Find("HireButton").IsVisible = data != null && !data.Hired;
			_guiStaffSlot.Find("NextButton").IsVisible = data == null || !data.Hired;
		}
	}

}
