/*
 * Builds a flow that schedules two half-second tweens per cube at set start times, sharing one
 * config, runs the flow twice and logs completion.
 */
using UnityEngine;

public class TweenFlowGUI : BaseDemoGUI
{
	public Transform[] cubes;

	private void Start()
	{
		// create a reusable config
		var config = new GoTweenConfig()
			.setEaseType( GoEaseType.QuadIn )
			.materialColor( Color.magenta )
			.eulerAngles( new Vector3( 0, 360, 0 ), isRelative: false )
			.position( new Vector3( 2, 8, 0 ), isRelative: true )
			.setIterations( 2, GoLoopType.PingPong );

		var flow = new GoTweenFlow( new GoTweenCollectionConfig().setIterations( 2 ) );
		flow.setOnCompleteHandler( c => Debug.Log( "flow complete" ) );

		// create a tween for each cube
		var delay = 0f;
		foreach( var cube in cubes )
		{
			var tween = new GoTween( cube, 0.5f, config );
			flow.insert( delay, tween );

			// Start times step by 1 then 0.25 per cube: the first cube's tweens start at 0 and 1,
			// the second's at 1.25 and 2.25.
			delay++;
			var tween2 = new GoTween( cube, 0.5f, config );
			flow.insert( delay, tween2 );

			delay += 0.25f;
		}
		_tween = flow;
	}
}
