/*
 * One guest's order. On creation it rolls a random recipe, a consumption time, and a price based
 * on the restaurant's food product prices. It checks reserved stock against the recipe, counts
 * down preparation time, and reports its ingredient units as biological waste when thrown away.
 * Ready and Delivered are flags that callers set.
 */
using UnityEngine;

public class Meal 
{
	#region Fields

	private Guest _guest;

	private int _consumptionTime = 1;

	private Recipe _recipe;
	private float _timeToPrepare;
	private bool _ready;
	private bool _delivered;

	private int _price = 1;
	#endregion
	
	public Meal(Guest orderingGuest)
	{
		_guest = orderingGuest;
		GenerateRandomRecipe();
	}

	private void GenerateRandomRecipe()
	{
		_recipe = new Recipe();
		_recipe.Generate();
		// Integer Range excludes 30, so the time is 15 to 29.
		_consumptionTime = UnityEngine.Random.Range(15, 30);
		
		RestaurantManager rm = Game.Instance.GetManager<RestaurantManager>();
		for(int i = 0; i < _recipe.Ingredients.Length; ++i)
		{
			FoodProduct prod = rm.GetFoodProduct(_recipe.Ingredients[i].Name);
			// The price starts at 1, adds price times quantity for each ingredient, then doubles.
			// Example: one ingredient priced 3 with quantity 2 gives (1 + 6) * 2 = 14.
			_price += prod.Price * _recipe.Ingredients[i].Quantity;
		}
		_price *= 2;
	}

	/// <summary>
	/// Thrown-away food is the hotel's biological waste, a unit for each ingredient unit.
	/// </summary>
	public void Waste()
	{
		int amount = 0;
		for(int i = 0; i < _recipe.Ingredients.Length; ++i)
		{
			amount += _recipe.Ingredients[i].Quantity;
		}
		Game.Instance.GetManager<HotelManager>().AddBiologicalWaste(amount);
	}
	
	public void UpdatePreparation(float delta)
	{
		// Counts down and stops at zero. The upper clamp is the current value, so the time never
		// rises.
		_timeToPrepare = Mathf.Clamp(_timeToPrepare - delta, 0, _timeToPrepare);
	}

	public bool NeedsIngredient(FoodProduct product)
	{
		if(_recipe != null)
		{
			for(int i = 0; i < _recipe.Ingredients.Length; ++i)
			{
				if(product.Name == _recipe.Ingredients[i].Name)
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool HasEnoughIngredientReserved(FoodProduct product)
	{
		if(_recipe != null)
		{
			for(int i = 0; i < _recipe.Ingredients.Length; ++i)
			{
				// Returns true as soon as any one matching ingredient is covered.
				if(product.Name == _recipe.Ingredients[i].Name
				   && product.AmountReserved >= _recipe.Ingredients[i].Quantity)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public bool HasEnoughIngredientsReserved(FoodProduct[] products)
	{
		if(_recipe != null)
		{
			for(int i = 0; i < _recipe.Ingredients.Length; ++i)
			{
				for(int j = 0; j < products.Length; ++j)
				{
					// Only ingredients with a product in the array are checked, so an ingredient
					// with no matching product does not fail the test. An empty recipe gives
					// false.
					if(products[j].Name == _recipe.Ingredients[i].Name
					   && products[j].AmountReserved < _recipe.Ingredients[i].Quantity)
					{
						return false;
					}
				}
			}
			return _recipe.Ingredients.Length > 0;
		}
		return false;
	}
	
	public Guest OrderingGuest { get { return _guest; } }
	public int Price { get { return _price; } }
	public int ConsumptionTime { get { return _consumptionTime; } }
	public float TimeToPrepare { get { return _timeToPrepare; } }
	public bool Ready { get { return _ready; } set { _ready = value; } }
	public bool Delivered {  get{ return _delivered; } set { _delivered = value; } }
	public Recipe MealRecipe { get { return _recipe; } }
}
