// Stand-in for the Daikon Forge data bindings, follow object and tween group, not Daikon Forge
// itself. Event bindings call a parameterless method when an event fires; property bindings copy a
// member's value every frame.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

[Serializable]
public class dfComponentMemberInfo
{
	public Component Component;
	public string MemberName;
}

/// <summary>
/// Bound, the source component's event calls the target component's parameterless method. A binding
/// the scene set up with both ends binds itself when it starts.
/// </summary>
public class dfEventBinding : MonoBehaviour, IDataBindingComponent
{
	#region Fields
	public dfComponentMemberInfo DataSource = new dfComponentMemberInfo();
	public dfComponentMemberInfo DataTarget = new dfComponentMemberInfo();

	private EventInfo _event;
	private Delegate _handler;
	#endregion

	private void Start()
	{
		if(DataSource.Component != null && DataTarget.Component != null)
		{
			Bind();
		}
	}

	public void Bind()
	{
		if(IsBound)
		{
			return;
		}
		_event = DataSource.Component.GetType().GetEvent(DataSource.MemberName);
		MethodInfo method = DataTarget.Component.GetType().GetMethod(DataTarget.MemberName, Type.EmptyTypes);
		ParameterExpression[] args = _event.EventHandlerType.GetMethod("Invoke").GetParameters()
			.Select(p => Expression.Parameter(p.ParameterType)).ToArray();
		Expression call = Expression.Call(Expression.Constant(DataTarget.Component, DataTarget.Component.GetType()), method);
		_handler = Expression.Lambda(_event.EventHandlerType, call, args).Compile();
		_event.AddEventHandler(DataSource.Component, _handler);
	}

	public void Unbind()
	{
		if(IsBound)
		{
			_event.RemoveEventHandler(DataSource.Component, _handler);
			_handler = null;
		}
	}

	public bool IsBound { get { return _handler != null; } }
}

/// <summary>
/// While bound, the source member's value is copied to the target member each frame. A proxy source
/// is read through its Data.
/// </summary>
public class dfPropertyBinding : MonoBehaviour, IDataBindingComponent
{
	#region Fields
	public dfComponentMemberInfo DataSource = new dfComponentMemberInfo();
	public dfComponentMemberInfo DataTarget = new dfComponentMemberInfo();

	private bool _isBound;
	#endregion

	private void Start()
	{
		if(DataSource.Component != null && DataTarget.Component != null)
		{
			Bind();
		}
	}

	private void Update()
	{
		dfDataObjectProxy proxy = DataSource.Component as dfDataObjectProxy;
		object source = proxy != null ? proxy.Data : DataSource.Component;
		if(_isBound && source != null)
		{
			PropertyInfo target = DataTarget.Component.GetType().GetProperty(DataTarget.MemberName);
			object value = source.GetType().GetProperty(DataSource.MemberName).GetValue(source);
			target.SetValue(DataTarget.Component, Convert.ChangeType(value, target.PropertyType));
		}
	}

	public void Bind()
	{
		_isBound = true;
	}

	public void Unbind()
	{
		_isBound = false;
	}

	public bool IsBound { get { return _isBound; } }
}

/// <summary>
/// Stands between property bindings and a data object that is set at run time.
/// </summary>
public class dfDataObjectProxy : MonoBehaviour
{
	private object _data;

	public object Data { get { return _data; } set { _data = value; } }

	/// <summary>
	/// Binds the property bindings that read from this proxy.
	/// </summary>
	public void Bind()
	{
		foreach(dfPropertyBinding binding in FindObjectsOfType<dfPropertyBinding>().Where(b => b.DataSource.Component == this))
		{
			binding.Bind();
		}
	}
}

/// <summary>
/// Keeps a control over the attached object as seen by the camera.
/// </summary>
public class dfFollowObject : MonoBehaviour
{
	public Camera mainCamera;
	public GameObject attach;
}

/// <summary>
/// Plays the control's tweens; in this plain form playing shows the control.
/// </summary>
public class dfTweenGroup : MonoBehaviour
{
	public void Play()
	{
		GetComponent<dfControl>().Show();
	}
}
