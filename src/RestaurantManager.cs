/*
 * Queues guests' ordered meals and, each frame, advances their preparation. Any meal whose time is
 * up and that is Ready goes onto the first free meal spawn point, and it leaves the queue only
 * once it has spawned. SetMealToPrepare picks the meal whose ingredients are being reserved;
 * CookMeal then settles every product's reservation at once and sets that meal's Ready flag.
 * TakeMeal moves a spawned meal's data to the taker and destroys the meal object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class RestaurantManager : GameplayManager
{
	public event RestaurantHandler OnMealToPrepareSelected;

	[SerializeField]
	private FoodProduct[] _foodProducts;

	[SerializeField]
	private StorageMarker[] _mealSpawnPoints; // where players can pick up meals;

	[SerializeField]
	private dfControl[] _recipeGUISlots;

	private List<Meal> _pendingOrders = new List<Meal>();

	private Meal _mealToPrepare;

	public FoodProduct[] FoodProducts { get { return _foodProducts; } }
	
	public override void Awake()
	{
		BindGUI();
	}
	
	public override void Start ()
	{
	}

	/// <summary>
	/// Binds products by matching index, first to the supply panel's children and then to the cook
	/// panel's children; children beyond the product count are left unbound.
	/// </summary>
	private void BindGUI()
	{
		GameObject gui = GameObject.Find("ProductsToSupply");
		for(int i=0; i<gui.transform.childCount; i++)
		{
			Transform child = gui.transform.GetChild(i);
			if(_foodProducts.Length > i)
			{
				_foodProducts[i].BindGUI(child.GetComponent<dfControl>());
			}
		}

		gui = GameObject.Find("ProductsToCook");
		for(int i=0; i<gui.transform.childCount; i++)
		{
			Transform child = gui.transform.GetChild(i);
			if(_foodProducts.Length > i)
			{
				_foodProducts[i].BindGUI(child.GetComponent<dfControl>());
			}
		}
	}
	

	
	public override void Update ()
	{
		UpdateOrders();
	}
	
	public void IssueOrder(Guest orderingGuest)
	{
		_pendingOrders.Add(orderingGuest.OrderedMeal);
	}

	public void CookMeal()
	{
		// One check over the whole recipe decides every product's reservation, so ingredients are
		// either all used or all released, and the selection is then cleared.
		bool hasEnoughIngredients = _mealToPrepare.HasEnoughIngredientsReserved(_foodProducts);
		for(int i=0; i<_foodProducts.Length; i++)
		{
			if(hasEnoughIngredients)
				_foodProducts[i].CommitReservation();
			else
				_foodProducts[i].CancelReservation();
		}

		_mealToPrepare.Ready = hasEnoughIngredients;
		_mealToPrepare = null;
	}



	public bool DispenseMeal(Meal meal)
	{
		if(meal != null)
		{
			for(int i=0; i<_mealSpawnPoints.Length; i++)
			{
				if(_mealSpawnPoints[i].IsAvailable())
				{
					GameObject mealGO = _mealSpawnPoints[i].GetComponent<SpawnPoint>().Spawn();
					if(mealGO != null)
					{
						_mealSpawnPoints[i].Use(mealGO);
						mealGO.GetComponent<Interactor>().Data = meal;
						return true;
					}
				}
			}
		}
		return false;
	}

	public bool TakeMeal(Interactor meal, Interactor taker)
	{
		if(meal != null && taker != null)
		{
			object mealData = meal.Data;
			for(int i=0; i<_mealSpawnPoints.Length; i++)
			{
				if(_mealSpawnPoints[i].IsUsedBy(meal.gameObject))
				{
					taker.Data = mealData;
					_mealSpawnPoints[i].Free(meal.gameObject);
					GameObject.Destroy(meal.gameObject);
					return true;
				}
			}
		}
		return false;
	}
	
	public bool CanReserve(FoodProduct product, int amount)
	{
		// The amount argument is not used; reserving is allowed while the meal needs the product
		// and has not yet reserved enough of it.
		return _mealToPrepare.NeedsIngredient(product) && !_mealToPrepare.HasEnoughIngredientReserved(product);
	}

	public void SetMealToPrepare(Meal meal)
	{
		_mealToPrepare = meal;
		
		if(OnMealToPrepareSelected != null)
		{	
			PopulateRecipeSlots();
			OnMealToPrepareSelected();
		}
	}

	private void UpdateOrders()
	{
		// Walks backwards so RemoveAt does not shift entries still to be visited; a meal with no
		// free spawn point stays queued and is tried again next frame.
		for(int i=_pendingOrders.Count-1; i>=0; i--)
		{
			_pendingOrders[i].UpdatePreparation(Time.deltaTime);
			if(_pendingOrders[i].TimeToPrepare <= 0 && _pendingOrders[i].Ready)
			{
				if(DispenseMeal(_pendingOrders[i]))
					_pendingOrders.RemoveAt(i);
			}
		}
	}
	
	public FoodProduct GetFoodProduct(string name)
	{
		for(int i=0; i<_foodProducts.Length; i++)
		{
			if(_foodProducts[i].Name == name)
				return _foodProducts[i];
		}

		return null;
	}

	public void PopulateRecipeSlots()
	{
		if(_mealToPrepare != null)
		{
			for(int i=0; i<_recipeGUISlots.Length; i++)
			{
				bool isVisible = _mealToPrepare.MealRecipe.Ingredients.Length > i;
				_recipeGUISlots[i].IsVisible = isVisible;
				
				if(isVisible)
				{
					FoodProduct product = GetFoodProduct(_mealToPrepare.MealRecipe.Ingredients[i].Name);
					_recipeGUISlots[i].Find("Icon").GetComponent<dfSprite>().SpriteName = product.Icon;
					// Shows how many more are still needed, e.g. a recipe quantity of 3 with 1
					// reserved displays 2.
					_recipeGUISlots[i].Find("Count").GetComponent<dfLabel>().Text = (_mealToPrepare.MealRecipe.Ingredients[i].Quantity - product.AmountReserved).ToString();
				}
			}
		}
	}
	
}
