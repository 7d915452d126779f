/*
 * Holds the hotel's money and running totals of three kinds of waste. Money changes are refused if
 * they would leave the balance below zero.
 */
using UnityEngine;

[System.Serializable]
public class HotelManager : GameplayManager {
	
	#region Fields

	[SerializeField]
	private int _money;

	private int _biologicalWaste;
	private int _lightWaste;
	private int _heavyWaste;

	#endregion
	
	public override void Awake()
	{
	}
	
	public override void Start()
	{
	}
	
	public override void Update()
	{
	}

	public void AddBiologicalWaste(int amount)
	{
		_biologicalWaste += amount;
	}

	public void AddLightWaste(int amount)
	{
		_lightWaste += amount;
	}

	public void AddHeavyWaste(int amount)
	{
		_heavyWaste += amount;
	}

	public bool CanAfford(int delta)
	{
		// The delta may be negative. Money 10 allows -10 but not -11.
		return (_money + delta) >= 0;
	}

	/// <summary>
	/// Returns false and leaves the money unchanged when the change would go below zero.
	/// </summary>
	public bool ChangeMoney(int delta)
	{
		if(CanAfford(delta))
		{
			_money += delta;
			return true;
		}
		return false;
	}

	public int Money { get { return _money; } }
}
