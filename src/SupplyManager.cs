using System;
using UnityEngine;

[System.Serializable] 
public class SupplyManager : GameplayManager
{

	public event SuppliesAvailable OnSuppliesAvailable;
	
	[SerializeField]
	private SupplySlot[] _supplySlots; // Where food is stored

	[SerializeField]
	private int _supplyOrderingTime = 8; // hour when supplies arrive and ordering is enabled again

	private FoodProduct[] _foodProducts;
	
	public override void Awake()
	{
		// Uses the FoodProduct components under this object, not the restaurant's serialized list.
		_foodProducts = transform.GetComponentsInChildren<FoodProduct>();
	}
	
	public override void Start ()
	{
		TimeManager.OnNewHour += RunSupplyOrdering;
	}

	private void OnDestroy()
	{
		TimeManager.OnNewHour -= RunSupplyOrdering;
	}
	
	public override void Update ()
	{

	}
	


	private void RunSupplyOrdering()
	{
		TimeManager time = Game.Instance.GetManager<TimeManager>();
		// Runs once per in-game day, on the hour change that lands on _supplyOrderingTime.
		if(time.Date.Hour == _supplyOrderingTime)
		{
			EnableSupplyOrdering(true);
			OnSuppliesAvailable(); // lets let other managers now that supplies have arrived, they may want to do something to update to this.
		}

	}

	public void BlockSupplyOrdering()
	{
		EnableSupplyOrdering(false);	
	}

	private void EnableSupplyOrdering(bool enable)
	{
		dfControl control = GameObject.Find("ProductsToSupply").GetComponent<dfControl>();
		dfButton[] buttons = control.GetComponentsInChildren<dfButton>();
		for(int i=0; i<buttons.Length; i++)
		{
			buttons[i].IsVisible = enable;
		}
	}
	
	/// <summary>
	/// Empties expired or exhausted slots, then shifts later filled slots forward in order so
	/// filled slots stay contiguous from the front.
	/// </summary>
	public void RefreshSlots()
	{
		for(int i=_supplySlots.Length-1; i>=0; i--)
		{
			if(_supplySlots[i].Product != null)
			{
				if(_supplySlots[i].HasExpired() || _supplySlots[i].Amount <= 0)
				{
					// Takes any leftover stock of an expired slot off the product's running total.
					_supplySlots[i].Product.ChangeTotal(-_supplySlots[i].Amount);
					_supplySlots[i].Clear();
					
					int offset = 0;
					for(int j=i+1; j<_supplySlots.Length; j++)
					{
						if(_supplySlots[j].Product !=null)
						{
							_supplySlots[i+offset].Populate(_supplySlots[j].Product, _supplySlots[j].ShelfLife, _supplySlots[j].Amount);
							_supplySlots[j].Clear();
							offset++;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Drains matching slots front to back. A slot that can cover the remainder finishes the job;
	/// otherwise it is emptied one unit at a time. Emptied slots are compacted afterwards.
	/// </summary>
	public void Use(FoodProduct product, int amount)
	{
		int needed = amount;
		if(product != null)
		{
			for(int i=0; i<_supplySlots.Length; i++)
			{
				if(needed > 0)
				{
					if(_supplySlots[i].Product == product)
					{
						if(_supplySlots[i].Use(needed)) // if this can be allaccomplished within this slot then break
							break;
						else
						{
							// strip product from this slot, move on to next one;
							while(_supplySlots[i].Use(1))
							{
								needed--;
							}
						}
					}
				}else{
					break; // required amount was met, break out of loop
				}
			}
		}
		
		RefreshSlots();
	}
	
	public void Order(FoodProduct product, int amount)
	{
		if(product != null)
		{
			HotelManager hm = Game.Instance.GetManager<HotelManager>();
			// The whole order of amount × Price is charged, or nothing is bought.
			if(hm.CanAfford(-amount*product.Price)) // no way to buy half stock. or inability to give refund if there is not enough storgae space
			{
				SupplySlot slot = null;
				// Takes whichever comes first: an empty slot, or a slot holding the same product
				// with the same shelf life.
				for(int i=0; i<_supplySlots.Length; i++)
				{
					if(_supplySlots[i].Product == null) // found an empty slot, so use this as starting point
					{	
						slot = _supplySlots[i];
						break;
					}else if(_supplySlots[i].Product == product && _supplySlots[i].ShelfLife == product.ShelfLife){ // found a filled slot that contains the same type, so lump it in with the others
 						slot = _supplySlots[i];
						break;
					}
				}
				
				if(slot!=null) // is not enough space, then no order is possible
				{
					product.ChangeTotal(amount);
					// The new amount is added to whatever the slot already held.
					slot.Populate(product, product.ShelfLife, amount+slot.Amount);
					hm.ChangeMoney(-amount*product.Price);
				}
			}
		}
	}

}
