/*
 * Drives each level action as a mover would and checks the paths against worked numbers: init at a
 * start point, then call move with a speed until isFinished, collecting every returned position.
 * The run helper stops a path at 10000 steps, so an action that never finishes fails on its counts
 * instead of hanging. The same helper compares two points within a tolerance on each axis.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The movement rules of the level actions, as the enemies and the menu panels play them.
public class ActionTests
{
	/// <summary>
	/// init must come before the first move. Each move returns the new position rather than a step,
	/// which is why the first entry of a run from zero has the speed as its length.
	/// </summary>
	static List<Vector2> run(IAction action, Vector2 start, float speed)
	{
		List<Vector2> listPos = new List<Vector2>();
		action.init(start);
		while(!action.isFinished() && listPos.Count < 10000)
			listPos.Add(action.move(speed));
		return listPos;
	}

	static void same(Vector2 a, Vector2 b, float precision = 0)
	{
		Assert.InRange(a.x, b.x - precision, b.x + precision);
		Assert.InRange(a.y, b.y - precision, b.y + precision);
	}

	[Fact]
	public void LinearGoesAtSpeedAndEndsExactly()
	{
		LinearAction linear = new LinearAction();
		linear.endPos = new Vector2(10, 7.3f);
		List<Vector2> listPos = run(linear, Vector2.zero, 3);
		// Four moves of 3 cover 12, still short of the length, so the fifth move lands on the end
		// point instead of overshooting. The exact float checks then show no drift is left.
		Assert.Equal(5, listPos.Count);   // 12.37 units at 3 a move
		Assert.Equal(3, listPos[0].magnitude, 4);
		Assert.Equal(10f, listPos[4].x);
		Assert.Equal(7.3f, listPos[4].y);
	}

	[Fact]
	public void PauseStaysForItsSeconds()
	{
		PauseAction pause = new PauseAction();
		pause.timePause = 2;
		List<Vector2> listPos = run(pause, new Vector2(4, 5), 3);
		// The speed of 3 moves nothing: the last of the hundred positions is still the start.
		Assert.Equal(100, listPos.Count);   // 2 s of 0.02 s steps
		same(listPos[99], new Vector2(4, 5));
	}

	[Fact]
	public void SinSwingsAcrossTheLine()
	{
		SinAction sin = new SinAction();
		sin.endPos = new Vector2(0, -100);
		sin.sinAmpl = 10;
		sin.sinOsci = 1;
		List<Vector2> listPos = run(sin, Vector2.zero, 5);
		// A 100-unit line at 5 a move takes 20 moves. With one oscillation the sideways offset
		// peaks at sinAmpl a quarter of the way (move 5, y -25) and reaches the other side at
		// three quarters (move 15, y -75).
		same(listPos[4], new Vector2(10, -25), 0.001f);    // a quarter: the full swing
		same(listPos[14], new Vector2(-10, -75), 0.001f);  // three quarters: the other side
		Assert.Equal(20, listPos.Count);
		Assert.Equal(0f, listPos[19].x);
		Assert.Equal(-100f, listPos[19].y);
	}

	[Fact]
	public void BezierFollowsTheCurveAtAboutSpeed()
	{
		BezierAction bezier = new BezierAction();
		bezier.endPos = new Vector2(100, 0);
		bezier.ptControl = new Vector2(50, 100);
		List<Vector2> listPos = run(bezier, Vector2.zero, 5);
		// With ends (0,0) and (100,0) and control (50,100), the curve peaks halfway at 0.25*(0,0)
		// + 0.5*(50,100) + 0.25*(100,0) = (50,50). The highest sampled point must lie near it.
		Vector2 top = listPos[0];
		foreach(Vector2 pos in listPos)
			if(pos.y > top.y)
				top = pos;
		same(top, new Vector2(50, 50), 3);   // the top of the curve
		// Steps are held between 4 and 6 rather than exactly 5. The last step is left out because
		// it only closes the remaining gap.
		for(int i = 1; i < listPos.Count - 1; ++i)
			Assert.InRange((listPos[i] - listPos[i - 1]).magnitude, 4f, 6f);
		Assert.Equal(100f, listPos[listPos.Count - 1].x);
		Assert.Equal(0f, listPos[listPos.Count - 1].y);
	}

	[Fact]
	public void RepeaterPlaysItsListNbTimes()
	{
		RepeaterAction repeater = new RepeaterAction();
		repeater.nb = 3;
		LinearAction there = new LinearAction();
		there.endPos = new Vector2(10, 0);
		LinearAction back = new LinearAction();
		back.endPos = new Vector2(0, 0);
		repeater.listMvt.Add(there);
		repeater.listMvt.Add(back);
		List<Vector2> listPos = run(repeater, Vector2.zero, 5);
		// Each 10-unit leg at 5 a move takes two moves, so one pass is 4 moves and three passes
		// are 12. Index 9 ends the third leg out and index 11 ends the third leg back.
		Assert.Equal(12, listPos.Count);   // 3 times: 2 moves there, 2 back
		same(listPos[9], new Vector2(10, 0));
		same(listPos[11], Vector2.zero);
	}

	[Fact]
	public void RotTurnsAnticlockwiseAndDrawsIn()
	{
		RotAction rot = new RotAction();
		rot.angle = 90;
		rot.center = new Vector2(100, 100);
		rot.trans = 0.5f;
		// The start is 20 from the center. A quarter turn anticlockwise puts the point straight
		// above the center, and trans 0.5 halves the radius to 10, so the path ends at (100,110).
		List<Vector2> listPos = run(rot, new Vector2(120, 100), 1);
		Assert.InRange(listPos.Count, 23, 25);   // about 23.6 units of spiral
		same(listPos[listPos.Count - 1], new Vector2(100, 110), 0.001f);
	}

	[Fact]
	public void CloneSharesNoProgress()
	{
		RepeaterAction repeater = new RepeaterAction();
		repeater.nb = 1;
		LinearAction linear = new LinearAction();
		linear.endPos = new Vector2(0, 10);
		repeater.listMvt.Add(linear);
		// The original has covered 4 of its 10 before it is cloned. The copy, re-inited from
		// (0,-10), moves from its own start, while the original keeps its own progress, so the
		// original can finish while the copy has not.
		repeater.init(Vector2.zero);
		repeater.move(4);
		IAction copy = repeater.clone();
		copy.init(new Vector2(0, -10));
		same(copy.move(4), new Vector2(0, -6));
		same(repeater.move(4), new Vector2(0, 8));
		Assert.False(copy.isFinished());
		same(repeater.move(4), new Vector2(0, 10));
		Assert.True(repeater.isFinished());
		Assert.False(copy.isFinished());
	}
}
