/*
 * Checks the rifle's workshop behaviour by arranging objects, writing saved values into
 * PlayerPrefs and stepping the host's frames. Parts are saved under keys built from the gun name
 * and the fix point ("Rifle" + "Front", then "Spec" and "Weld"), and a part number counts from 1
 * into a fix point's Parts. Most tests write the keys first and then run one frame, so every Start
 * reads them. Collisions and triggers arrive through SendMessage because nothing here simulates
 * physics.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GunTests : SceneTest
{
	/// <summary>
	/// Writes the three keys for one fix point of the gun named Rifle: the part number, its spec
	/// and its weld.
	/// </summary>
	static void Fit(string point, int number, float spec, float weld)
	{
		PlayerPrefs.SetInt("Rifle" + point, number);
		PlayerPrefs.SetFloat("Rifle" + point + "Spec", spec);
		PlayerPrefs.SetFloat("Rifle" + point + "Weld", weld);
	}

	/// <summary>
	/// FindChild looks only at direct children, so the fix point must sit right under the gun. A
	/// missing one gives null, and GetComponent then throws.
	/// </summary>
	static FixPoint Point(GameObject gun, string name) => gun.transform.FindChild(name).GetComponent<FixPoint>();

	/// <summary>
	/// Compares the three indicators together, so a failure shows the whole pattern at once.
	/// </summary>
	static void Shown(FixPoint point, bool done, bool warning, bool error)
	{
		Assert.Equal(new[] { done, warning, error }, new[] { point.Done.activeSelf, point.Warning.activeSelf, point.Error.activeSelf });
	}

	[Fact]
	public void FittedPartsGiveTheGunTheStatsTheBuyMenuPromised()
	{
		PlayerPrefs.SetString("Lang", "EN");
		Fit("Front", 1, 3.2f, 10);
		// Only the red channel is saved. The unset G and B keys read 0, so the part is coloured
		// (1, 0, 0).
		PlayerPrefs.SetFloat("RifleFrontColorR", 1);
		Fit("Magazine", 2, 50, 0);
		var gun = MakeGun("Rifle");
		var spec = Make<GunSpec>("Spec", gun);
		spec.Power = Make<TextMesh>("Power", spec.gameObject);
		spec.Accuracy = Make<TextMesh>("Accuracy", spec.gameObject);
		spec.Rapidity = Make<TextMesh>("Rapidity", spec.gameObject);
		spec.Recoil = Make<TextMesh>("Recoil", spec.gameObject);
		Host.Frames(1);
		var stats = gun.GetComponent<Gun>();
		Assert.Equal(3.2f, stats.Power);
		// 8 is 10 − 3.2 / 1.6, the same pattern the next test writes out.
		Assert.Equal(8, stats.Recoil, 4);
		Assert.Equal(2.525f, stats.Rapidity, 4);
		Assert.Equal(50, stats.Magazine);
		Assert.True(stats.CanShot);
		var front = Point(gun, "Front");
		// Part number 1 shows Parts[0] and hides the others.
		Assert.Equal(new[] { true, false, false }, front.Parts.Select(p => p.activeSelf));
		Assert.Equal(new Color(1, 0, 0), front.Parts[0].GetComponent<MeshRenderer>().material.color);
		Assert.Equal(1.4f, front.Parts[0].transform.localScale.x);
		Shown(front, true, false, false);
		Assert.Equal("Power: 3.20", spec.Power.text);
		Assert.Equal("Recoil: 8.00", spec.Recoil.text);
		// 3.2 / 2.55 ≈ 1.2549, shown to two places.
		Assert.Equal("Accuracy: 1.25", spec.Accuracy.text);

		var pc = Make<PC>("PCScreenUI");
		pc.BuyMenu = Make("BuyMenu");
		var menu = Make<Text>("Stats", pc.BuyMenu);
		// The buy menu for the same front part must predict the accuracy the fitted gun shows, so
		// its text ends with "Accuracy: 1.25".
		pc.BuyMenuOn(400, "Front", 3.2f, 1);
		Assert.EndsWith(spec.Accuracy.text, menu.text);
	}

	[Fact]
	public void FixPointsShowTheirWeldAndTheGunShootsOnlyWithFrontAndMagazineDone()
	{
		// The front is welded 9, the magazine 0 and the butt 12. The aim sight is never saved, so
		// its number reads 0.
		Fit("Front", 2, 1, 9);
		Fit("Magazine", 1, 20, 0);
		Fit("RifleButt", 3, 0.66f, 12);
		var gun = MakeGun("Rifle");
		Host.Frames(1);
		// A weld of 9 shows only the Warning, and the unsaved aim sight shows the Error. The
		// magazine counts as done even with a weld of 0.
		Shown(Point(gun, "Front"), false, true, false);
		Shown(Point(gun, "Magazine"), true, false, false);
		Shown(Point(gun, "RifleButt"), true, false, false);
		Shown(Point(gun, "AimSight"), false, false, true);
		var stats = gun.GetComponent<Gun>();
		// Recoil takes front spec / 1.6 and the butt spec off 10, giving 10 − 0.625 − 0.66 =
		// 8.715. Accuracy is front / 2.55 plus butt / 6.6, giving 0.392 + 0.1.
		Assert.Equal(10 - 1 / 1.6f - 0.66f, stats.Recoil, 4);
		Assert.Equal(1 / 2.55f + 0.1f, stats.Accuracy, 4);
		// The gun cannot shoot while the front is only warning, even with a finished magazine.
		Assert.False(stats.CanShot);
		// The butt is saved twice, and without a frame the stats follow the last spec, 0.5.
		Point(gun, "RifleButt").SavePart("RifleButt", 1, 0.5f);
		Point(gun, "RifleButt").SavePart("RifleButt", 2, 0.5f);
		Point(gun, "Front").SavePart("Front", 2, 1);
		Assert.Equal(10 - 1 / 1.6f - 0.5f, stats.Recoil, 4);
		Assert.Equal(1 / 2.55f + 0.5f / 6.6f, stats.Accuracy, 4);
		// Raising the weld to 10 and calling SetPart turns the warning into done on the next
		// frame, and the gun can then shoot.
		PlayerPrefs.SetFloat("RifleFrontWeld", 10);
		Point(gun, "Front").SetPart();
		Host.Frames(1);
		Shown(Point(gun, "Front"), true, false, false);
		Assert.True(stats.CanShot);
	}

	[Fact]
	public void InfoPanelsFlashThenFollowShowInfoAndHardImpactsSound()
	{
		var gun = MakeGun("Rifle");
		var stats = gun.GetComponent<Gun>();
		Host.Frames(1);
		// Infos[0] shows after the first frame, and all of them are hidden again after 0.2 s (10
		// frames).
		Assert.True(stats.Infos[0].activeSelf);
		Host.Seconds(0.2f);
		Assert.DoesNotContain(stats.Infos, i => i.activeSelf);
		stats.ShowInfo = true;
		Host.Frames(1);
		Assert.True(stats.Infos.All(i => i.activeSelf));

		var sound = gun.GetComponent<AudioSource>();
		// A relativeVelocity of magnitude 1.5 plays nothing. (0, 3, 4) has magnitude 5, which
		// plays the sound at volume 0.5.
		gun.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(1.5f, 0, 0) });
		Assert.False(sound.isPlaying);
		gun.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 3, 4) });
		Assert.True(sound.isPlaying);
		Assert.Equal(0.5f, sound.volume);
	}

	GameObject GunPrefab()
	{
		var prefab = MakeGun("Gun");
		Host.Prefab(prefab);
		return prefab;
	}

	[Fact]
	public void GunsAreListedSavedOnCollisionsAndBroughtBackNextVisit()
	{
		// The saver gets a prefab gun. After one frame the scene's gun named Rifle is listed as
		// gun_name1, with guns_all reading 2.
		Make<BackupSaver>("Saver").GunBody = GunPrefab();
		var gun = MakeGun("Rifle");
		Host.Frames(1);
		Assert.Equal("Rifle", PlayerPrefs.GetString("gun_name1"));
		Assert.Equal(2, PlayerPrefs.GetInt("guns_all"));
		// Waits 0.2 s, then moves the gun, and the collision saves its new place and rotation.
		Host.Seconds(0.2f);
		gun.transform.position = new Vector3(3, 0, 1);
		var rotation = gun.transform.rotation = Quaternion.Euler(new Vector3(0, 200, 0));
		gun.SendMessage("OnCollisionEnter", new Collision());
		// A second saver object named Rifle, with a Rigidbody, leaves guns_all at 2, so a name is
		// not listed twice.
		Make<ObjectSaver>("Rifle").gameObject.AddComponent<Rigidbody>();
		Host.Frames(1);
		Assert.Equal(2, PlayerPrefs.GetInt("guns_all"));

		// Loading a level destroys every root object at the end of the next frame, so the Rifle is
		// gone and the saver must be made again.
		Application.LoadLevel(1);
		Host.Frames(1);
		Assert.Null(GameObject.Find("Rifle"));
		Make<BackupSaver>("Saver").GunBody = GunPrefab();
		Host.Seconds(0.1f);
		// The gun comes back one unit higher than it was saved, from (3, 0, 1) to (3, 1, 1), with
		// the same rotation.
		Assert.Equal(new Vector3(3, 1, 1), GameObject.Find("Rifle").transform.position);
		Assert.Equal(rotation, GameObject.Find("Rifle").transform.rotation);
		Assert.Equal(2, PlayerPrefs.GetInt("guns_all"));
	}

	[Fact]
	public void AGunLetGoOnTheStationSnapsOnceAndIsSaved()
	{
		var station = Make<GunStation>("Station");
		station.transform.position = new Vector3(2, 1, 0);
		// With a 1 s clip, isPlaying stays true for 50 frames after the sound starts.
		station.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 1 };
		var gun = MakeGun("Rifle");
		Host.Seconds(0.2f);
		// The trigger snaps the gun to the station, makes it kinematic, shows its info and saves
		// its x as Riflex = 2.
		station.gameObject.SendMessage("OnTriggerStay", gun.GetComponent<Collider>());
		Assert.Equal(station.transform.position, gun.transform.position);
		Assert.True(station.GetComponent<AudioSource>().isPlaying);
		Assert.True(gun.GetComponent<Rigidbody>().isKinematic);
		Assert.True(gun.GetComponent<Gun>().ShowInfo);
		Assert.Equal(2, PlayerPrefs.GetFloat("Riflex"));
		// Once released and moved away, the gun is not snapped again by a second trigger.
		gun.GetComponent<Rigidbody>().isKinematic = false;
		gun.transform.position = Vector3.zero;
		station.gameObject.SendMessage("OnTriggerStay", gun.GetComponent<Collider>());
		Assert.Equal(Vector3.zero, gun.transform.position);
	}

	[Fact]
	public void TheRangeGunIsACopyOfTheChosenGunWithoutASaver()
	{
		// gun_now names the gun to load. Its saved front part 2 (spec 1, weld 10) must show up on
		// the copy.
		PlayerPrefs.SetString("gun_now", "Rifle");
		Fit("Front", 2, 1, 10);
		var loader = Make<GunLoad>("Loader");
		loader.transform.position = new Vector3(5, 0, 0);
		loader.GunBody = GunPrefab();
		// After one frame the loader has placed a gun named Rifle at its own position. The gun has
		// no ObjectSaver and adds nothing to guns_all.
		Host.Frames(1);
		var gun = GameObject.Find("Rifle");
		Assert.Equal(new Vector3(5, 0, 0), gun.transform.position);
		Assert.Null(gun.GetComponent<ObjectSaver>());
		Assert.Equal(0, PlayerPrefs.GetInt("guns_all"));
		// Part 2 is Parts[1], and Power equals the front spec of 1.
		Assert.True(Point(gun, "Front").Parts[1].activeSelf);
		Assert.Equal(1, gun.GetComponent<Gun>().Power);
	}

	[Fact]
	public void TheSellMenuListsEachSavedGunOnce()
	{
		// guns_all is 3 with names at 1 and 2, the same count as the saver test, where one gun
		// gave 2.
		PlayerPrefs.SetInt("guns_all", 3);
		PlayerPrefs.SetString("gun_name1", "Rifle");
		PlayerPrefs.SetString("gun_name2", "Pistol");
		var sell = Make<GunSell>("ShopIcon");
		sell.GunSellMenu = Make("GunSellMenu");
		sell.SellTab = Make("SellTab");
		var tab = Make<guntab>("Tab");
		tab.gameObject.tag = "guntab";
		tab.gameObject.AddComponent<Button>();
		tab.gameObject.AddComponent<RectTransform>();
		tab.Text = Make<Text>("Name", Make("Label", tab.gameObject));
		// The tab is a prefab, so despite its guntab tag the search below finds only copies of it.
		Host.Prefab(tab.gameObject);
		sell.gunTab = tab.gameObject;
		// The menu is opened twice, a frame apart, and must still list each gun once.
		sell.EnterSellMenu();
		Host.Frames(1);
		sell.EnterSellMenu();
		Host.Seconds(0.1f);
		var tabs = GameObject.FindGameObjectsWithTag("guntab");
		Assert.Equal(new[] { "Rifle", "Pistol" }, tabs.Select(t => t.GetComponent<guntab>().Text.text));
		// Rows sit 90 units apart, starting at −90. FindGameObjectsWithTag returns them in the
		// order they were made.
		Assert.Equal(new[] { -90f, -180f }, tabs.Select(t => t.GetComponent<RectTransform>().anchoredPosition.y));
		// Clicking the second tab opens the sell tab. Closing the sell menu closes it on the next
		// frame.
		tabs[1].GetComponent<Button>().onClick.Invoke();
		Assert.True(sell.SellTab.activeSelf);
		sell.GunSellMenu.SetActive(false);
		Host.Frames(1);
		Assert.False(sell.SellTab.activeSelf);
	}
}
