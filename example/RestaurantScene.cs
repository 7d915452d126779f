using UnityEngine;
using static Editor;

/// <summary>
/// The restaurant scene as the editor would have saved it. The floor is the x-z plane; the camera
/// looks down on it from above.
/// </summary>
public static class RestaurantScene
{
	public static void Build()
	{
		Add<Game>(New("Game", Vector3.zero));
		GameObject cam = New("Main Camera", new Vector3(0, 20, 0));
		cam.tag = "MainCamera";
		cam.transform.eulerAngles = new Vector3(90, 0, 0);
		Camera camera = Add<Camera>(cam, "orthographicSize", 20f);
		Add<CameraControl>(cam);
		Box(New("Floor", new Vector3(0, -0.5f, 0)), new Vector3(40, 1, 40));

		// Managers
		TimeManager time = Add<TimeManager>(New("TimeManager", Vector3.zero));
		Add<HotelManager>(New("HotelManager", Vector3.zero), "_money", 500);
		RestaurantManager restaurant = Add<RestaurantManager>(New("RestaurantManager", Vector3.zero));
		GameObject supplyGO = New("SupplyManager", Vector3.zero);
		SupplyManager supply = Add<SupplyManager>(supplyGO);
		StaffManager staff = Add<StaffManager>(New("StaffManager", Vector3.zero));
		InteractionManager interaction = Add<InteractionManager>(New("InteractionManager", Vector3.zero));

		object[][] products =
		{
			new object[] { "Tomato", 2, 24, "icon_tomato" },
			new object[] { "Cheese", 4, 72, "icon_cheese" },
			new object[] { "Bread", 1, 6, "icon_bread" },
			new object[] { "Fish", 6, 12, "icon_fish" },
			new object[] { "Rice", 1, 240, "icon_rice" },
		};
		FoodProduct[] foodProducts = new FoodProduct[products.Length];
		SupplySlot[] slots = new SupplySlot[products.Length];
		for(int i = 0; i < products.Length; ++i)
		{
			object[] p = products[i];
			foodProducts[i] = Add<FoodProduct>(New((string)p[0], Vector3.zero, supplyGO.transform), "_name", p[0], "_price", p[1], "_shelfLife", p[2], "_icon", p[3]);
			slots[i] = Add<SupplySlot>(New("SupplySlot", Vector3.zero, supplyGO.transform));
		}
		Set(supply, "_supplySlots", slots);

		// Places
		foreach(GameObject area in new[] { New("EntranceArea", new Vector3(-12, 0, 0)), New("StaffArea", new Vector3(10, 0, -8)) })
		{
			Add<Area>(area, "_collider", Box(area, new Vector3(4, 2, 4)), "_capacity", area.name == "StaffArea" ? 10 : 1);
		}
		GameObject despawner = New("Despawner", new Vector3(-18, 0, 14));
		Box(despawner, new Vector3(4, 2, 4), true);
		Add<Despawner>(despawner);
		for(int i = 0; i < 4; ++i)
		{
			GameObject seat = New("Seat", new Vector3(-4 + 4 * i, 0, 6));
			Box(seat, new Vector3(1, 1, 1));
			Add<Interactor>(seat);
			Add<Marker>(seat);
		}
		GameObject pan = New("Pan", new Vector3(0, 0, -8));
		Box(pan, new Vector3(1, 1, 1));
		Add<Interactor>(pan);

		// Templates
		GameObject mealTemplate = New("Meal", Vector3.zero);
		Box(mealTemplate, new Vector3(0.5f, 0.5f, 0.5f));
		Add<Interactor>(mealTemplate);
		Engine.Template(mealTemplate);
		StorageMarker[] mealSpots = new StorageMarker[2];
		for(int i = 0; i < mealSpots.Length; ++i)
		{
			GameObject spot = New("MealSpot", new Vector3(-4 + 2 * i, 0, -6));
			mealSpots[i] = Add<StorageMarker>(spot);
			Add<SpawnPoint>(spot, "_template", mealTemplate);
		}
		Add<SpawnPoint>(New("GuestSpawnPoint", new Vector3(-18, 0, -4)), "_template", GuestTemplate(), "_autoSpawn", true,
			"_minDelay", 15f, "_maxDelay", 30f, "_startHour", 8, "_endHour", 22);
		SpawnPoint staffSpawn = Add<SpawnPoint>(New("StaffSpawnPoint", new Vector3(16, 0, -8)), "_template", StaffTemplate());

		// GUI
		Transform ui = Control<dfPanel>("GameUI", null).transform;
		OnClick(Control<dfButton>("PauseButton", ui), time, "Pause");
		OnClick(Control<dfButton>("ContinueButton", ui), time, "Continue");
		dfSprite selection = Control<dfSprite>("Selection", ui, false);
		selection.SpriteName = "selection";
		Set(interaction, "_selectionControl", selection, "_selectionFollower", Add<dfFollowObject>(selection.gameObject, "mainCamera", camera));

		dfPanel supplyPanel = Control<dfPanel>("SupplyPanel", ui, false);
		OnEvent(supplyPanel, supply, "OnSuppliesAvailable", supplyPanel, "Show");
		Transform toSupply = Control<dfPanel>("ProductsToSupply", supplyPanel.transform).transform;
		OnClick(Control<dfButton>("CloseSupplyButton", supplyPanel.transform), supply, "BlockSupplyOrdering");

		dfPanel cookPanel = Control<dfPanel>("CookPanel", ui, false);
		OnEvent(cookPanel, restaurant, "OnMealToPrepareSelected", cookPanel, "Show");
		Transform toCook = Control<dfPanel>("ProductsToCook", ui).transform;
		for(int i = 0; i < products.Length; ++i)
		{
			Transform item = Control<dfPanel>("SupplyItem", toSupply).transform;
			ProductControls(item, "Order");
			ProductControls(Control<dfPanel>("CookItem", toCook).transform, "Use");
		}
		dfControl[] recipeSlots = new dfControl[5];
		for(int i = 0; i < recipeSlots.Length; ++i)
		{
			recipeSlots[i] = Control<dfPanel>("RecipeSlot", cookPanel.transform);
			Control<dfSprite>("Icon", recipeSlots[i].transform);
			Label("Count", recipeSlots[i].transform);
		}
		dfButton cook = Control<dfButton>("CookButton", cookPanel.transform);
		OnClick(cook, restaurant, "CookMeal");
		OnClick(cook, cookPanel, "Hide");

		dfPanel staffSlot = Control<dfPanel>("StaffSlot", ui);
		foreach(string name in new[] { "Name", "Bio", "SalaryValue" })
		{
			Label(name, staffSlot.transform);
		}
		Control<dfSprite>("Portrait", staffSlot.transform);
		foreach(string name in new[] { "CustomerServiceLevel", "MaintenanceLevel", "CookingLevel" })
		{
			Control<dfProgressBar>(name, staffSlot.transform);
		}
		Control<dfButton>("TrainButton", staffSlot.transform);
		OnClick(Control<dfButton>("FireButton", staffSlot.transform), staff, "FireStaff");
		OnClick(Control<dfButton>("HireButton", staffSlot.transform), staff, "HireStaff");
		OnClick(Control<dfButton>("NextButton", staffSlot.transform), staff, "NextPotentialStaffMember");
		Transform listing = Control<dfPanel>("StaffListing", ui).transform;
		dfControl[] listingItems = new dfControl[4];
		for(int i = 0; i < listingItems.Length; ++i)
		{
			listingItems[i] = Control<dfButton>("StaffListingItem", listing);
			OnClick(listingItems[i], staff, "SelectStaff");
			Control<dfSprite>("Portrait", listingItems[i].transform);
		}

		Set(restaurant, "_foodProducts", foodProducts, "_mealSpawnPoints", mealSpots, "_recipeGUISlots", recipeSlots);
		Set(staff,
			"_guiStaffSlot", staffSlot, "_guiStaffListingItems", listingItems,
			"_potentialNames", new[] { "Anna", "Ben", "Carla", "Dev" },
			"_potentialSurnames", new[] { "Ito", "Kovac", "Moreau", "Silva" },
			"_potentialPortraits", new[] { "portrait_1", "portrait_2", "portrait_3", "portrait_4" },
			"_emptyPortrait", "portrait_empty", "_skillMax", 5, "_pricePerSkillLevel", 10,
			"_maxPotentialStaffMembers", 3, "_staffSpawnPoint", staffSpawn,
			// Pay day is tomorrow's date, so that a session sees it at its first midnight.
			"_paymentDay", System.DateTime.Now.AddDays(1).Day);
	}

