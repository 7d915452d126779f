/*
 * Checks the staff panel: the candidate listing, hiring, failed hires, firing and payday. The
 * StaffManager's private candidate list is read by reflection and compared with the labels.
 * Several tests set TimeManager's private _ratio to 3600, under which a game hour passes each real
 * second. Editor.Set also forces the hotel's money to just below a salary to test refusals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StaffTests
{
	private static List<StaffMemberData> Candidates()
	{
		return Play.Get<List<StaffMemberData>>(Play.Manager<StaffManager>(), "_potentialStaffMembers");
	}

	private static bool Shows(string button)
	{
		return Play.Control<dfButton>(button).IsVisible;
	}

	[Fact]
	public void AnEmptyListingItemShowsTheFirstCandidateAndNextWrapsAround()
	{
		// Seed 1 draws the most candidates, _maxPotentialStaffMembers.
		Play play = new Play(seed: 1).Do("wait 1");
		List<StaffMemberData> candidates = Candidates();
		// The seed's draw gives three candidates.
		Assert.Equal(3, candidates.Count);
		Assert.Equal("", Play.Control<dfLabel>("Name").Text);
		// Before any item is pressed, the name is empty and only Next is shown.
		Assert.True(Shows("NextButton") && !Shows("HireButton") && !Shows("FireButton") && !Shows("TrainButton"));

		// An empty listing item, here the third, starts at the first candidate.
		play.Do("press StaffListingItem 3");
		Assert.Equal(candidates[0].Name, Play.Control<dfLabel>("Name").Text);
		Assert.Equal(candidates[0].Salary.ToString(), Play.Control<dfLabel>("SalaryValue").Text);
		Assert.Equal(candidates[0].CookingSkill, Play.Control<dfProgressBar>("CookingLevel").Value);
		Assert.True(Shows("NextButton") && Shows("HireButton") && !Shows("FireButton"));
		// Next steps through the candidates and wraps from the last one back to the first.
		foreach(StaffMemberData next in new[] { candidates[1], candidates[2], candidates[0] })
		{
			play.Do("press NextButton");
			Assert.Equal(next.Name, Play.Control<dfLabel>("Name").Text);
		}
	}

	[Fact]
	public void HiringChargesTheSalaryAndTheMemberIdlesOnSiteUntilFired()
	{
		// The first item plus Next selects candidate 1.
		Play play = new Play(seed: 1).Do("wait 1", "press StaffListingItem", "press NextButton");
		StaffMemberData hired = Candidates()[1];
		int money = Play.Manager<HotelManager>().Money;
		play.Do("press HireButton", "wait 8");

		// The salary is charged at the moment of hiring.
		Assert.Equal(money - hired.Salary, Play.Manager<HotelManager>().Money);
		Assert.Equal(hired.Portrait, Play.Control<dfSprite>("Portrait", 2).SpriteName);
		Assert.True(Shows("TrainButton") && Shows("FireButton") && !Shows("HireButton") && !Shows("NextButton"));
		Staff staff = Assert.Single(Play.All<Staff>());
		Assert.Same(hired, staff.Data);
		Assert.IsType<IdleState>(staff.AIState);
		// Eight seconds give the new member time to walk into the staff area.
		Assert.True(Host.Named("StaffArea").GetComponent<Area>().IsInArea(staff.transform.position));

		play.Do("press StaffListingItem 2");
		Assert.Equal(Candidates()[0].Name, Play.Control<dfLabel>("Name").Text);
		// Firing empties the item's portrait and name, sends the member to ExitState, and destroys
		// them within 12 s.
		play.Do("press StaffListingItem", "press FireButton", "wait 1");
		Assert.Equal("portrait_empty", Play.Control<dfSprite>("Portrait", 2).SpriteName);
		Assert.Equal("", Play.Control<dfLabel>("Name").Text);
		Assert.IsType<ExitState>(staff.AIState);
		play.Do("wait 12");
		Assert.True(staff == null);
	}

	[Fact]
	public void HiringWithoutTheMoneyDoesNothing()
	{
		Play play = new Play(seed: 1).Do("wait 1", "press StaffListingItem");
		HotelManager hotel = Play.Manager<HotelManager>();
		// This leaves the hotel one coin short of the first salary.
		int money = Candidates()[0].Salary - 1;
		Editor.Set(hotel, "_money", money);

		play.Do("press HireButton", "wait 1");
		Assert.Empty(Play.All<Staff>());
		Assert.Equal(money, hotel.Money);
		Assert.True(Shows("HireButton"));
	}

	[Fact]
	public void AMemberHiredWhileTheStaffSpawnPointIsClosedCanBeFired()
	{
		Play play = new Play(seed: 1);
		// The spawn point closes at hour 9, and 1.5 s at an hour a second passes it, so the hire
		// never spawns. Firing must then still reset the item.
		Editor.Set(Host.Named("StaffSpawnPoint").GetComponent<SpawnPoint>(), "_endHour", 9);
		Editor.Set(Play.Manager<TimeManager>(), "_ratio", 3600f);
		play.Do("wait 1.5", "press StaffListingItem", "press HireButton");
		Assert.Empty(Play.All<Staff>());

		play.Do("press StaffListingItem", "press FireButton");
		Assert.Equal("portrait_empty", Play.Control<dfSprite>("Portrait", 2).SpriteName);
		Assert.DoesNotContain("Exception", play.Log);
	}

	[Fact]
	public void OnPaydayEachSalaryIsPaidAndMembersTheHotelCannotPayQuit()
	{
		Play play = new Play(seed: 1);
		Editor.Set(Play.Manager<TimeManager>(), "_ratio", 3600f);
		play.Do("wait 0.1", "press StaffListingItem", "press HireButton", "press StaffListingItem 2", "press HireButton");
		Staff[] staff = Play.All<Staff>();
		int salaries = staff.Sum(s => s.Data.Salary);
		// The money is one short of both salaries together, so only the first salary can be paid.
		Editor.Set(Play.Manager<HotelManager>(), "_money", salaries - 1);
		StaffMemberData[] candidates = Candidates().ToArray();

		// Within 17 s a payday passes. The first member is paid, the second quits, and the
		// candidate list is redrawn with none of the old candidates.
		play.Do("wait 17");
		// For salaries of 100 and 80, the 179 coins drop to 79.
		Assert.Equal(salaries - 1 - staff[0].Data.Salary, Play.Manager<HotelManager>().Money);
		Assert.False(staff[1].Data.Hired);
		Assert.Empty(Candidates().Intersect(candidates));
		play.Do("wait 12");
		// Only the member who quit is destroyed.
		Assert.True(staff[0] != null && staff[1] == null);
	}
}
