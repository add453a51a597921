/*
 * Runs a timed scoring round and its on-screen feedback. Start shows a countdown in the language
 * stored under "Lang" and then sets Started, after which FixedUpdate runs Timer down and starts
 * Finish once at zero. Each SetScore restarts AddScore, which adds points and briefly raises the
 * Anim and LightNow flags that FixedUpdate reads every step to fade the text, eagle images and
 * backlight. Finish raises End, adds ScoreAll/100 to "Cash" and loads scene 0.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Score : MonoBehaviour
{
	public Text Text;
	public Image Eagle;
	public Image EagleGold;
	public Image LightBack;

	public int ScoreAll;
	public int ScoreNow;
	public bool Anim;
	public bool LightNow;
	public float Timer;
	public bool End;
	bool Finished;

	public bool Started;

	public Text StartText;
	public Text TimerText;

	public virtual IEnumerator Start()
	{
		// If "Lang" is neither "EN" nor "RU", Started is never set, so the timer never runs and
		// every SetScore call is ignored.
		if (PlayerPrefs.GetString("Lang") == "EN")
		{
			StartText.text = "Prepare!";
			yield return new WaitForSeconds(1f);
			StartText.text = "3!";
			yield return new WaitForSeconds(1f);
			StartText.text = "2!";
			yield return new WaitForSeconds(1f);
			StartText.text = "1!";
			yield return new WaitForSeconds(1f);
			StartText.text = "Start Chaos!";
			Started = true;
			yield return new WaitForSeconds(1f);
			StartText.gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetString("Lang") == "RU")
		{
			StartText.text = "Готовься!";
			yield return new WaitForSeconds(1f);
			StartText.text = "3!";
			yield return new WaitForSeconds(1f);
			StartText.text = "2!";
			yield return new WaitForSeconds(1f);
			StartText.text = "1!";
			yield return new WaitForSeconds(1f);
			StartText.text = "Начинай!";
			Started = true;
			yield return new WaitForSeconds(1f);
			StartText.gameObject.SetActive(false);
		}
	}

	public virtual IEnumerator Finish()
	{
		Anim = true;
		LightNow = true;
		yield return new WaitForSeconds(0.2f);
		LightNow = false;
		yield return new WaitForSeconds(1);
		End = true;
		yield return new WaitForSeconds(2);
		// Adding the float share truncates the sum, e.g. Cash 10 and ScoreAll 250 give 12.5,
		// stored as 12.
		PlayerPrefs.SetInt("Cash", (int) (PlayerPrefs.GetInt("Cash") + ScoreAll/100f));
		PlayerPrefs.SetString("level_load", "Home");
		Application.LoadLevel(0);
	}

	public virtual void FixedUpdate()
	{
		if (Started)
		{
			if (Timer > 0)
			{
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so Timer drops by real
				// seconds.
				Timer -= Time.deltaTime;
				TimerText.text = Timer.ToString("F1") + " sec.";
			}
			else if (!Finished)
			{
				// Finished stays set, so Finish starts only once even though Timer stays at or
				// below zero.
				Finished = true;
				StartCoroutine(Finish());
			}

			TimerText.gameObject.SetActive(true);
		}
		else
		{
			TimerText.gameObject.SetActive(false);

		}
		
		if (End)
		{
			// Once End is set, the score text switches to the whole dollars that Finish adds to Cash.
			Text.text = "+" + (ScoreAll/ 100) + "$";
			Text.color = Color.Lerp(Text.color, Color.yellow, 0.3f);
			// Each step keeps 90% of the backlight alpha, e.g. 1, then 0.9, then 0.81.
			var lerp = Mathf.Lerp(LightBack.color.a, 0, 0.1f);
			var tempcol1 = LightBack.color;
            tempcol1.a = lerp;
            LightBack.color = tempcol1;
		}
		else
		{
			if (Anim)
			{
				Text.text = ScoreAll.ToString();
				Text.color = Color.Lerp(Text.color, Color.gray, 0.5f);
				// A single hit of 300 or more lights the gold eagle instead of the plain one.
				if (ScoreNow < 300)
				{
					Eagle.color = Color.Lerp(Eagle.color, Color.white, 0.5f);
				}
				else
				{
					EagleGold.color = Color.Lerp(EagleGold.color, Color.white, 0.5f);
				}
			}
			else if (ScoreNow < 300)
			{
				Eagle.color = Color.Lerp(Eagle.color, new Color(1, 1, 1, 0), 0.1f);
				Text.color = Color.Lerp(Text.color, new Color(1, 1, 1, 0), 0.1f);
			}
			else
			{
				EagleGold.color = Color.Lerp(EagleGold.color, new Color(1, 1, 1, 0), 0.1f);
				Text.color = Color.Lerp(Text.color, new Color(1, 1, 1, 0), 0.1f);
			}


			if (LightNow)
			{
				LightBack.color = Color.Lerp(LightBack.color, Color.white, 0.5f);
			}
			else
			{
				var lerp = Mathf.Lerp(LightBack.color.a, 0, 0.1f);
                var tempcol1 = LightBack.color;
                tempcol1.a = lerp;
                LightBack.color = tempcol1;

            }
		}
	}

	public virtual void SetScore(int score)
	{
		if (End || !Started) return;
		// Stopping the running AddScore restarts the flash timing; its points are already in
		// ScoreAll because they are added before its first wait.
		StopCoroutine("AddScore");
		StartCoroutine("AddScore", score);

	}

	public virtual IEnumerator AddScore(int score)
	{
		ScoreAll += score;
		ScoreNow = score;

		Anim = true;
		LightNow = true;
		yield return new WaitForSeconds(0.2f);
		LightNow = false;
		yield return new WaitForSeconds(1);
		Anim = false;
	}
}
