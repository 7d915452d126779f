/*
 * Runs the scene in a Host with a chosen seed and tween switch, feeding it command strings and
 * capturing Console output as Log. Static helpers find managers, scene objects, named UI controls
 * by occurrence, and private fields through Editor.Field reflection. The assembly turns off
 * parallel tests because the Console and the game instance are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scene with a fixed seed, as a player types commands, and reads what it shows.
/// </summary>
public class Play
{
	public readonly Host Host;
	private readonly StringWriter _log = new StringWriter();

	public Play(bool tweens = false, int seed = 7)
	{
		// Each new Play redirects Console to its own writer, so Log only holds output produced
		// since this Play was created.
		Console.SetOut(_log);
		Host = new Host(tweens, seed);
	}

	public Play Do(params string[] commands)
	{
		foreach(string c in commands)
		{
			Host.Execute(c);
		}
		return this;
	}

	public string Log { get { return _log.ToString(); } }

	public static T Manager<T>() where T : GameplayManager { return Game.Instance.GetManager<T>(); }

	public static T[] All<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }

	public static T Get<T>(object target, string field)
	{
		return (T)Editor.Field(target, field).GetValue(target);
	}

	public static FoodProduct Product(string name)
	{
		return Manager<RestaurantManager>().GetFoodProduct(name);
	}

	public static T Control<T>(string name, int n = 1) where T : dfControl
	{
		// n is 1-based and counts in the order that FindObjectsOfType returns. ElementAt throws if
		// fewer than n controls share the name.
		return (T)All<dfControl>().Where(c => c.name == name).ElementAt(n - 1);
	}

	public static Guest Guest(int n = 1) { return All<Guest>().ElementAt(n - 1); }
}
