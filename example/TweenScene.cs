using UnityEngine;
using static Editor;

/// <summary>
/// The tween demo scene: each demo script on its own object, with its cubes.
/// </summary>
public static class TweenScene
{
	public static void Build()
	{
		Add<SimpleTween>(New("SimpleTween", Vector3.zero), "cube", Cube("Cube", new Vector3(0, 0, 0)));
		Add<PathTweenGUI>(New("PathTweenGUI", Vector3.zero), "cube", Cube("PathCube", new Vector3(0, 0, -6)),
			"optionalLookTarget", New("LookTarget", new Vector3(8, 0, 0)).transform);
		Transform[] chainCubes = { Cube("ChainCube", new Vector3(-6, 0, 4)), Cube("ChainCube", new Vector3(-4, 0, 4)), Cube("ChainCube", new Vector3(-2, 0, 4)) };
		Add<TweenChainGUI>(New("TweenChainGUI", Vector3.zero), "cubes", chainCubes);
		Transform[] flowCubes = { Cube("FlowCube", new Vector3(2, 0, 4)), Cube("FlowCube", new Vector3(4, 0, 4)), Cube("FlowCube", new Vector3(6, 0, 4)) };
		Add<TweenFlowGUI>(New("TweenFlowGUI", Vector3.zero), "cubes", flowCubes);
	}

	private static Transform Cube(string name, Vector3 position)
	{
		GameObject cube = New(name, position);
		Add<Renderer>(cube);
		Box(cube, new Vector3(1, 1, 1));
		return cube.transform;
	}
}
