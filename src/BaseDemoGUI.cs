using UnityEngine;

/// <summary>
/// Base of the tween demos. Each demo's Start builds _tween; the first Update after it sets the
/// tween playing. Go.to tweens already play; chains and flows wait for this.
/// </summary>
public class BaseDemoGUI : MonoBehaviour
{
	#region Fields

	protected AbstractGoTween _tween;
	private bool _played;

	#endregion

	private void Update()
	{
		if(!_played)
		{
			_tween.play();
			_played = true;
		}
	}
}
