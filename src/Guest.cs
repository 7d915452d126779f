/*
 * A guest agent with a satisfaction score, an anger threshold and a floating GUI panel. Awake
 * rolls the starting score and the threshold, creates the panel under the GameUI object, makes it
 * follow the guest, and wires the satisfaction bar and thought bubble to this component. Start
 * then activates the bar's binding. ChangeSatisfaction clamps the score and recolours the bar, and
 * a guest counts as leaving once its score falls to its threshold. Block hides the bar and stops
 * the panel following, as ShowPayment does after showing the amount.
 */
using UnityEngine;
using System;

public class Guest : Agent
{

	#region Fields

	[SerializeField]
	private GameObject _guiTemplate;

	[SerializeField]
	private int _satisfactionMin = -100;

	[SerializeField]
	private int _satisfactionMax = 100;

	[SerializeField]
	private int _startSatisfactionMin;

	[SerializeField]
	private int _startSatisfactionMax = 30;

	[SerializeField]
	private int _angerMin = -100;
	
	[SerializeField]
	private int _angerMax = -50;

	// Gui
	private dfControl _gui;
	private dfProgressBar _guiSatisfactionBar;
	private dfFollowObject _guiFollow;
	private dfControl _guiPayment;

	// Related properties
	private int _satisfaction;
	private int _anger;
	private bool _blocked;

	// Ordered meal
	private Meal _meal;

	private string _thoughtIcon = string.Empty;
	#endregion	
	
	public event GuestHandler OnShowThought;
	public event GuestHandler OnHideThought;
	
	private void OnDestroy()
	{
		// The panel is parented under GameUI rather than under the guest, so it must be destroyed
		// explicitly.
		Destroy(_gui.gameObject);
	}
	
	protected override void Awake()
	{
		base.Awake();
		// Integer Random.Range excludes the upper bound, so with the defaults the start is 0 to 29
		// and the anger threshold is -100 to -51.
		_satisfaction = UnityEngine.Random.Range(_startSatisfactionMin, _startSatisfactionMax);
		_anger = UnityEngine.Random.Range(_angerMin, _angerMax);

		// GUI
		GameObject guiObj = GameObject.Instantiate(_guiTemplate) as GameObject;
		guiObj.transform.parent = GameObject.Find("GameUI").transform;
		_gui = guiObj.GetComponent<dfControl>();

		_guiPayment = _gui.Find("PaymentWidget");
		
		// Setup gui follow
		_guiFollow = _gui.GetComponent<dfFollowObject>();
		_guiFollow.mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		_guiFollow.attach = gameObject;
		_guiFollow.enabled = true;

		// Setup gui satisfaction bar
		_guiSatisfactionBar =_gui.Find("SatisfactionBar") as dfProgressBar;
		dfPropertyBinding bindSatisfaction = _guiSatisfactionBar.GetComponent<dfPropertyBinding>();
		bindSatisfaction.DataSource.Component = this;
		// The binding reads the Satisfaction property by name, so that property must keep its
		// name.
		bindSatisfaction.DataSource.MemberName = "Satisfaction";
		bindSatisfaction.DataTarget.Component = _guiSatisfactionBar;
		bindSatisfaction.DataTarget.MemberName = "Value";

		// Setup gui thought bubble
		dfControl thoughtBubble = _gui.Find("ThoughtBubble");
		dfEventBinding[] thoughtEvents = thoughtBubble.GetComponents<dfEventBinding>();
		for(int i = 0; i < thoughtEvents.Length; ++i)
		{
			// The bubble's event bindings are bound against this guest instance, so the members
			// they name are looked up on this component.
			thoughtEvents[i].DataSource.Component = this;
			thoughtEvents[i].Bind();
		}
		dfDataObjectProxy thoughtBinding = thoughtBubble.GetComponentInChildren<dfDataObjectProxy>();
		thoughtBinding.Data = this;
	}
	
	protected override void Start ()
	{
		base.Start();
		// Bound in Start rather than Awake, after the score has been rolled.
		_guiSatisfactionBar.GetComponent<dfPropertyBinding>().Bind();
	}

	private void OnMouseOver()
	{
		// Once blocked, a guest never shows its bar again on hover.
		if(!_blocked)
		{
			_guiSatisfactionBar.IsVisible = true;
		}
	}
	
	private void OnMouseExit()
	{
		_guiSatisfactionBar.IsVisible = false;
	}
	
	protected override void Update()
	{
		base.Update();
	}

	public void ShowThought(bool show, string icon)
	{
		if(show)
		{
			// The icon is stored before the event fires, so handlers that read ThoughtIcon see the
			// new value. Hiding keeps the old icon.
			_thoughtIcon = icon;
			if(OnShowThought != null)
			{
				OnShowThought();
			}
		}
		else
		{
			if(OnHideThought != null)
			{
				OnHideThought();
			}
		}
	}
	
	public void ChangeSatisfaction(int delta)
	{
		_satisfaction += delta;
		_satisfaction = Mathf.Clamp(_satisfaction, _satisfactionMin, _satisfactionMax);
		// With the defaults, a score at or below -50 shows red, a score up to 0 shows yellow, and
		// anything above 0 shows green. Example: 10 plus a delta of -15 gives -5, which is yellow.
		// The bands use _angerMax, not this guest's rolled threshold.
		if(_satisfaction <= _angerMax)
		{
			_guiSatisfactionBar.ProgressColor = Color.red;
		}
		else if(_satisfaction <= _startSatisfactionMin)
		{
			_guiSatisfactionBar.ProgressColor = Color.yellow;
		}
		else if(_satisfaction > _startSatisfactionMin)
		{
			_guiSatisfactionBar.ProgressColor = Color.green;
		}
	}
	
	public void ShowPayment(int val)
	{
		(_guiPayment.Find("Value") as dfLabel).Text = val.ToString();
		_guiPayment.GetComponent<dfTweenGroup>().Play();

		Block();
	}
	
	public void Block()
	{
		_guiSatisfactionBar.IsVisible = false;
		_blocked = true;
		_guiFollow.enabled = false;
	}
	
	public void OrderFood()
	{
		// Creating a Meal rolls its random recipe and price at once.
		_meal = new Meal(this);
	}

	public override bool IsLeaving()
	{
		// Anger alone makes a guest count as leaving, even if Leave was never called.
		return base.IsLeaving() || IsAngry();
	}

	/// <summary>
	/// A guest is satisfied at or above the lowest possible starting score.
	/// </summary>
	public bool IsSatisfied() { return _satisfaction >= _startSatisfactionMin; }
	public bool IsAngry() { return _satisfaction <= _anger; }
	public int Satisfaction { get { return _satisfaction; } }
	public string ThoughtIcon { get { return _thoughtIcon; } }
	public Meal OrderedMeal { get { return _meal; } set { _meal = value; } }
}
