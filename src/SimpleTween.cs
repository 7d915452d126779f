/*
 * Tweens the cube to the absolute position (9, 4, 0) and to green over four seconds; -1 iterations
 * ping-pong without end.
 */
using UnityEngine;

public class SimpleTween : BaseDemoGUI
{
	public Transform cube;

	private void Start()
	{
		_tween = Go.to
		(
			cube,
			4.0f,
			new GoTweenConfig()
				.position( new Vector3( 9, 4, 0 ), isRelative: false )
				.materialColor( Color.green ) // shader parameter to tween
				.setIterations( -1, GoLoopType.PingPong )
		);
	}
}
