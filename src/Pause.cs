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
		// antinow must start from the stored index so the first click cycles from the saved level,
		// not from 0.
		antinow = UnityEngine.PlayerPrefs.GetInt("AntiAnalising");
		UnityEngine.Resolution[] resolutions = UnityEngine.Screen.resolutions;
		int i;
		for(i = 0; i < (resolutions as System.Array).Length; i++)
		{
			UnityEngine.Debug.Log(((resolutions[i].width) + "x") + resolutions[i].height);
		}
		Player = UnityEngine.GameObject.FindGameObjectWithTag("Player");

		// Stored 1 gives alpha 0 and stored 0 gives alpha 1, so the icon is opaque while the
		// effect flag is 0; an unset key reads as 0.
		var SSAO = (1 - UnityEngine.PlayerPrefs.GetInt("SSAO"));
		UnityEngine.Color tempColor = this.SSAO.color;
		tempColor.a = SSAO;
		this.SSAO.color = tempColor;
		var Vignette = (1 - UnityEngine.PlayerPrefs.GetInt("Vignette"));
		UnityEngine.Color tempColor3 = this.Vignette.color;
		tempColor3.a = Vignette;
		this.Vignette.color = tempColor3;
		var MotionBlur = (1 - UnityEngine.PlayerPrefs.GetInt("MotionBlur"));
		UnityEngine.Color tempColor5 = this.MotionBlur.color;
		tempColor5.a = MotionBlur;
		this.MotionBlur.color = tempColor5;
		var Bloom = (1 - UnityEngine.PlayerPrefs.GetInt("Bloom"));
		UnityEngine.Color tempColor7 = this.Bloom.color;
		tempColor7.a = Bloom;
		this.Bloom.color = tempColor7;

		var tempObject = AntiAnalisings;
		int index;
		index = UnityEngine.PlayerPrefs.GetInt("AntiAnalising");
		// The stored value is an index into AntiAnalisings, not a sample count; an index beyond
		// the array throws here.
		var tempModel = tempObject[index];
		UnityEngine.Color tempColor29 = AntiAnalising.color;
		// Alpha scales with sample count: 8 samples gives full opacity, 2 gives 0.25.
		tempColor29.a = tempModel / 8f;
		AntiAnalising.color = tempColor29;
		var tempString = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")].ToString("F0");
		AntiAnalising.transform.FindChild("X").GetComponent<UnityEngine.UI.Text>().text = tempString + "x";
		UnityEngine.QualitySettings.antiAliasing = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")];
	}
	public void Update()
	{
		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			// While PC is active, Escape only hides the cursor and never opens the menu.
			if(PC.activeSelf != true)
			{
				// With the graphics panel open, Escape returns to the pause panel instead of
				// unpausing.
				if(Graphic != true)
				{
					// bp disables player control and enables the camera blur together, so both
					// must stay in sync with it.
					bp = !bp;
					Player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = !bp;
					Player.GetComponent<Player>().enabled = !bp;
					Player.transform.GetChild(0).GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = bp;
					UnityEngine.Cursor.visible = bp;
				}
				else
				{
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
		if(bp != true)
		{
			// The panel rests at screen height while unpaused and slides to -30 when shown, easing
			// 5% per physics step.
			float tempFloat = UnityEngine.Mathf.Lerp(GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, UnityEngine.Screen.height, 0.05f);
			UnityEngine.Vector2 tempVector = GetComponent<UnityEngine.RectTransform>().anchoredPosition;
			tempVector.y = tempFloat;
			GetComponent<UnityEngine.RectTransform>().anchoredPosition = tempVector;
			// The graphics panel, left with Escape, goes on sliding away after unpausing.
			float tempFloat7 = UnityEngine.Mathf.Lerp(GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, UnityEngine.Screen.height, 0.05f);
			UnityEngine.Vector2 tempVector8 = GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
			tempVector8.y = tempFloat7;
			GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition = tempVector8;
		}
		else
		{
			if(Graphic != true)
			{
				float tempFloat2 = UnityEngine.Mathf.Lerp(GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, -30, 0.05f);
				UnityEngine.Vector2 tempVector2 = GetComponent<UnityEngine.RectTransform>().anchoredPosition;
				tempVector2.y = tempFloat2;
				GetComponent<UnityEngine.RectTransform>().anchoredPosition = tempVector2;
				float tempFloat3 = UnityEngine.Mathf.Lerp(GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, UnityEngine.Screen.height, 0.05f);
				UnityEngine.Vector2 tempVector4 = GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
				tempVector4.y = tempFloat3;
				GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition = tempVector4;
			}
			else
			{
				float tempFloat5 = UnityEngine.Mathf.Lerp(GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, UnityEngine.Screen.height, 0.05f);
				UnityEngine.Vector2 tempVector6 = GetComponent<UnityEngine.RectTransform>().anchoredPosition;
				tempVector6.y = tempFloat5;
				GetComponent<UnityEngine.RectTransform>().anchoredPosition = tempVector6;
				float tempFloat6 = UnityEngine.Mathf.Lerp(GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, -30, 0.05f);
				UnityEngine.Vector2 tempVector7 = GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
				tempVector7.y = tempFloat6;
				GraphicMenu.GetComponent<UnityEngine.RectTransform>().anchoredPosition = tempVector7;
			}
		}
	}
	public void Exit()
	{
		// The menu scene reads level_load, so it must be written before the level loads.
		UnityEngine.PlayerPrefs.SetString("level_load", "Menu");
		UnityEngine.Application.LoadLevel(0);
	}
	public void SetGraphics()
	{
		Graphic = true;
	}
	public void SetGraphicSettings(string effect)
	{
		if(effect != "AntiAnalising")
		{
			// Any stored value other than 1, including an unset key, toggles to 1.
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
			// Steps through AntiAnalisings and wraps to index 0 after the last entry.
			if(antinow < ((AntiAnalisings as System.Array).Length - 1))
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
		// Only the icon for the changed effect is refreshed; the effect component itself is not
		// touched here.
		if(effect == "SSAO")
		{
			var tempObject = (1 - UnityEngine.PlayerPrefs.GetInt(effect));
			UnityEngine.Color tempColor = SSAO.color;
			tempColor.a = tempObject;
			SSAO.color = tempColor;
		}
		if(effect == "Vignette")
		{
			var tempObject2 = (1 - UnityEngine.PlayerPrefs.GetInt(effect));
			UnityEngine.Color tempColor5 = Vignette.color;
			tempColor5.a = tempObject2;
			Vignette.color = tempColor5;
		}
		if(effect == "MotionBlur")
		{
			var tempObject3 = (1 - UnityEngine.PlayerPrefs.GetInt(effect));
			UnityEngine.Color tempColor10 = MotionBlur.color;
			tempColor10.a = tempObject3;
			MotionBlur.color = tempColor10;
		}
		if(effect == "Bloom")
		{
			var tempObject3 = (1 - UnityEngine.PlayerPrefs.GetInt(effect));
			UnityEngine.Color tempColor10 = Bloom.color;
			tempColor10.a = tempObject3;
			Bloom.color = tempColor10;
		}
		if(effect == "AntiAnalising")
		{
			var tempObject4 = AntiAnalisings;
			int index;
			index = UnityEngine.PlayerPrefs.GetInt("AntiAnalising");
			var tempModel = tempObject4[index];
			UnityEngine.Color tempColor14 = AntiAnalising.color;
			tempColor14.a = tempModel / 8f;
			AntiAnalising.color = tempColor14;
			var tempString = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")].ToString("F0");
			AntiAnalising.transform.FindChild("X").GetComponent<UnityEngine.UI.Text>().text = tempString + "x";
			UnityEngine.QualitySettings.antiAliasing = AntiAnalisings[UnityEngine.PlayerPrefs.GetInt("AntiAnalising")];
		}
	}
}
