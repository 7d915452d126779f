using System.Linq;
using UnityEngine;
using Xunit;

public class GuestTests
{
	[Fact]
	public void AGuestSpawnsAndWalksIntoTheEntrance()
	{
		Play play = new Play().Do("wait 10");

		Guest guest = Assert.Single(Play.All<Guest>());
		Assert.IsType<WaitForSeatState>(guest.AIState);
		Assert.True(GameObject.Find("EntranceArea").GetComponent<Area>().IsInArea(guest.transform.position));
		Assert.Contains("SpawnState\nEnterRestaurantState\nWaitForSeatState", play.Log.Replace("\r", ""));
		Assert.DoesNotContain("Exception", play.Log);
	}
}