	/// <summary>
	/// The controls that FoodProduct.BindGUI looks up; it points the button's Click binding at its
	/// own method.
	/// </summary>
	private static void ProductControls(Transform item, string buttonName)
	{
		ShowData(Label("Label", item), "Name", "Text");
		ShowData(Label("Price", item), "PriceStr", "Text");
		ShowData(Control<dfSprite>("Icon", item), "Icon", "SpriteName");
		dfButton button = Control<dfButton>(buttonName, item);
		Add<dfEventBinding>(button.gameObject).DataSource = new dfComponentMemberInfo { Component = button, MemberName = "Click" };
	}

	/// <summary>
	/// The agent's states are added before the agent itself, so that their Start runs before the
	/// agent's Start enters the first state.
	/// </summary>
	private static GameObject AgentObject(string name, float speed, float stoppingDistance)
	{
		GameObject go = New(name, Vector3.zero);
		Add<NavMeshAgent>(go, "speed", speed, "stoppingDistance", stoppingDistance);
		Box(go, new Vector3(1, 2, 1));
		Add<Interactor>(go);
		return go;
	}

	private static State Link(State state, int priority, params State[] linked)
	{
		state._priority = priority;
		state._linkedStates = linked;
		return state;
	}

	private static GameObject GuestTemplate()
	{
		GameObject gui = New("GuestGUI", Vector3.zero);
		Add<dfPanel>(gui);
		Add<dfFollowObject>(gui);
		dfProgressBar bar = Control<dfProgressBar>("SatisfactionBar", gui.transform, false);
		bar.ProgressColor = Color.green;
		Add<dfPropertyBinding>(bar.gameObject);
		dfSprite bubble = Control<dfSprite>("ThoughtBubble", gui.transform, false);
		bubble.SpriteName = "bubble";
		OnEvent(bubble, null, "OnShowThought", bubble, "Show");
		OnEvent(bubble, null, "OnHideThought", bubble, "Hide");
		ShowData(Control<dfSprite>("ThoughtIcon", bubble.transform), "ThoughtIcon", "SpriteName");
		dfPanel payment = Control<dfPanel>("PaymentWidget", gui.transform, false);
		Add<dfTweenGroup>(payment.gameObject);
		Label("Value", payment.transform);
		Engine.Template(gui);

		GameObject go = AgentObject("Guest", 3.5f, 0);
		State exit = Add<ExitState>(go), despawn = Add<DespawnState>(go);
		State pay = Link(Add<WaitToPayState>(go, "_satisfactionChangeDelay", 60f), 0, exit);
		State eat = Link(Add<EatState>(go), 0, pay, exit);
		State food = Link(Add<WaitForFoodState>(go, "_satisfactionChangeDelay", 60f), 0, eat, exit);
		State order = Link(Add<WaitForOrderState>(go, "_satisfactionChangeDelay", 60f), 0, food, exit);
		State seat = Link(Add<WaitForSeatState>(go, "_satisfactionChangeDelay", 60f), 0, order, exit);
		State enter = Link(Add<EnterRestaurantState>(go), 0, seat, exit);
		State spawn = Link(Add<SpawnState>(go), 0, enter, exit);
		Link(exit, 1, despawn);
		Link(despawn, 2);
		Add<Guest>(go, "_guiTemplate", gui, "_state", spawn);
		Engine.Template(go);
		return go;
	}

	private static GameObject StaffTemplate()
	{
		GameObject go = AgentObject("Staff", 4, 1.5f);
		State idle = Add<IdleState>(go), exit = Add<ExitState>(go), despawn = Add<DespawnState>(go);
		State[] work = { Add<CollectOrderState>(go), Add<CollectPaymentState>(go), Add<ServeFoodState>(go) };
		Link(idle, 0, work[0], work[1], work[2], exit);
		foreach(State state in work)
		{
			Link(state, 1, idle, exit);
		}
		Link(exit, 2, despawn);
		Link(despawn, 3);
		Add<Staff>(go, "_state", idle);
		Engine.Template(go);
		return go;
	}
}
