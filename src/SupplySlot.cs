/*
 * A storage slot holding some amount of one food product, with a shelf life counted in game hours.
 * It subscribes to the static new-hour event in Start and unsubscribes in OnDestroy. Each hour it
 * ages the product. At zero shelf life it adds the whole amount as biological waste and asks the
 * supply manager to refresh its slots.
 */
using UnityEngine;

public class SupplySlot : MonoBehaviour 
{
	#region Fields

	private FoodProduct _product;
	private int _shelfLife;
	private int _amount;

	#endregion
	
	private void Start ()
	{
		TimeManager.OnNewHour += HourUpdate;
	}

	private void OnDestroy()
	{
		TimeManager.OnNewHour -= HourUpdate;
	}
	
	private void Update ()
	{
	}
	
	private void HourUpdate()
	{
		if(_product != null)
		{
			// Stays at zero once reached, so the waste report runs on every hour the slot still
			// holds a product at zero.
			_shelfLife = Mathf.Clamp(_shelfLife - 1, 0, _shelfLife);
			if(_shelfLife == 0)
			{
				Game.Instance.GetManager<HotelManager>().AddBiologicalWaste(_amount);
				Game.Instance.GetManager<SupplyManager>().RefreshSlots();
			}
		}
	}

	public void Populate(FoodProduct product, int shelfLife, int amount)
	{
		_product = product;
		_shelfLife = shelfLife;
		_amount = amount;
	}

	public void Clear()
	{
		_product = null;
		_shelfLife = 0;
		_amount = 0;
	}

	public void Use()
	{
		Use(1);
	}
	
	public bool Use(int amount)
	{
		// There is no partial use: asking for 5 with 3 left fails and leaves 3.
		if((_amount - amount) >= 0)
		{
			_amount -= amount;
			return true;
		}
		return false;
	}

	public bool HasExpired()
	{
		return _shelfLife <= 0;
	}

	public FoodProduct Product { get { return _product; } }
	public int ShelfLife { get { return _shelfLife; } }
	/// <summary>
	/// The remaining fraction of the product's full shelf life, for example 6 of 24 hours gives
	/// 0.25. It is 0 when the slot is empty.
	/// </summary>
	public float ShelfTimePercentage { get { return _product == null ? 0 : (float)_shelfLife / (float)_product.ShelfLife; } }
	public int Amount { get { return _amount; } }
	public string Icon { get { return _product == null ? string.Empty : _product.Icon; } }
}
