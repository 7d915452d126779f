/*
 * Tracks one food product's stock as a free total plus a reserved amount, and wires GUI rows to
 * it. Reserving moves units from the total into the reservation. Cancelling moves them back.
 * Committing reports them to the supply manager as used and clears the reservation. Use takes
 * units straight from the total and reports them too. The restaurant manager must approve each
 * reservation and refreshes its recipe slots after one succeeds.
 */
using UnityEngine;

public class FoodProduct : MonoBehaviour {

	#region Fields

	[SerializeField]
	private string _name = string.Empty;

	[SerializeField]
	private int _price;
	[SerializeField]
	private int _shelfLife;

	[SerializeField]
	private string _icon = string.Empty;

	private int _totalAmount;
	private int _amountReserved;
	#endregion
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}

	/// <summary>
	/// Buttons call MakeReservation and Order by member name, so those methods must keep these
	/// names. Use, Order and Price controls are optional, but Label and Icon are used without a
	/// null check.
	/// </summary>
	public void BindGUI(dfControl control)
	{
		dfControl use = control.Find("Use");
		if(use != null)
		{
			dfEventBinding b = use.GetComponent<dfEventBinding>();
			// Unbound before retargeting and rebound after, so the binding picks up the new
			// component and member.
			b.Unbind();
			b.DataTarget.Component = this;
			b.DataTarget.MemberName = "MakeReservation";
			b.Bind();
		}	

		dfControl order = control.Find("Order");
		if(order != null)
		{
			dfEventBinding b = order.GetComponent<dfEventBinding>();
			b.Unbind();
			b.DataTarget.Component = this;
			b.DataTarget.MemberName = "Order";
			b.Bind();
		}

		dfControl label = control.Find("Label");
		dfDataObjectProxy dataName = label.GetComponent<dfDataObjectProxy>();
		dataName.Data = this;
		dataName.Bind();

		dfControl dfPrice = control.Find("Price");
		if(dfPrice != null)
		{
			dfDataObjectProxy price = dfPrice.GetComponent<dfDataObjectProxy>();
			price.Data = this;
			price.Bind();
		}

		dfControl icon = control.Find("Icon");
		dfDataObjectProxy iconData = icon.GetComponent<dfDataObjectProxy>();
		iconData.Data = this;
		iconData.Bind();
	}

	public void Order()
	{
		Game.Instance.GetManager<SupplyManager>().Order(this, 1);
	}

	public void ChangeTotal(int delta)
	{
		_totalAmount += delta;
	}
	
	public void Reserve(int amount)
	{	
		RestaurantManager rm = Game.Instance.GetManager<RestaurantManager>();
		// Example: with a total of 3, an amount of 2 passes the stock check. If the manager also
		// allows it, the total becomes 1 and the reserved amount 2.
		if((_totalAmount - amount) >= 0
		   && rm.CanReserve(this, amount))

		{
			_amountReserved += amount;
			_totalAmount -= amount;
			rm.PopulateRecipeSlots();
		}
	}
	
	public void MakeReservation()
	{
		Reserve(1);
	}

	public void CommitReservation()
	{
		// Reserve already took these units out of _totalAmount, so only the supply manager is told
		// here.
		Game.Instance.GetManager<SupplyManager>().Use(this, _amountReserved);
		_amountReserved = 0;
	}
	
	public void CancelReservation()
	{
		_totalAmount += _amountReserved;
		_amountReserved = 0;
	}
	
	public void Use()
	{
		Use(1);
	}

	public bool Use(int amount)
	{
		// Fails without changing anything when stock is short, for example a total of 1 and an
		// amount of 2.
		if((_totalAmount - amount) < 0)
		{
			return false;
		}
		else
		{
			_totalAmount -= amount;
			Game.Instance.GetManager<SupplyManager>().Use(this, amount);
			return true;
		}
	}

	public string Name { get { return _name; } }
	public int ShelfLife { get { return _shelfLife; } }
	public string Icon { get { return _icon; } set { _icon = value; } }
	public int Price { get { return _price; } }
	public int TotalAmount { get { return _totalAmount; } }
	public string TotalAmountStr { get { return _totalAmount.ToString(); } }
	public string PriceStr { get { return _price.ToString(); } }
	public int AmountReserved { get { return _amountReserved; } }
}
