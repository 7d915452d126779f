/*
 * Drives a seeded restaurant scene through player commands to check the meal cycle. A hired waiter
 * takes a seated guest's order, the player stocks and cooks, a waiter carries the meal, and the
 * guest eats, pays and leaves. The helpers stack: Seated hires and seats, WaitingForFood adds the
 * order, and Cooked stocks and cooks on whatever Play it is handed, returning it so commands
 * chain. Row turns a product name into the 1-based row that the "Order n" and "Use n" commands
 * address. Results are read back through Play's static lookups over the live scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MealTests
{
	private static Play Seated()
	{
		// Seed 3 fixes the guest and its order; the first wait lets the hired member arrive and
		// the second lets the guest sit.
		return new Play(seed: 3).Do("press StaffListingItem", "press HireButton", "wait 5", "click Guest(Clone)", "click Seat", "wait 5");
	}

	private static Play WaitingForFood()
	{
		// The 12 seconds cover the order round trip, which AWaiterTakesTheOrderOfASeatedGuest
		// times at about 10 s, so the guest ends in WaitForFoodState.
		return Seated().Do("click Staff(Clone)", "click Guest(Clone)", "wait 12");
	}

	/// <summary>
	/// Stocks two of each product and cooks the guest's meal with everything reserved.
	/// </summary>
	private static Play Cooked(Play play)
	{
		// There is no wait between the two rounds, so each second unit stacks onto the first
		// unit's slot with the same freshness. The five slots then hold two of every product,
		// which is why the cooking test expects 2 - Quantity left.
		play.Do("press Order 1", "press Order 2", "press Order 3", "press Order 4", "press Order 5");
		play.Do("press Order 1", "press Order 2", "press Order 3", "press Order 4", "press Order 5", "click Pan", "click Guest(Clone)");
		// Use is pressed once per unit so that every ingredient is fully reserved before
		// CookButton; the one-second wait lets the cooking finish.
		foreach(SIngredient i in Play.Guest().OrderedMeal.MealRecipe.Ingredients)
		{
			play.Do(Enumerable.Repeat("press Use " + Row(i.Name), i.Quantity).ToArray());
		}
		return play.Do("press CookButton", "wait 1");
	}

	private static int Row(string product)
	{
		// FindIndex gives -1 for an unknown name, so such a product maps to row 0.
		return Play.Manager<RestaurantManager>().FoodProducts.ToList().FindIndex(p => p.Name == product) + 1;
	}

	[Fact]
	public void AWaiterTakesTheOrderOfASeatedGuest()
	{
		// The 0.2 s wait gives the waiter time to reach CollectOrderState.
		Play play = Seated().Do("click Staff(Clone)", "click Guest(Clone)", "wait 0.2");
		Guest guest = Play.Guest();
		Staff staff = Play.All<Staff>().Single();
		Assert.IsType<CollectOrderState>(staff.AIState);
		SIngredient[] recipe = guest.OrderedMeal.MealRecipe.Ingredients;
		Assert.InRange(recipe.Length, 1, 5);
		Assert.Equal(recipe.Length, recipe.Select(i => i.Name).Distinct().Count());
		// The price is twice the ingredient cost plus one. For example, two units of a product
		// priced 2 give 2 * (1 + 4) = 10.
		Assert.Equal(2 * (1 + recipe.Sum(i => Play.Product(i.Name).Price * i.Quantity)), guest.OrderedMeal.Price);

		play.Do("wait 5");
		Assert.IsType<WaitForOrderState>(guest.AIState);
		play.Do("wait 5");
		Assert.IsType<WaitForFoodState>(guest.AIState);
		Assert.Equal("icon_091", Play.Control<dfSprite>("ThoughtIcon").SpriteName);
		// The pending list is private, so it is read by reflection through Play.Get.
		Assert.Contains(guest.OrderedMeal, Play.Get<List<Meal>>(Play.Manager<RestaurantManager>(), "_pendingOrders"));
		play.Do("wait 0.2");
		Assert.IsType<IdleState>(staff.AIState);
	}

	[Fact]
	public void UseReservesOnlyWhatTheRecipeStillNeedsFromStock()
	{
		// Clicking the pan and then the guest opens the cook panel for that guest's order.
		Play play = WaitingForFood().Do("click Pan", "click Guest(Clone)");
		Assert.True(Play.Control<dfPanel>("CookPanel").IsVisible);
		SIngredient[] recipe = Play.Guest().OrderedMeal.MealRecipe.Ingredients;
		for(int i = 0; i < 5; ++i)
		{
			// Of the five recipe slots, exactly as many as the recipe has ingredients are shown.
			Assert.Equal(i < recipe.Length, Play.Control<dfPanel>("RecipeSlot", i + 1).IsVisible);
		}
		SIngredient first = recipe[0];
		FoodProduct needed = Play.Product(first.Name);
		// This picks the first product that the recipe does not contain.
		FoodProduct unneeded = Play.Manager<RestaurantManager>().FoodProducts.First(p => recipe.All(i => i.Name != p.Name));
		// Nothing is stocked yet, so Use reserves nothing.
		play.Do("press Use " + Row(first.Name));
		Assert.Equal(0, needed.AmountReserved);

		// This buys three units of the needed product and one of the unneeded product.
		play.Do("press Order " + Row(first.Name), "press Order " + Row(first.Name), "press Order " + Row(first.Name), "press Order " + Row(unneeded.Name));
		play.Do("press Use " + Row(unneeded.Name));
		Assert.Equal(0, unneeded.AmountReserved);
		dfControl slot = Play.Control<dfPanel>("RecipeSlot");
		Assert.Equal(needed.Icon, ((dfSprite)slot.Find("Icon")).SpriteName);
		play.Do("press Use " + Row(first.Name));
		Assert.Equal(1, needed.AmountReserved);
		// The slot's count shows how many units are still needed. After one reservation it reads
		// Quantity - 1.
		Assert.Equal((first.Quantity - 1).ToString(), ((dfLabel)slot.Find("Count")).Text);
		// Further presses stop reserving once the recipe is covered. With a Quantity of 2, three
		// presses reserve 2 and TotalAmount falls from 3 to 1.
		play.Do("press Use " + Row(first.Name), "press Use " + Row(first.Name));
		Assert.Equal(first.Quantity, needed.AmountReserved);
		Assert.Equal(3 - first.Quantity, needed.TotalAmount);
	}

	[Fact]
	public void CookingWithEverythingReservedUsesTheStockAndPutsTheMealOnAFreeSpot()
	{
		Play play = Cooked(WaitingForFood());
		Meal meal = Play.Guest().OrderedMeal;
		Assert.True(meal.Ready);
		Assert.False(Play.Control<dfPanel>("CookPanel").IsVisible);
		Assert.All(meal.MealRecipe.Ingredients, i => Assert.Equal(2 - i.Quantity, Play.Product(i.Name).TotalAmount));
		// The slots still sum to the products' totals, so cooking took the units out of the slots
		// as well.
		Assert.Equal(Play.All<SupplySlot>().Sum(s => s.Amount), Play.Manager<RestaurantManager>().FoodProducts.Sum(p => p.TotalAmount));
		GameObject dish = Host.Named("Meal(Clone)");
		Assert.Same(meal, dish.GetComponent<Interactor>().Data);
		// The dish carries the meal as its Interactor data and occupies the first pick-up spot.
		Assert.True(Play.All<StorageMarker>()[0].IsUsedBy(dish));
	}

	[Fact]
	public void CookingWithSomethingMissingReturnsTheReservations()
	{
		// Only row 1 (Tomato) is stocked, so the recipe cannot be completed. Cooking must then
		// hand back the reserved tomato instead of using it.
		Play play = WaitingForFood().Do("press Order 1", "press Order 1", "click Pan", "click Guest(Clone)", "press Use 1", "press CookButton", "wait 1");
		Assert.Equal(2, Play.Product("Tomato").TotalAmount);
		Assert.Equal(0, Play.Product("Tomato").AmountReserved);
		Assert.False(Play.Guest().OrderedMeal.Ready);
		Assert.Null(Host.Named("Meal(Clone)"));
	}

	[Fact]
	public void AReadyMealWaitsForAFreePickUpSpot()
	{
		Play play = WaitingForFood();
		// Placeholder objects fill spots 0 and 1, so the cooked meal has no spot to appear on.
		GameObject[] plates = { new GameObject("Plate"), new GameObject("Plate") };
		StorageMarker[] spots = Play.All<StorageMarker>();
		spots[0].Use(plates[0]);
		spots[1].Use(plates[1]);
		Cooked(play);
		Assert.Null(Host.Named("Meal(Clone)"));

		spots[1].Free(plates[1]);
		// After the spot is freed, the waiting meal takes it within a tenth of a second.
		play.Do("wait 0.1");
		Assert.True(spots[1].IsUsedBy(Host.Named("Meal(Clone)")));
	}

	/// <summary>
	/// Runs until the guest is in the given state, at most a minute.
	/// </summary>
	private static Play Until<T>(Play play) where T : State
	{
		// 600 steps of 0.1 s make the minute. The loop returns even if the state never comes, so
		// callers assert the state themselves.
		for(int i = 0; i < 600 && !(Play.Guest().AIState is T); ++i)
		{
			play.Do("wait 0.1");
		}
		return play;
	}

	[Fact]
	public void AWaiterCarriesTheMealToTheGuestWhoEatsThenWaitsToPay()
	{
		// Sending the waiter to the meal makes the waiter carry it to the guest.
		Play play = Until<EatState>(Cooked(WaitingForFood()).Do("click Staff(Clone)", "click Meal(Clone)"));
		Guest guest = Play.Guest();
		Assert.IsType<EatState>(guest.AIState);
		Assert.Null(Host.Named("Meal(Clone)"));
		Assert.True(Play.All<StorageMarker>()[0].IsAvailable());

		// Half a second before ConsumptionTime runs out the guest is still eating, and half a
		// second after it the guest waits to pay.
		play.Do("wait " + (guest.OrderedMeal.ConsumptionTime - 0.5f));
		Assert.IsType<EatState>(guest.AIState);
		play.Do("wait 1");
		Assert.IsType<WaitToPayState>(guest.AIState);
		Assert.Equal("coin50", Play.Control<dfSprite>("ThoughtIcon").SpriteName);
		Assert.IsType<IdleState>(Play.All<Staff>().Single().AIState);
	}

	[Fact]
	public void AWaiterCollectsThePaymentAndTheGuestLeavesFreeingItsSeat()
	{
		Play play = Until<WaitToPayState>(Cooked(WaitingForFood()).Do("click Staff(Clone)", "click Meal(Clone)"));
		Guest guest = Play.Guest();
		HotelManager hotel = Play.Manager<HotelManager>();
		int money = hotel.Money, price = guest.OrderedMeal.Price;

		// Sending a waiter to the guest collects the payment.
		play.Do("click Staff(Clone)", "click Guest(Clone)", "wait 5");
		Assert.Equal(money + price, hotel.Money);
		Assert.True(Play.Control<dfPanel>("PaymentWidget").IsVisible);
		Assert.Equal(price.ToString(), Play.Control<dfLabel>("Value").Text);
		Assert.IsType<ExitState>(guest.AIState);
		Assert.True(Host.Named("Seat").GetComponent<Marker>().IsAvailable());
		play.Do("wait 10");
		// Unity's overloaded == reports a destroyed object as null, so this checks that the guest
		// is gone.
		Assert.True(guest == null);
	}

	[Fact]
	public void AMealWhoseGuestIsLeavingIsWastedAndFreesItsSpot()
	{
		// No meal is delivered, and after 30 s of waiting the guest leaves.
		Play play = Until<ExitState>(Cooked(WaitingForFood()).Do("wait 30"));
		// Waste counts ingredient units. A recipe of two of one product and one of another wastes
		// 3.
		int units = Play.Guest().OrderedMeal.MealRecipe.Ingredients.Sum(i => i.Quantity);

		play.Do("click Staff(Clone)", "click Meal(Clone)", "wait 10");
		Assert.Equal(units, Play.Get<int>(Play.Manager<HotelManager>(), "_biologicalWaste"));
		Assert.True(Play.All<StorageMarker>()[0].IsAvailable());
		Assert.Null(Host.Named("Meal(Clone)"));
		Staff staff = Play.All<Staff>().Single();
		Assert.IsType<IdleState>(staff.AIState);
		Assert.Null(staff.GetComponent<Interactor>().Data);
		// Log holds everything written to Console, so any logged exception fails this test.
		Assert.DoesNotContain("Exception", play.Log);
	}

	[Fact]
	public void TwoWaitersTakingOneOrderServeItTwiceAndTheGuestStillPaysAndLeaves()
	{
		// Both waiters are sent to the same guest, so the order is taken twice.
		Play play = new Play(seed: 3).Do("press StaffListingItem", "press HireButton", "press StaffListingItem 2", "press HireButton", "wait 5",
			"click Guest(Clone)", "click Seat", "wait 5", "click Staff(Clone)", "click Guest(Clone)", "click Staff(Clone) 2", "click Guest(Clone)", "wait 12");
		Until<WaitToPayState>(Cooked(play).Do("click Staff(Clone)", "click Meal(Clone)"));
		// The second waiter is sent to a meal as well, then the first collects payment. The guest
		// must still leave and nothing may throw.
		play.Do("click Staff(Clone) 2", "click Meal(Clone)", "wait 15", "click Staff(Clone)", "click Guest(Clone)", "wait 5");
		Assert.IsType<ExitState>(Play.Guest().AIState);
		Assert.DoesNotContain("Exception", play.Log);
	}
}
