using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and an empty save, as a fresh launch.
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Clear();
		PlayerPrefs.DeleteAll();
		Host.SetScreen(1024, 768);
	}
}
