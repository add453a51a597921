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

	/// <summary>
	/// A gun as the workshop holds it: fix points named by part type, each with its parts, and a
	/// Silencer point under the first child of every front. Front is not the first point, as the
	/// order in which points start is not fixed.
	/// </summary>
	protected static GameObject MakeGun(string name)
	{
		var gun = Make(name);
		gun.tag = "Object";
		gun.AddComponent<Rigidbody>();
		gun.AddComponent<Collider>();
		gun.AddComponent<AudioSource>().clip = new AudioClip { length = 1 };
		gun.AddComponent<Gun>().Infos = new[] { Make("Info", gun), Make("Info", gun) };
		gun.AddComponent<ObjectSaver>();
		foreach (var type in new[] { "RifleButt", "Front", "Magazine", "AimSight" })
			MakeFixPoint(type, gun, gun, type == "AimSight" ? 4 : 3);
		return gun;
	}

	static void MakeFixPoint(string type, GameObject parent, GameObject gun, int parts)
	{
		var point = Make<FixPoint>(type, parent);
		point.GunBody = gun;
		point.Done = Make("Done", point.gameObject);
		point.Warning = Make("Warning", point.gameObject);
		point.Error = Make("Error", point.gameObject);
		point.Parts = new GameObject[parts];
		for (int i = 0; i < parts; i++)
		{
			var part = point.Parts[i] = Make(type + (i + 1), point.gameObject);
			part.AddComponent<MeshRenderer>().material = new Material { name = "Body" };
			if (type == "Front") MakeFixPoint("Silencer", Make("Barrel", part), gun, 1);
		}
	}
}
