/*
 * Builds a chain that plays one half-second tween per cube in turn, all sharing one config, runs
 * the chain twice, and logs when it completes.
 */
using UnityEngine;

public class TweenChainGUI : BaseDemoGUI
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

		var chain = new GoTweenChain( new GoTweenCollectionConfig().setIterations( 2 ) );
		chain.setOnCompleteHandler( c => Debug.Log( "chain complete" ) );

		// create a tween for each cube
		foreach( var obj in cubes )
		{
			// Each tween, with two ping-pong iterations, moves its cube by (2, 8, 0) and back
			// while spinning and recoloring it.
			var tween = new GoTween( obj, 0.5f, config );
			chain.append( tween );
		}

		_tween = chain;
	}
}
