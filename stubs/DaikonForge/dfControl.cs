// Stand-in for the Daikon Forge GUI controls, not Daikon Forge itself: controls are found by
// object name, shown and hidden, take the focus and raise Click. They "render" as text through the
// host's look command.
using UnityEngine;

public class dfControl : MonoBehaviour
{
	#region Fields

	[SerializeField]
	private bool _isVisible = true;

	private static dfControl _focused;

	#endregion

	public event MouseEventHandler Click;

	/// <summary>
	/// The mouse press on a control gives it the focus and raises Click.
	/// </summary>
	private void OnMouseDown()
	{
		_focused = this;
		if(Click != null)
		{
			Click(this, new dfMouseEventArgs());
		}
	}

	public void Show()
	{
		IsVisible = true;
	}

	public void Hide()
	{
		IsVisible = false;
	}

	/// <summary>
	/// The first descendant control whose object has that name, depth first.
	/// </summary>
	public dfControl Find(string name)
	{
		for(int i = 0; i < transform.childCount; ++i)
		{
			dfControl child = transform.GetChild(i).GetComponent<dfControl>();
			dfControl found = child == null || child.name == name ? child : child.Find(name);
			if(found != null)
			{
				return found;
			}
		}
		return null;
	}

	public bool IsVisible { get { return _isVisible; } set { _isVisible = value; } }

	/// <summary>
	/// True when this control or one of its children holds the focus.
	/// </summary>
	public bool ContainsFocus
	{
		get
		{
			for(Transform t = _focused == null ? null : _focused.transform; t != null; t = t.parent)
			{
				if(t == transform)
				{
					return true;
				}
			}
			return false;
		}
	}
}

public class dfPanel : dfControl
{
}

public class dfButton : dfControl
{
}

public class dfLabel : dfControl
{
	[SerializeField]
	private string _text = string.Empty;

	public string Text { get { return _text; } set { _text = value; } }
}

public class dfSprite : dfControl
{
	[SerializeField]
	private string _spriteName = string.Empty;

	public string SpriteName { get { return _spriteName; } set { _spriteName = value; } }
}

public class dfProgressBar : dfControl
{
	[SerializeField]
	private float _value;

	[SerializeField]
	private Color _progressColor = Color.white;

	public float Value { get { return _value; } set { _value = value; } }
	public Color ProgressColor { get { return _progressColor; } set { _progressColor = value; } }
}
