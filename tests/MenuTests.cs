/*
 * Checks the menus around the game: the loading screen that fades and loads a level, the main
 * menu's language and level buttons, the balance label, the music player and its volume slider,
 * and the pause menu with its graphic settings. Each test builds its objects, lets one frame run
 * Start, then steps frames or seconds and checks PlayerPrefs, Host.Level and component state. A
 * key pressed with Host.Press counts only for the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : SceneTest
{
	GameObject MusicPrefab()
	{
		// Three songs of 1, 2 and 3 s. As a prefab it does nothing until a copy is made.
		var music = Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<Music>().Songs = new[] { new AudioClip { length = 1 }, new AudioClip { length = 2 }, new AudioClip { length = 3 } };
		Host.Prefab(music);
		return music;
	}

	Image StartLoading()
	{
		var loading = Make<Loading>("Loading");
		loading.TintObj = Make("Tint");
		loading.Music = MusicPrefab();
		// The tint starts fully clear, so its alpha shows the fade.
		var tint = loading.TintObj.AddComponent<Image>();
		tint.color = new Color(0, 0, 0, 0);
		return tint;
	}

	[Fact]
	public void AtGameStartLoadingMakesMusicFadesInAndLoadsTheMenu()
	{
		PlayerPrefs.SetString("level_load", "Home");
		var tint = StartLoading();
		// On a first start level_load turns from Home to Menu, and a Music copy is made.
		Host.Frames(1);
		Assert.Equal("Menu", PlayerPrefs.GetString("level_load"));
		Assert.NotNull(GameObject.Find("Music(Clone)"));
		// The tint stays clear for 3 s and is more than half dark by 3.5 s, but no level is loaded
		// before 4 s.
		Host.Seconds(3);
		Assert.Equal(0, tint.color.a);
		Host.Seconds(0.5f);
		Assert.True(tint.color.a > 0.5f);
		Assert.Null(Host.Level);
		Host.Seconds(0.5f);
		Assert.Equal("Menu", Host.Level);
		// Object's == treats a destroyed object as null, so this shows the load took the tint,
		// while the music copy survived it.
		Assert.True(tint == null);
		Assert.NotNull(GameObject.Find("Music(Clone)"));
	}

	[Fact]
	public void ALaterVisitKeepsTheLevelToLoadAndMakesNoMusic()
	{
		// Running 1.2 s first makes this a later visit, so level_load keeps Home and no music is
		// made.
		Host.Seconds(1.2f);
		PlayerPrefs.SetString("level_load", "Home");
		StartLoading();
		Host.Seconds(4.1f);
		Assert.Equal("Home", Host.Level);
		Assert.Null(GameObject.Find("Music(Clone)"));
	}

	[Fact]
	public void MainMenuSetsTheLanguageThatLanguageShows()
	{
		var menu = Make<MainMenu>("Menu");
		menu.Langs = Make("Langs");
		var language = Make<Language>("Language");
		language.EN = Make("EN");
		language.RU = Make("RU");
		// When no language is saved, the first frame sets Lang to EN and hides the language
		// picker.
		Host.Frames(1);
		Assert.Equal("EN", PlayerPrefs.GetString("Lang"));
		Assert.False(menu.Langs.activeSelf);
		menu.ChangeLang();
		Host.Frames(1);
		Assert.True(menu.Langs.activeSelf);
		// After a frame, Language shows RU and hides EN.
		menu.SetLang("RU");
		Host.Frames(1);
		Assert.Equal("RU", PlayerPrefs.GetString("Lang"));
		Assert.False(menu.Langs.activeSelf);
		Assert.True(language.RU.activeSelf);
		Assert.False(language.EN.activeSelf);
	}

	[Fact]
	public void FirstRunSetsEnglishOnceAndTheMenuButtonsLoadOrQuit()
	{
		// The first menu sets the language while none is saved. Once RU is saved, a second menu
		// must keep it.
		Make<MainMenu>("Menu").Langs = Make("Langs");
		Host.Frames(1);
		PlayerPrefs.SetString("Lang", "RU");
		var menu = Make<MainMenu>("Menu");
		menu.Langs = Make("Langs");
		Host.Frames(1);
		Assert.Equal("RU", PlayerPrefs.GetString("Lang"));

		PlayerPrefs.SetInt("Cash", 500);
		// GoHome keeps the cash, sets level_load to Home and loads level 0.
		menu.GoHome();
		Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("Home", PlayerPrefs.GetString("level_load"));
		Assert.Equal(0, Host.Level);

		// Reset clears Host.Level and PlayerPrefs, so the 0 and Home checked after NewGame come
		// from NewGame itself. Cash is written again to show that NewGame sets it to 0.
		Host.Reset();
		PlayerPrefs.SetInt("Cash", 500);
		menu.NewGame();
		Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("Home", PlayerPrefs.GetString("level_load"));
		Assert.Equal(0, Host.Level);
		// Exit only raises QuitAsked.
		menu.Exit();
		Assert.True(Host.QuitAsked);
	}

	[Fact]
	public void BalanceSeedsCashAndShowsItInTheSavedLanguage()
	{
		PlayerPrefs.SetString("Lang", "EN");
		var label = Make<Text>("Cash");
		Make<balance>("Balance").CashText = label;
		// With no Cash saved, balance starts it at 200 and the Music volume at 0.5.
		Host.Frames(1);
		Assert.Equal("BALANCE: 200$", label.text);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Music"));
		// The label is rewritten every frame, so a new Lang shows the Russian text after one
		// frame.
		PlayerPrefs.SetString("Lang", "RU");
		Host.Frames(1);
		Assert.Equal("БАЛАНС: 200$", label.text);
	}

	[Fact]
	public void BalanceSeedsOnlyOnceAndAnotherLanguageKeepsTheLabel()
	{
		Make<balance>("Balance").CashText = Make<Text>("Cash");
		Host.Frames(1);
		// The Cash of 50 written after the first balance must stay 50. With the unknown language
		// DE, the label keeps its old text.
		PlayerPrefs.SetInt("Cash", 50);
		PlayerPrefs.SetString("Lang", "DE");
		var label = Make<Text>("Cash");
		label.text = "old";
		Make<balance>("Balance").CashText = label;
		Host.Frames(1);
		Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("old", label.text);
	}

	[Fact]
	public void MusicPlaysItsSongsAtTheSavedVolume()
	{
		var prefab = MusicPrefab();
		var songs = prefab.GetComponent<Music>().Songs;
		PlayerPrefs.SetFloat("Music", 0.2f);
		// The copy Instantiate makes is not a prefab, so it starts on the next frame and picks one
		// of the three songs.
		var source = ((GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)).GetComponent<AudioSource>();
		Host.Frames(1);
		Assert.Contains(source.clip, songs);
		Assert.True(source.isPlaying);
		// At 1.5 s the source is still playing even if the first song has ended, and its volume is
		// the saved 0.2.
		Host.Seconds(1.5f);
		Assert.True(source.isPlaying);
		Assert.Equal(0.2f, source.volume, 2);
		// Runs 500 frames (10 s at 0.02 s). Each time the clip changes, the song before must have
		// played for at least its length, with 0.001 s slack for float time.
		for (float started = 0, now = 0; now < 10; now += 0.02f)
		{
			var song = source.clip;
			Host.Frames(1);
			if (source.clip == song) continue;
			Assert.True(Time.time - started >= song.length - 0.001f, "a song was cut off");
			started = Time.time;
		}

		var slider = Make<Slider>("Volume");
		var volume = slider.gameObject.AddComponent<MusicVolume>();
		volume.VolumeName = "Music";
		// Start sets the slider from the saved Music volume, and SetVolume writes the new value
		// back.
		Host.Frames(1);
		Assert.Equal(0.2f, slider.value);
		volume.SetVolume(0.7f);
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("Music"));
	}

	Pause StartPause()
	{
		// Builds a Player-tagged player whose camera child has its blur off, a closed PC, an icon
		// for each setting, and an anti-aliasing icon with an X text child for its label. The
		// levels are 0, 2, 4 and 8.
		var player = Make("Player");
		player.tag = "Player";
		player.AddComponent<FirstPersonController>();
		player.AddComponent<Player>();
		Make<BlurOptimized>("Camera", player).enabled = false;
		var pause = Make<Pause>("Pause");
		pause.gameObject.AddComponent<RectTransform>();
		pause.GraphicMenu = Make<RectTransform>("Graphics").gameObject;
		pause.PC = Make("PC");
		pause.PC.SetActive(false);
		pause.SSAO = Make<Image>("SSAO");
		pause.Vignette = Make<Image>("Vignette");
		pause.MotionBlur = Make<Image>("MotionBlur");
		pause.Bloom = Make<Image>("Bloom");
		pause.AntiAnalising = Make<Image>("AntiAnalising");
		Make<Text>("X", pause.AntiAnalising.gameObject);
		pause.AntiAnalisings = new[] { 0, 2, 4, 8 };
		Host.Frames(1);
		return pause;
	}

	static void Escape()
	{
		// The host clears keys at the end of each frame, so the press holds only for the frame run
		// next.
		Host.Press(KeyCode.Escape);
		Host.Frames(1);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		var pause = StartPause();
		var player = GameObject.FindGameObjectWithTag("Player");
		Cursor.visible = false;
		// Pausing turns off the controller and the Player, turns on the camera blur and shows the
		// cursor.
		Escape();
		Assert.True(pause.bp);
		Assert.False(player.GetComponent<FirstPersonController>().enabled);
		Assert.False(player.GetComponent<Player>().enabled);
		Assert.True(player.transform.GetChild(0).GetComponent<BlurOptimized>().enabled);
		Assert.True(Cursor.visible);
		// After 4 s the pause panel has slid to y = −30, compared to 0 decimals.
		Host.Seconds(4);
		Assert.Equal(-30, pause.GetComponent<RectTransform>().anchoredPosition.y, 0);
		Escape();
		Assert.False(pause.bp);
		Assert.True(player.GetComponent<FirstPersonController>().enabled);
		Assert.True(player.GetComponent<Player>().enabled);
		Assert.False(Cursor.visible);
	}

	[Fact]
	public void EscapeWithThePCOrGraphicsOpenAndExit()
	{
		var pause = StartPause();
		pause.PC.SetActive(true);
		Cursor.visible = true;
		// With the PC open, Escape does not pause. It only hides the cursor.
		Escape();
		Assert.False(pause.bp);
		Assert.False(Cursor.visible);

		pause.PC.SetActive(false);
		// With the PC closed, Escape pauses, and the graphics panel then opens and slides to −30.
		// Escape now closes only the graphics and leaves the game paused.
		Escape();
		pause.SetGraphics();
		Host.Seconds(4);
		Assert.Equal(-30, pause.GraphicMenu.GetComponent<RectTransform>().anchoredPosition.y, 0);
		Escape();
		Assert.False(pause.Graphic);
		Assert.True(pause.bp);

		// Exit saves Menu as the level to load and loads level 0.
		pause.Exit();
		Assert.Equal("Menu", PlayerPrefs.GetString("level_load"));
		Assert.Equal(0, Host.Level);
	}

	[Fact]
	public void GraphicSettingsToggleTheEffectsTheCameraRuns()
	{
		var pause = StartPause();
		var camera = Make<CameraSettings>("Camera");
		camera.SSAO = camera.gameObject.AddComponent<ScreenSpaceAmbientOcclusion>();
		camera.Vignette = camera.gameObject.AddComponent<VignetteAndChromaticAberration>();
		camera.MotionBlur = camera.gameObject.AddComponent<CameraMotionBlur>();
		camera.Bloom = camera.gameObject.AddComponent<Bloom>();
		var effects = new MonoBehaviour[] { camera.SSAO, camera.Vignette, camera.MotionBlur, camera.Bloom };
		var icons = new[] { pause.SSAO, pause.Vignette, pause.MotionBlur, pause.Bloom };
		var names = new[] { "SSAO", "Vignette", "MotionBlur", "Bloom" };
		// Each setting toggles. The first call saves 1, clears the icon and turns the camera
		// effect off. The second saves 0 and turns both back on.
		for (int i = 0; i < 4; i++)
		{
			pause.SetGraphicSettings(names[i]);
			Host.Frames(1);
			Assert.Equal(1, PlayerPrefs.GetInt(names[i]));
			Assert.Equal(0, icons[i].color.a);
			Assert.False(effects[i].enabled);
			pause.SetGraphicSettings(names[i]);
			Host.Frames(1);
			Assert.Equal(0, PlayerPrefs.GetInt(names[i]));
			Assert.Equal(1, icons[i].color.a);
			Assert.True(effects[i].enabled);
		}
	}

	[Fact]
	public void AntiAliasingStepsWrapsAndStartsFromTheSavedState()
	{
		// The saved index 2 picks AntiAnalisings[2] = 4, so the label starts at 4x. A saved Bloom
		// of 1 starts its icon cleared.
		PlayerPrefs.SetInt("AntiAnalising", 2);
		PlayerPrefs.SetInt("Bloom", 1);
		var pause = StartPause();
		var label = pause.AntiAnalising.transform.FindChild("X").GetComponent<Text>();
		Assert.Equal("4x", label.text);
		Assert.Equal(0, pause.Bloom.color.a);
		// Each call steps to the next level, 4 → 8 → 0 (wrapping) → 2, and sets
		// QualitySettings.antiAliasing and the label. The icon alpha is 1 at 8x and 0.25 at 2x.
		pause.SetGraphicSettings("AntiAnalising");
		Assert.Equal(8, QualitySettings.antiAliasing);
		Assert.Equal(1, pause.AntiAnalising.color.a);
		Assert.Equal("8x", label.text);
		pause.SetGraphicSettings("AntiAnalising");
		Assert.Equal(0, QualitySettings.antiAliasing);
		Assert.Equal("0x", label.text);
		pause.SetGraphicSettings("AntiAnalising");
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.Equal(0.25f, pause.AntiAnalising.color.a);
	}
}
