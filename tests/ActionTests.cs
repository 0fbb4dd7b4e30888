using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ActionTests
{
	[Fact]
	public void SequenceMovesThenCallsBackEvenWithTimeStopped()
	{
		EngineHost.Reset();
		Time.timeScale = 0;
		GameObject go = new GameObject("Mover");
		CMoveTo move = go.AddComponent<CMoveTo>();
		move.actionWith(go, new Vector3(0, 2, 0), 0.5f);
		bool called = false;
		CCallFunc call = go.AddComponent<CCallFunc>();
		call.actionWithCallBack(() => called = true);
		CSequence sequence = go.AddComponent<CSequence>();
		sequence.actionWithActions(new CAction[] { move, call });
		sequence.runAction();
		for (int i = 0; i < 24; i++) EngineHost.Frame();
		Assert.False(called);
		for (int i = 0; i < 3; i++) EngineHost.Frame();
		Assert.True(called);
		Assert.Equal(2, go.transform.position.y, 3);
	}
}
