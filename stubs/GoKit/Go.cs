// Stand-in for the GoKit tween library, not GoKit itself: written from the calls this repository
// makes. A hidden Go behaviour advances the running tweens every frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType
{
	Linear,
	QuadIn,
	QuartInOut
}

public enum GoLoopType
{
	RestartFromBeginning,
	PingPong
}

public enum GoLookAtType
{
	None,
	TargetTransform
}

public class Go : MonoBehaviour
{
	#region Fields
	private static Go _instance;
	private List<AbstractGoTween> _tweens = new List<AbstractGoTween>();
	#endregion

	/// <summary>
	/// Makes a tween of the target and plays it.
	/// </summary>
	public static GoTween to(Transform target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		tween.play();
		return tween;
	}

	internal static void addTween(AbstractGoTween tween)
	{
		if(_instance == null)
		{
			_instance = new GameObject("Go").AddComponent<Go>();
		}
		_instance._tweens.Add(tween);
	}

	private void Update()
	{
		foreach(AbstractGoTween tween in _tweens.ToArray())
		{
			if(tween.update(Time.deltaTime))
			{
				_tweens.Remove(tween);
			}
		}
	}
}

/// <summary>
/// Holds the tween properties, each a function that takes the start values from the target when
/// the tween first runs and then sets the target at an eased progress from 0 to 1.
/// </summary>
public class GoTweenConfig
{
	#region Fields
	internal List<Func<Transform, Action<float>>> _properties = new List<Func<Transform, Action<float>>>();
	internal int _iterations = 1;
	internal GoLoopType _loopType;
	internal GoEaseType _easeType;
	#endregion

	public GoTweenConfig position(Vector3 endValue, bool isRelative)
	{
		return addTweenProperty(new PositionTweenProperty(endValue, isRelative, false));
	}

	public GoTweenConfig eulerAngles(Vector3 endValue, bool isRelative)
	{
		_properties.Add(target =>
		{
			Vector3 from = target.eulerAngles, to = isRelative ? from + endValue : endValue;
			return t => target.eulerAngles = Vector3.Lerp(from, to, t);
		});
		return this;
	}

	public GoTweenConfig materialColor(Color endValue)
	{
		_properties.Add(target =>
		{
			Material material = target.GetComponent<Renderer>().material;
			Color from = material.color;
			return t => material.color = Color.Lerp(from, endValue, t);
		});
		return this;
	}

	public GoTweenConfig positionPath(GoSpline path, bool isRelative, GoLookAtType lookAtType, Transform lookTarget)
	{
		_properties.Add(target =>
		{
			Vector3 origin = isRelative ? target.position : Vector3.zero;
			return t =>
			{
				target.position = origin + path.getPointOnPath(t);
				if(lookAtType == GoLookAtType.TargetTransform)
				{
					target.LookAt(lookTarget);
				}
			};
		});
		return this;
	}

	public GoTweenConfig addTweenProperty(PositionTweenProperty property)
	{
		_properties.Add(property.prepare);
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		_easeType = easeType;
		return this;
	}

	/// <summary>
	/// -1 iterations repeat forever; PingPong runs every other iteration backwards.
	/// </summary>
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
	{
		_iterations = iterations;
		_loopType = loopType;
		return this;
	}
}

public class PositionTweenProperty
{
	#region Fields
	private Vector3 _endValue;
	private bool _isRelative;
	#endregion

	/// <summary>
	/// The stand-in's transforms hold world positions only, so useLocalPosition changes nothing.
	/// </summary>
	public PositionTweenProperty(Vector3 endValue, bool isRelative, bool useLocalPosition)
	{
		_endValue = endValue;
		_isRelative = isRelative;
	}

	internal Action<float> prepare(Transform target)
	{
		Vector3 from = target.position, to = _isRelative ? from + _endValue : _endValue;
		return t => target.position = Vector3.Lerp(from, to, t);
	}
}

/// <summary>
/// The path through the points: straight segments, each an equal share of the progress.
/// </summary>
public class GoSpline
{
	private Vector3[] _points;

	public GoSpline(Vector3[] points)
	{
		_points = points;
	}

	internal Vector3 getPointOnPath(float t)
	{
		float s = t * (_points.Length - 1);
		int i = Math.Min((int)s, _points.Length - 2);
		return Vector3.Lerp(_points[i], _points[i + 1], s - i);
	}
}
