using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests
{
	public BuildTests() { EngineHost.Reset(); }

	[Fact]
	public void PersistentObjectSurvivesALevelLoad()
	{
		var kept = new GameObject("permanentobjects");
		kept.AddComponent<PersistentObject>();
		var other = new GameObject("scenery");
		EngineHost.Step();
		Application.LoadLevel("B01");
		EngineHost.Step();
		Assert.Equal("B01", Application.loadedLevelName);
		Assert.True(kept);
		Assert.False(other);
	}
}
