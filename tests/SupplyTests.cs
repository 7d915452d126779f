/*
 * Checks the game clock, pausing, and the supply panel: buying, stacking, refusals, closing,
 * expiry and use. Slots prints each SupplySlot as "name amount shelf-life", or "-" when empty, in
 * FindObjectsOfType order, and the assertions read that order as front to back. Some tests set
 * TimeManager's _ratio to 3600 so that game hours pass in real seconds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SupplyTests
{
	private static string Slots()
	{
		return string.Join(", ", Play.All<SupplySlot>().Select(s => s.Product == null ? "-" : s.Product.Name + " " + s.Amount + " " + s.ShelfLife));
	}

	[Fact]
	public void TheClockRunsAMinuteASecondTicksTheAIAndPausesNest()
	{
		int ticks = 0, hours = 0, days = 0;
		Play play = new Play();
		Game.OnUpdateAI += () => ++ticks;
		TimeManager.OnNewHour += () => ++hours;
		TimeManager.OnNewDay += () => ++days;
		TimeManager time = Play.Manager<TimeManager>();

		play.Do("wait 61");
		// After 61 s at a minute a second the clock reads 9:01, within two seconds.
		Assert.Equal(DateTime.Today.AddHours(9).AddMinutes(1), time.Date, TimeSpan.FromSeconds(2));
		// The AI ticks every 0.15 s, and each tick can run up to a frame late. This bounds the
		// count between 61 / (0.15 + FrameTime) and 61 / 0.15.
		Assert.InRange(ticks, 61 / (0.15 + Engine.FrameTime), 61 / 0.15);
		Assert.Equal(2, hours);
		Assert.Equal(1, days);

		// Two pauses nest. After one continue the clock stays still with timeScale 0, and only the
		// second continue resumes it.
		play.Do("press PauseButton", "press PauseButton", "wait 5");
		DateTime paused = time.Date;
		play.Do("press ContinueButton", "wait 5");
		Assert.Equal(paused, time.Date);
		Assert.Equal(0, Time.timeScale);
		play.Do("press ContinueButton", "wait 5");
		Assert.Equal(paused.AddMinutes(5), time.Date, TimeSpan.FromSeconds(4));
	}

	[Fact]
	public void AnOrderBuysAUnitIntoASlotStackingTheSameProductAndFreshness()
	{
		Play play = new Play().Do("wait 1");
		Assert.True(Play.Control<dfPanel>("SupplyPanel").IsVisible);
		Assert.Equal("Tomato", Play.Control<dfLabel>("Label").Text);
		Assert.Equal("2", Play.Control<dfLabel>("Price").Text);
		Assert.Equal("icon_tomato", Play.Control<dfSprite>("Icon").SpriteName);

		play.Do("press Order 1", "press Order 1", "press Order 2");
		// Two tomatoes at 2 and one cheese at 4 leave 500 - 8.
		Assert.Equal(500 - 2 - 2 - 4, Play.Manager<HotelManager>().Money);
		Assert.Equal(2, Play.Product("Tomato").TotalAmount);
		Assert.Equal("Tomato 2 24, Cheese 1 72, -, -, -", Slots());
		// After an hour of game time the old tomatoes have one hour less shelf life. The new
		// tomato's freshness differs, so it opens a slot of its own.
		play.Do("wait 60", "press Order 1");
		Assert.Equal("Tomato 2 23, Cheese 1 71, Tomato 1 24, -, -", Slots());
	}

	[Fact]
	public void AnOrderIsRefusedWithoutTheMoneyOrAFreeSlot()
	{
		Play play = new Play().Do("wait 1");
		HotelManager hotel = Play.Manager<HotelManager>();
		// Five coins are below the Fish price, so the order is refused.
		Editor.Set(hotel, "_money", 5);
		play.Do("press Order 4");
		Assert.Equal(5, hotel.Money);
		Assert.Equal(0, Play.Product("Fish").TotalAmount);

		Editor.Set(hotel, "_money", 500);
		// One of each product fills all five slots, at a total price of 14. An hour later a new
		// tomato cannot stack and finds no free slot.
		play.Do("press Order 1", "press Order 2", "press Order 3", "press Order 4", "press Order 5", "wait 60", "press Order 1");
		Assert.Equal(500 - 14, hotel.Money);
		Assert.Equal(1, Play.Product("Tomato").TotalAmount);
	}

	[Fact]
	public void ClosingHidesTheOrderButtonsUntilTheSuppliesComeAtEight()
	{
		Play play = new Play().Do("wait 1");
		Editor.Set(Play.Manager<TimeManager>(), "_ratio", 3600f);
		// Closing the supply panel hides the order buttons, and a press then buys nothing.
		play.Do("press CloseSupplyButton", "press Order 1");
		Assert.Equal(0, Play.Product("Tomato").TotalAmount);
		Assert.False(Play.Control<dfButton>("Order").IsVisible);

		// At an hour a second, 23 s is not yet enough; the supplies return one hour later.
		play.Do("wait 23");
		Assert.False(Play.Control<dfButton>("Order").IsVisible);
		play.Do("wait 1", "press Order 1");
		Assert.Equal(1, Play.Product("Tomato").TotalAmount);
	}

	[Fact]
	public void AnExpiredSlotBecomesWasteAndTheSlotsBehindMoveUp()
	{
		Play play = new Play().Do("wait 1", "press Order 3", "press Order 3", "press Order 1", "press Order 5");
		Editor.Set(Play.Manager<TimeManager>(), "_ratio", 3600f);
		play.Do("wait 5.5");
		// After five and a half hours Bread has one hour left, and Tomato has gone from 24 to 19.
		Assert.Equal("Bread 2 1, Tomato 1 19, Rice 1 235, -, -", Slots());

		play.Do("wait 1");
		// One more hour expires both bread units into waste, and the tomato and rice slots move to
		// the front.
		Assert.Equal(2, Play.Get<int>(Play.Manager<HotelManager>(), "_biologicalWaste"));
		Assert.Equal(0, Play.Product("Bread").TotalAmount);
		Assert.StartsWith("Tomato 1 ", Slots());
		Assert.Contains(", Rice 1 ", Slots());
	}

	[Fact]
	public void UsingAProductDrainsItsSlotsFrontToBack()
	{
		// The hour between tomatoes gives them different freshness, so they sit in two slots.
		Play play = new Play().Do("wait 1", "press Order 1", "wait 60", "press Order 1", "press Order 1", "press Order 2");
		Play.Manager<SupplyManager>().Use(Play.Product("Tomato"), 2);
		// Using two tomatoes takes the older single unit first, then one from the next slot. That
		// leaves one tomato at 24, which moves up to the front.
		Assert.Equal("Tomato 1 24, Cheese 1 72, -, -, -", Slots());
	}
}
