/*
 * Plays the scene and drives it with text steps (wait, click or point, followed by an object
 * name), then checks guests' AI states, positions and movement, GUI controls and the printed log.
 * Each test builds its own Play and keeps guests and controls in locals across steps, so later
 * asserts see the same objects change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuestTests
{
	[Fact]
	public void AGuestSpawnsAndWalksIntoTheEntrance()
	{
		Play play = new Play().Do("wait 0.5");
		Guest guest = Assert.Single(Play.All<Guest>());
		Assert.IsType<EnterRestaurantState>(guest.AIState);
		Assert.True(guest.IsMoving());

		play.Do("wait 9.5");
		Assert.IsType<WaitForSeatState>(guest.AIState);
		Assert.False(guest.IsMoving());
		Assert.True(Host.Named("EntranceArea").GetComponent<Area>().IsInArea(guest.transform.position));
		// Carriage returns are stripped so that the newline-joined state sequence matches whatever
		// line endings the log carries.
		Assert.Contains("SpawnState\nEnterRestaurantState\nWaitForSeatState", play.Log.Replace("\r", ""));
		Assert.DoesNotContain("Exception", play.Log);
	}

	[Fact]
	public void GuestsComeOnlyWithinTheOpeningHours()
	{
		Play play = new Play();
		Editor.Set(Play.Manager<TimeManager>(), "_ratio", 3600f);
		SpawnPoint spawnPoint = Host.Named("GuestSpawnPoint").GetComponent<SpawnPoint>();
		Editor.Set(spawnPoint, "_endHour", 9);
		Editor.Set(spawnPoint, "_minDelay", 0.25f);
		Editor.Set(spawnPoint, "_maxDelay", 0.5f);

		play.Do("wait 1.5");
		int spawned = Spawned(play);
		Assert.True(spawned >= 2);
		// The count must not change over the next 22 waited seconds and must rise within one more,
		// so spawning pauses and then resumes.
		play.Do("wait 22");
		Assert.Equal(spawned, Spawned(play));
		play.Do("wait 1");
		Assert.True(Spawned(play) > spawned);
	}

	private static int Spawned(Play play)
	{
		// Trim drops stray carriage returns and spaces, so each log line reading exactly
		// SpawnState counts once; a line with other text on it does not count.
		return play.Log.Split('\n').Count(line => line.Trim() == "SpawnState");
	}

	[Fact]
	public void AGuestFindingTheEntranceTakenWaitsOutsideUntilItIsFree()
	{
		Play play = new Play().Do("wait 35");
		Guest first = Play.Guest(1), second = Play.Guest(2);
		Assert.IsType<EnterRestaurantState>(second.AIState);
		// The second guest must not have left the spawn point while the first guest holds the
		// entrance.
		Assert.Equal(Host.Named("GuestSpawnPoint").transform.position, second.transform.position);

		play.Do("click Guest(Clone)", "click Seat", "wait 5");
		Assert.IsType<WaitForOrderState>(first.AIState);
		Assert.IsType<WaitForSeatState>(second.AIState);
	}

	[Fact]
	public void AGuestAndASeatClickedInEitherOrderSeatTheGuestOnAFreeSeatOnly()
	{
		Play play = new Play().Do("wait 5", "click Guest(Clone)", "click Seat 2", "wait 5");
		Guest first = Play.Guest();
		Assert.IsType<WaitForOrderState>(first.AIState);
		Assert.Equal(Host.Named("Seat", 2).transform.position, first.transform.position);
		Assert.True(Play.Control<dfSprite>("ThoughtBubble").IsVisible);
		Assert.Equal("staff", Play.Control<dfSprite>("ThoughtIcon").SpriteName);

		// This time the seat is clicked before the guest; Seat 2 is still taken by the first
		// guest, so the second guest must stay waiting in the entrance area.
		play.Do("wait 30", "click Seat 2", "click Guest(Clone) 2", "wait 5");
		Guest second = Play.Guest(2);
		Assert.IsType<WaitForSeatState>(second.AIState);
		Assert.True(Host.Named("EntranceArea").GetComponent<Area>().IsInArea(second.transform.position));

		play.Do("click Seat 3", "click Guest(Clone) 2", "wait 5");
		Assert.IsType<WaitForOrderState>(second.AIState);
		Assert.Equal(Host.Named("Seat", 3).transform.position, second.transform.position);
	}

	[Fact]
	public void ASelectionFollowsItsSourceAndIsClearedByClickingItAgainOrTwoEmptyClicks()
	{
		Play play = new Play().Do("wait 5", "click Guest(Clone)");
		dfSprite selection = Play.Control<dfSprite>("Selection");
		Assert.True(selection.IsVisible);
		Assert.Same(Play.Guest().gameObject, selection.GetComponent<dfFollowObject>().attach);

		play.Do("click Guest(Clone)");
		Assert.False(selection.IsVisible);

		// After reselecting, the first empty click leaves the selection shown and only the second
		// one hides it.
		play.Do("click Guest(Clone)", "click");
		Assert.True(selection.IsVisible);
		play.Do("click");
		Assert.False(selection.IsVisible);
	}

	[Fact]
	public void AWaitingGuestLosesPatienceAndWalksOutWithItsGui()
	{
		Play play = new Play().Do("wait 5", "point Guest(Clone)");
		Guest guest = Play.Guest();
		dfProgressBar bar = Play.Control<dfProgressBar>("SatisfactionBar");
		Assert.True(bar.IsVisible);
		play.Do("point Pan");
		Assert.False(bar.IsVisible);

		while(!(guest.AIState is ExitState))
		{
			play.Do("wait 1");
			// The expected colour follows the thresholds: for example, a satisfaction of -20 gives
			// yellow and -50 gives red.
			Assert.Equal(guest.Satisfaction <= -50 ? Color.red : guest.Satisfaction <= 0 ? Color.yellow : Color.green, bar.ProgressColor);
		}
		Assert.True(guest.Satisfaction <= -50);
		Assert.True(Play.Get<Marker>(guest, "_usedMarker") == null);

		play.Do("wait 10");
		// Both locals still hold their references, so these checks pass only through an == that
		// counts a destroyed object as null.
		Assert.True(guest == null);
		Assert.True(bar == null);
		Assert.Contains("DespawnState", play.Log);
	}
}
