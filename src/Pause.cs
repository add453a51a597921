/// <summary>
/// Runs the pause menu and its graphics options panel. Escape toggles the paused flag bp, which
/// disables the player's movement scripts, turns on a blur and shows the cursor. FixedUpdate slides
/// the menu and the graphics panel between a shown height of -30 and the screen height. Effect
/// toggles are stored in PlayerPrefs as 0 or 1 and shown as image alpha. The anti-aliasing setting
/// is an index into AntiAnalisings that also sets the quality level.
/// </summary>
[System.Serializable]
public class Pause : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject GraphicMenu;
	public bool Graphic;
	public UnityEngine.UI.Image SSAO;
	public UnityEngine.UI.Image Vignette;
	public UnityEngine.UI.Image MotionBlur;
	public UnityEngine.UI.Image Bloom;
	public UnityEngine.UI.Image AntiAnalising;
	public bool bp;
	public UnityEngine.GameObject Player;
	public int[] AntiAnalisings;
	public int antinow;
	public UnityEngine.GameObject PC;
	public void Start()
	{
		// GetInt returns 0 when the key has never been saved, so the first run starts at index 0.
		antinow = UnityEngine.PlayerPrefs.GetInt("AntiAnalising");
		// The resolution list is only written to the log.
		UnityEngine.Resolution[] resolutions = UnityEngine.Screen.resolutions;
		for(int i = 0; i < resolutions.Length; i++)
		{
			UnityEngine.Debug.Log(resolutions[i].width + "x" + resolutions[i].height);
		}
		Player = UnityEngine.GameObject.FindGameObjectWithTag("Player");

		UnityEngine.Color ssaoColor = SSAO.color;
		// A stored 1 gives alpha 0, and a stored 0 or a missing key gives alpha 1.
		ssaoColor.a = 1 - UnityEngine.PlayerPrefs.GetInt("SSAO");
		SSAO.color = ssaoColor;
		UnityEngine.Color vignetteColor = Vignette.color;
		vignetteColor.a = 1 - UnityEngine.PlayerPrefs.GetInt("Vignette");
		Vignette.color = vignetteColor;
		UnityEngine.Color motionBlurColor = MotionBlur.color;
		motionBlurColor.a = 1 - UnityEngine.PlayerPrefs.GetInt("MotionBlur");
		MotionBlur.color = motionBlurColor;
		UnityEngine.Color bloomColor = Bloom.color;
		bloomColor.a = 1 - UnityEngine.PlayerPrefs.GetInt("Bloom");
		Bloom.color = bloomColor;

		// The stored index must lie inside AntiAnalisings. A sample count of 4 gives alpha 0.5,
		// and 8 gives full alpha.
		int samples = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")];
		UnityEngine.Color antiAliasingColor = AntiAnalising.color;
		antiAliasingColor.a = samples / 8f;
		AntiAnalising.color = antiAliasingColor;
		// "F0" prints the integer without decimals, so 4 becomes "4x".
		AntiAnalising.transform.FindChild("X").GetComponent<UnityEngine.UI.Text>().text = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")].ToString("F0") + "x";
		UnityEngine.QualitySettings.antiAliasing = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")];
	}
	public void Update()
	{
		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			// While PC is active, Escape only hides the cursor and leaves the pause state as it
			// is.
			if(PC.activeSelf != true)
			{
				if(Graphic != true)
				{
					// The flag is flipped first, so that every line below reads the new state.
					bp = !bp;
					Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = !bp;
					Player.GetComponent<Player>().enabled = !bp;
					Player.transform.GetChild(0).GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = bp;
					UnityEngine.Cursor.visible = bp;
				}
				else
				{
					// bp stays true here, so FixedUpdate brings the main pause menu back in place
					// of the graphics panel.
					Graphic = false;
				}
			}
			else
			{
				UnityEngine.Cursor.visible = false;
			}
		}
	}
	public void FixedUpdate()
	{
		// There are three layouts: not paused hides both panels, paused shows the menu, and paused
		// with Graphic set shows only the graphics panel.
		if(bp != true)
		{
			UnityEngine.Vector2 menuPosition = GetComponent<UnityEngine.RectTransform>().anchoredPosition;
			menuPosition.y = UnityEngine.Mathf.Lerp(GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, UnityEngine.Screen.height, 0.05f);
			GetComponent<UnityEngine.RectTransform>().anchoredPosition = menuPosition;
			// The graphics panel, left with Escape, goes on sliding away after unpausing.
			UnityEngine.Vector2 graphicPosition = GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
			graphicPosition.y = UnityEngine.Mathf.Lerp(GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, UnityEngine.Screen.height, 0.05f);
			GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition = graphicPosition;
		}
		else
		{
			if(Graphic != true)
			{
				UnityEngine.Vector2 menuPosition = GetComponent<UnityEngine.RectTransform>().anchoredPosition;
				// Here -30 is the shown height, and the screen height is the hidden one.
				menuPosition.y = UnityEngine.Mathf.Lerp(GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, -30, 0.05f);
				GetComponent<UnityEngine.RectTransform>().anchoredPosition = menuPosition;
				UnityEngine.Vector2 graphicPosition = GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
				graphicPosition.y = UnityEngine.Mathf.Lerp(GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, UnityEngine.Screen.height, 0.05f);
				GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition = graphicPosition;
			}
			else
			{
				UnityEngine.Vector2 menuPosition = GetComponent<UnityEngine.RectTransform>().anchoredPosition;
				menuPosition.y = UnityEngine.Mathf.Lerp(GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, UnityEngine.Screen.height, 0.05f);
				GetComponent<UnityEngine.RectTransform>().anchoredPosition = menuPosition;
				UnityEngine.Vector2 graphicPosition = GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
				graphicPosition.y = UnityEngine.Mathf.Lerp(GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, -30, 0.05f);
				GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition = graphicPosition;
			}
		}
	}
	public void Exit()
	{
		UnityEngine.PlayerPrefs.SetString("level_load", "Menu");
		// Scene index 0 is loaded after the "level_load" key is set to "Menu".
		UnityEngine.Application.LoadLevel(0);
	}
	/// <summary>
	/// Only raises the flag, and FixedUpdate then swaps the panels over the next steps.
	/// </summary>
	public void SetGraphics()
	{
		Graphic = true;
	}
	public void SetGraphicSettings(string effect)
	{
		if(effect != "AntiAnalising")
		{
			// Any stored value other than 1, including a missing key, becomes 1.
			if(UnityEngine.PlayerPrefs.GetInt(effect) == 1)
			{
				UnityEngine.PlayerPrefs.SetInt(effect, 0);
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(effect, 1);
			}
		}
		else
		{
			// The index cycles: with four entries, antinow goes 0, 1, 2, 3 and back to 0.
			if(antinow < AntiAnalisings.Length - 1)
			{
				antinow++;
				UnityEngine.PlayerPrefs.SetInt(effect, antinow);
			}
			else
			{
				antinow = 0;
				UnityEngine.PlayerPrefs.SetInt(effect, antinow);
			}
		}
		// Names with no matching image below only flip their stored value.
		if(effect == "SSAO")
		{
			UnityEngine.Color ssaoColor = SSAO.color;
			ssaoColor.a = 1 - UnityEngine.PlayerPrefs.GetInt(effect);
			SSAO.color = ssaoColor;
		}
		if(effect == "Vignette")
		{
			UnityEngine.Color vignetteColor = Vignette.color;
			vignetteColor.a = 1 - UnityEngine.PlayerPrefs.GetInt(effect);
			Vignette.color = vignetteColor;
		}
		if(effect == "MotionBlur")
		{
			UnityEngine.Color motionBlurColor = MotionBlur.color;
			motionBlurColor.a = 1 - UnityEngine.PlayerPrefs.GetInt(effect);
			MotionBlur.color = motionBlurColor;
		}
		if(effect == "Bloom")
		{
			UnityEngine.Color bloomColor = Bloom.color;
			bloomColor.a = 1 - UnityEngine.PlayerPrefs.GetInt(effect);
			Bloom.color = bloomColor;
		}
		if(effect == "AntiAnalising")
		{
			int samples = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")];
			UnityEngine.Color antiAliasingColor = AntiAnalising.color;
			antiAliasingColor.a = samples / 8f;
			AntiAnalising.color = antiAliasingColor;
			AntiAnalising.transform.FindChild("X").GetComponent<UnityEngine.UI.Text>().text = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")].ToString("F0") + "x";
			UnityEngine.QualitySettings.antiAliasing = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")];
		}
	}
}
