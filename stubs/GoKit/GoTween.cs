// Stand-in for the GoKit tweens, chains and flows, not GoKit itself: written from the calls this
// repository makes.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractGoTween
{
	#region Fields
	protected float _duration;
	protected int _iterations = 1;
	private float _elapsed;
	private bool _playing;
	private Action<AbstractGoTween> _onComplete;
	#endregion

	public void play()
	{
		if(!_playing)
		{
			_playing = true;
			Go.addTween(this);
		}
	}

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
	{
		_onComplete = onComplete;
	}

	/// <summary>
	/// Each iteration lasts _duration; -1 iterations never end.
	/// </summary>
	internal float totalDuration { get { return _iterations < 0 ? float.PositiveInfinity : _duration * _iterations; } }

	/// <summary>
	/// Advances the playing tween; true once every iteration has run and the handler was called.
	/// </summary>
	internal bool update(float deltaTime)
	{
		float from = _elapsed;
		_elapsed = Math.Min(_elapsed + deltaTime, totalDuration);
		advance(from, _elapsed);
		if(_elapsed < totalDuration)
		{
			return false;
		}
		_playing = false;
		if(_onComplete != null)
		{
			_onComplete(this);
		}
		return true;
	}

	/// <summary>
	/// Brings the tween from one time to a later one, finishing each iteration on the way.
	/// </summary>
	internal void advance(float from, float to)
	{
		int first = iteration(from), last = iteration(to);
		for(int i = first; i <= last; ++i)
		{
			apply(i, i == first ? from - i * _duration : 0, i == last ? to - i * _duration : _duration);
		}
	}

	private int iteration(float time)
	{
		int i = (int)(time / _duration);
		return _iterations < 0 ? i : Math.Min(i, _iterations - 1);
	}

	/// <summary>
	/// Sets the state at the time 'to' within the iteration, coming from the time 'from'.
	/// </summary>
	protected abstract void apply(int iteration, float from, float to);
}

public class GoTween : AbstractGoTween
{
	#region Fields
	private Transform _target;
	private GoTweenConfig _config;
	private List<Action<float>> _setters;
	#endregion

	/// <summary>
	/// Does not play until play(), a chain or a flow runs it.
	/// </summary>
	public GoTween(Transform target, float duration, GoTweenConfig config)
	{
		_target = target;
		_duration = duration;
		_config = config;
		_iterations = config._iterations;
	}

	/// <summary>
	/// The start values are taken when the tween first runs, so relative ends count from there.
	/// </summary>
	protected override void apply(int iteration, float from, float to)
	{
		if(_setters == null)
		{
			_setters = _config._properties.ConvertAll(p => p(_target));
		}
		float t = to / _duration;
		if(_config._loopType == GoLoopType.PingPong && iteration % 2 == 1)
		{
			t = 1 - t;
		}
		float eased = ease(_config._easeType, t);
		_setters.ForEach(set => set(eased));
	}

	private static float ease(GoEaseType easeType, float t)
	{
		switch(easeType)
		{
			case GoEaseType.QuadIn:
				return t * t;
			case GoEaseType.QuartInOut:
				return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * (1 - t) * (1 - t) * (1 - t) * (1 - t);
			default:
				return t;
		}
	}
}

public class GoTweenCollectionConfig
{
	internal int _iterations = 1;

	public GoTweenCollectionConfig setIterations(int iterations)
	{
		_iterations = iterations;
		return this;
	}
}

/// <summary>
/// Runs each of its tweens from that tween's start time within one iteration of the collection.
/// </summary>
public abstract class AbstractGoTweenCollection : AbstractGoTween
{
	private List<KeyValuePair<float, AbstractGoTween>> _items = new List<KeyValuePair<float, AbstractGoTween>>();

	protected AbstractGoTweenCollection(GoTweenCollectionConfig config)
	{
		_iterations = config._iterations;
	}

	protected void add(float startTime, AbstractGoTween tween)
	{
		_items.Add(new KeyValuePair<float, AbstractGoTween>(startTime, tween));
		_duration = Math.Max(_duration, startTime + tween.totalDuration);
	}

	protected override void apply(int iteration, float from, float to)
	{
		foreach(KeyValuePair<float, AbstractGoTween> item in _items)
		{
			float end = item.Key + item.Value.totalDuration;
			if(to >= item.Key && from < end)
			{
				item.Value.advance(Math.Max(from - item.Key, 0), Math.Min(to, end) - item.Key);
			}
		}
	}
}

/// <summary>
/// Plays its tweens one after another.
/// </summary>
public class GoTweenChain : AbstractGoTweenCollection
{
	public GoTweenChain(GoTweenCollectionConfig config) : base(config)
	{
	}

	public GoTweenChain append(AbstractGoTween tween)
	{
		add(_duration, tween);
		return this;
	}
}

/// <summary>
/// Plays each tween from its insert time, so tweens may overlap.
/// </summary>
public class GoTweenFlow : AbstractGoTweenCollection
{
	public GoTweenFlow(GoTweenCollectionConfig config) : base(config)
	{
	}

	public GoTweenFlow insert(float startTime, AbstractGoTween tween)
	{
		add(startTime, tween);
		return this;
	}
}
