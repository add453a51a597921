using UnityEngine;
using Xunit;

// The tests share one engine, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host's part on a fresh engine: an empty scene at time 0, nothing saved.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
	}

	protected static GameObject Make(string name, GameObject parent = null)
	{
		var made = new GameObject(name);
		if (parent != null) made.transform.SetParent(parent.transform);
		return made;
	}

	protected static T Make<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}
}
