using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the scene the editor saved, runs the engine stand-in's frames and
/// takes the player's input as typed commands, one a line.
/// </summary>
public class Host
{
	private readonly bool _tweens;

	public static void Main(string[] args)
	{
		Host host = new Host(args.Contains("tweens"));
		string line;
		while((line = Console.ReadLine()) != null)
		{
			host.Execute(line);
		}
	}

	/// <summary>
	/// A seed makes the run repeat.
	/// </summary>
	public Host(bool tweens, int? seed = null)
	{
		_tweens = tweens;
		Engine.Reset();
		if(seed.HasValue)
		{
			UnityEngine.Random.seed = seed.Value;
		}
		if(tweens)
		{
			TweenScene.Build();
		}
		else
		{
			RestaurantScene.Build();
		}
		Engine.Play();
	}

	public void Execute(string line)
	{
		try
		{
			Run(line);
		}
		catch(Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Execute("help");
		}
	}

	private void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int n;
		n = w.Length > 2 && int.TryParse(w[2], out n) ? n : 1;
		switch(w.Length == 0 ? "" : w[0])
		{
			case "":
				break;
			case "wait":
				for(int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.FrameTime); i > 0; --i)
				{
					Engine.Step();
				}
				break;
			case "click":
				Engine.Pointer(w.Length > 1 ? Named(w[1], n) : null, Input.mousePosition, 0);
				break;
			case "point":
				Engine.Pointer(Named(w[1], n), Input.mousePosition, -1);
				break;
			case "rclick":
				Engine.Pointer(null, new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0), 1);
				break;
			case "press":
				dfControl control = UnityEngine.Object.FindObjectsOfType<dfControl>().Where(c => c.name == w[1] && Shown(c)).ElementAtOrDefault(n - 1);
				if(control != null)
				{
					Engine.Pointer(control.gameObject, Input.mousePosition, 0);
				}
				else
				{
					Console.WriteLine("no visible control {0} {1}", w[1], n);
				}
				break;
			case "look":
				Look();
				break;
			default:
				Console.WriteLine("commands: wait S | click [NAME [N]] | point NAME [N] | rclick X Y | press NAME [N] | look");
				break;
		}
	}

	/// <summary>
	/// The n-th scene object of that name, counting from 1.
	/// </summary>
	public static GameObject Named(string name, int n = 1)
	{
		GameObject go = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ElementAtOrDefault(n - 1);
		if(go == null)
		{
			Console.WriteLine("no object {0} {1}", name, n);
		}
		return go;
	}

	/// <summary>
	/// A control is on screen when it and every control above it are visible.
	/// </summary>
	private static bool Shown(dfControl control)
	{
		for(Transform t = control.transform; t != null; t = t.parent)
		{
			dfControl c = t.GetComponent<dfControl>();
			if(c != null && !c.IsVisible)
			{
				return false;
			}
		}
		return true;
	}

	private void Look()
	{
		Console.WriteLine("-- screen --");
		if(_tweens)
		{
			foreach(Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>())
			{
				Console.WriteLine("{0} at {1} turned {2} {3}", r.name, r.transform.position, r.transform.eulerAngles, r.material.color);
			}
			return;
		}
		PrintControl(GameObject.Find("GameUI").transform, "");
		foreach(Agent a in UnityEngine.Object.FindObjectsOfType<Agent>())
		{
			Guest g = a as Guest;
			Console.WriteLine("{0} at {1} {2}{3}", a.name, a.transform.position, a.AIState.GetType().Name, g == null ? "" : " satisfaction " + g.Satisfaction);
		}
		foreach(StorageMarker spot in UnityEngine.Object.FindObjectsOfType<StorageMarker>())
		{
			GameObject meal = spot.Users.FirstOrDefault(u => u != null);
			Console.WriteLine("{0} at {1}: {2}", spot.name, spot.Position, meal == null ? "free" : meal.name);
		}
		Console.WriteLine("Camera at {0}", GameObject.FindGameObjectWithTag("MainCamera").transform.position);
		Console.WriteLine("Money {0}", Game.Instance.GetManager<HotelManager>().Money);
		Console.WriteLine("Clock {0:yyyy-MM-dd HH:mm}", Game.Instance.GetManager<TimeManager>().Date);
		Console.WriteLine("Stock {0}", string.Join(", ", Game.Instance.GetManager<RestaurantManager>().FoodProducts.Select(p => p.Name + " " + p.TotalAmount)));
		Console.WriteLine("Slots {0}", string.Join(", ", UnityEngine.Object.FindObjectsOfType<SupplySlot>().Select(
			s => s.Product == null ? "empty" : string.Format("{0} x{1} {2}h", s.Product.Name, s.Amount, s.ShelfLife))));
	}

	private static void PrintControl(Transform t, string indent)
	{
		dfControl c = t.GetComponent<dfControl>();
		if(c != null && !c.IsVisible)
		{
			return;
		}
		if(c != null)
		{
			dfLabel label = c as dfLabel;
			dfSprite sprite = c as dfSprite;
			dfProgressBar bar = c as dfProgressBar;
			dfFollowObject follow = c.GetComponent<dfFollowObject>();
			Console.WriteLine("{0}{1}{2}{3}{4}{5}", indent, c.name,
				label != null ? " \"" + label.Text + "\"" : "",
				sprite != null ? " [" + sprite.SpriteName + "]" : "",
				bar != null ? " " + bar.Value + " " + bar.ProgressColor : "",
				follow != null && follow.enabled && follow.attach != null ? " on " + follow.attach.name : "");
		}
		for(int i = 0; i < t.childCount; ++i)
		{
			PrintControl(t.GetChild(i), indent + "  ");
		}
	}
}
