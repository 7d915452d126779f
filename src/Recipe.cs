/*
 * A recipe is a name plus an array of named ingredient quantities. Generate picks one to five
 * distinct indices into the restaurant's food products and gives each one a quantity of 1 or 2.
 */
using UnityEngine;

[System.Serializable]
public struct SIngredient
{
	[SerializeField]
	private string _name;

	[SerializeField]
	private int _quantity;

	public SIngredient(string name, int quantity)
	{
		_name = name;
		_quantity = quantity;
	}

	public string Name { get { return _name; } }
	public int Quantity { get { return _quantity; } }
}

public class Recipe 
{

	[SerializeField]
	private string _name = string.Empty;
	
	[SerializeField]
	private SIngredient[] _ingredients;

	public Recipe()
	{
	}
	
	public void Generate()
	{
		FoodProduct[] products = Game.Instance.GetManager<RestaurantManager>().FoodProducts;

		// Select at leas one ingredient
		int rand = UnityEngine.Random.Range(1, 6);
		// Integer Range(1, 6) gives 1 to 5 slots. rand then counts the slots still to fill, so the
		// next free slot is Length - rand.
		int[] selectedIngredients = new int[rand];
		while(rand > 0)
		{
			// This retries until an unused index comes up, so the product list must have at least
			// as many entries as slots.
			int index = UnityEngine.Random.Range(0, products.Length);
			bool has = false;
			// Scans only the slots already filled. Example: with 3 slots, picking 4 fills slot 0
			// and leaves rand at 2, and a second 4 is rejected.
			for(int j = 0; j < selectedIngredients.Length - rand; ++j)
			{
				if(selectedIngredients[j] == index)
				{
					has = true;
					break;
				}
			}
			
			if(!has)
			{
				selectedIngredients[selectedIngredients.Length - rand] = index;
				--rand;
			}
		}
		
		
		
		// Create ingredients array and set values
		_ingredients = new SIngredient[selectedIngredients.Length];
		for(int i = 0; i < selectedIngredients.Length; ++i)
		{
			// Integer Random.Range(1, 3) gives 1 or 2.
			_ingredients[i] = new SIngredient(products[selectedIngredients[i]].Name, UnityEngine.Random.Range(1, 3));
		}
		
		_name = "Random meal";
	}
	
	public SIngredient[] Ingredients { get { return _ingredients; } }
	public string Name { get { return _name; } }
}
