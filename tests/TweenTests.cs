/*
 * Checks the right-click camera glide and four tween demos in a tween-enabled scene. Positions,
 * rotations and colours are sampled at chosen times and compared with values eased by hand. Near
 * allows 0.01 world units. Waits ending in .0333 add the frame before tweens start. Cubes collects
 * renderers by name in FindObjectsOfType order, which the tests read as the demo's order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TweenTests
{
	private static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}

	private static Transform[] Cubes(string name)
	{
		return Play.All<Renderer>().Where(r => r.name == name).Select(r => r.transform).ToArray();
	}

	[Fact]
	public void ARightClickOverTheFloorGlidesTheCameraThereAndOverNothingItStays()
	{
		// 1/15 world unit a pixel from the screen's middle: pixel (600, 450) is (13.3, 10) on the floor.
		Play play = new Play().Do("rclick 600 450", "wait 0.2");
		Transform cam = Host.Named("Main Camera").transform;
		Vector3 start = new Vector3(0, 20, 0), target = new Vector3(200 / 15f, 20, 10);
		// QuartInOut after 0.4 of the time: 8 * 0.4^4 of the way.
		Near(start + (target - start) * (8 * 0.4f * 0.4f * 0.4f * 0.4f), cam.position);
		// The glide lasts 0.5 s in all, so 0.2 s is the 0.4 fraction used above and the camera is
		// at the target by now.
		play.Do("wait 0.3");
		Near(target, cam.position);

		// This click hits no floor, so the camera stays where it is.
		play.Do("rclick 790 300", "wait 1");
		Near(target, cam.position);
	}

	[Fact]
	public void SimpleTweenMovesTheCubeToNineFourGreenAndBackForever()
	{
		// The tween runs from the second frame, so 61 frames run it 2 s.
		Play play = new Play(tweens: true).Do("wait 2.0333");
		Transform cube = Cubes("Cube")[0];
		// Halfway through a 4 s linear move toward (9, 4, 0), red has faded to half.
		Near(new Vector3(4.5f, 2, 0), cube.position);
		Assert.Equal(0.5f, cube.GetComponent<Renderer>().material.color.r, 3);
		play.Do("wait 2");
		Near(new Vector3(9, 4, 0), cube.position);
		Assert.Equal(0, cube.GetComponent<Renderer>().material.color.r, 3);
		// The cube then runs back. One second later it is at 6.75, and four more put it at 2.25.
		play.Do("wait 1");
		Near(new Vector3(6.75f, 3, 0), cube.position);
		play.Do("wait 4");
		Near(new Vector3(2.25f, 1, 0), cube.position);
	}

	[Fact]
	public void PathTweenFollowsTheRelativePathFacingTheLookTargetBackAndForth()
	{
		Play play = new Play(tweens: true).Do("wait 2.0333");
		Transform cube = Cubes("PathCube")[0];
		Vector3 start = new Vector3(0, 0, -6);
		Near(start + new Vector3(2, 3, 3.5f), cube.position);
		Vector3 look = Host.Named("LookTarget").transform.position - cube.position;
		// The cube's forward axis points at LookTarget.
		Near(look * (1 / look.magnitude), cube.forward);
		play.Do("wait 2");
		Near(start + new Vector3(4, 5, 6), cube.position);
		play.Do("wait 3");
		Near(start + new Vector3(1, 2, 2.25f), cube.position);
	}

	[Fact]
	public void TheChainMovesTheCubesOneAfterAnotherTwiceThenCompletes()
	{
		// 0.3 s into the first cube's rise: QuadIn has gone 0.6^2 of the relative move (2, 8, 0).
		Play play = new Play(tweens: true).Do("wait 0.3333");
		Transform[] cubes = Cubes("ChainCube");
		Near(new Vector3(-6, 0, 4) + new Vector3(2, 8, 0) * 0.36f, cubes[0].position);
		Near(new Vector3(-4, 0, 4), cubes[1].position);

		// The first cube is back down and the second is 0.3 s into its rise. The second cube also
		// turns and loses green in step with the same 0.36 ease.
		play.Do("wait 1");
		Near(new Vector3(-6, 0, 4), cubes[0].position);
		Near(new Vector3(-4, 0, 4) + new Vector3(2, 8, 0) * 0.36f, cubes[1].position);
		Assert.Equal(360 * 0.36f, cubes[1].eulerAngles.y, 2);
		Assert.Equal(0.64f, cubes[1].GetComponent<Renderer>().material.color.g, 3);
		Near(new Vector3(-2, 0, 4), cubes[2].position);

		play.Do("wait 4.5");
		// The chain message appears once, after the second pass ends between 5.83 s and 6.13 s.
		Assert.DoesNotContain("chain complete", play.Log);
		play.Do("wait 0.3");
		Assert.Single(play.Log.Split('\n'), line => line.Trim() == "chain complete");
	}

	[Fact]
	public void TheFlowStartsEachTweenAtItsTimeSoTheyOverlapThenCompletesAfterTwoPasses()
	{
		// At 1.5 s the first cube's second tween is at its top while the second cube's first rises.
		Play play = new Play(tweens: true).Do("wait 1.5333");
		Transform[] cubes = Cubes("FlowCube");
		// The first cube is at the top of its second tween, and the second cube is a quarter of
		// the way through its first rise.
		Near(new Vector3(4, 8, 4), cubes[0].position);
		Near(new Vector3(4, 0, 4) + new Vector3(2, 8, 0) * 0.25f, cubes[1].position);
		Near(new Vector3(6, 0, 4), cubes[2].position);

		play.Do("wait 7.3");
		// The flow message appears only after both passes end, between 8.83 s and 9.13 s.
		Assert.DoesNotContain("flow complete", play.Log);
		play.Do("wait 0.3");
		Assert.Contains("flow complete", play.Log);
	}
}
