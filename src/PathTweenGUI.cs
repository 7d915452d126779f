using UnityEngine;

public class PathTweenGUI : BaseDemoGUI
{
	public Transform cube;
	public Transform optionalLookTarget;

	/// <summary>
	/// The path is relative, so both points offset the cube from where it starts. -1 iterations
	/// with PingPong moves it back and forth along the spline forever.
	/// </summary>
	private void Start()
	{
		// Create points for the path
		var points = new[] { new Vector3( 0, 1, 1 ), new Vector3( 4, 5, 6 ) };

		// create the spline for our path. The first argument is our Vector3 points that define
		// the path and the second is an optional parameter to close the spline.
		var spline = new GoSpline( points );

		// create our relative path tween that specifies that we want the cube to look at the target transform the entire tween
		_tween = Go.to(
			cube,
			4,
			new GoTweenConfig()
				.positionPath( spline, true, GoLookAtType.TargetTransform, optionalLookTarget )
				.setIterations( -1, GoLoopType.PingPong )
		);
	}
}
