/*
 * Drives the range's score, countdown, bullet-spark and helper components through the test host's
 * frame and clock steps, checking their visible state after each step. The constructor builds one
 * Score with all its text and image children and a tagged bullet collider. Hit hands that collider
 * to a target as a collision, then lets five frames pass, so each test only adds targets and moves
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RangeTests : SceneTest
{
	readonly Score score;
	readonly Collider bullet;

	public RangeTests()
	{
		score = Make<Score>("Score");
		score.Text = Make<Text>("Text", score.gameObject);
		score.Eagle = Make<Image>("Eagle", score.gameObject);
		score.EagleGold = Make<Image>("EagleGold", score.gameObject);
		score.LightBack = Make<Image>("LightBack", score.gameObject);
		score.StartText = Make<Text>("StartText", score.gameObject);
		score.TimerText = Make<Text>("TimerText", score.gameObject);
		// A two-second round: End is still false 1.6 seconds after the last hit and true 0.9
		// seconds later.
		score.Timer = 2;
		bullet = Make<Collider>("Bullet");
		bullet.gameObject.tag = "Bullet";
	}

	Target MakeTarget(float multiply)
	{
		var target = Make<Target>("Target");
		target.Multiply = multiply;
		return target;
	}

	void Hit(Target target)
	{
		// The relative velocity (0, 30, 40) has magnitude 50; with it a target of Multiply 2 is
		// expected to score 15, and one of Multiply 40 to add 300.
		target.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = bullet, relativeVelocity = new Vector3(0, 30, 40) });
		Host.Frames(5);
	}

	[Fact]
	public void ARoundCountsDownScoresHitsAndPaysOnce()
	{
		PlayerPrefs.SetString("Lang", "EN");
		PlayerPrefs.SetInt("Cash", 200);
		var target = MakeTarget(2);
		var gold = MakeTarget(40);
		// Each countdown text is expected to stay one second, so hits count only after five
		// seconds.
		var texts = new[] { "Prepare!", "3!", "2!", "1!", "Start Chaos!" };
		Host.Frames(1);
		foreach (var text in texts)
		{
			Assert.Equal(text, score.StartText.text);
			Host.Seconds(1);
		}
		Hit(target);
		Assert.Equal(15, score.ScoreAll);
		Assert.Equal("15", score.Text.text);
		Assert.True(score.Eagle.color.a > 0.9f);
		Assert.Equal(score.Timer.ToString("F1") + " sec.", score.TimerText.text);
		Hit(gold);
		Assert.Equal(315, score.ScoreAll);
		Assert.True(score.EagleGold.color.a > 0.9f);
		Host.Seconds(1.6f);
		Assert.False(score.End);
		Assert.True(score.LightBack.color.a < 0.5f);
		Host.Seconds(0.9f);
		Assert.True(score.End);
		// The payout shows in the score text. A hit after the end keeps the 315 points, and three
		// seconds on the cash has grown from 200 to 203 and the home level is loaded.
		Assert.Equal("+3$", score.Text.text);
		Hit(gold);
		Assert.Equal(315, score.ScoreAll);
		Host.Seconds(3);
		Assert.Equal(203, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("Home", PlayerPrefs.GetString("level_load"));
		Assert.Equal(0, Host.Level);
	}

	[Fact]
	public void TheRussianCountdownOpensScoringOnlyAtItsEnd()
	{
		PlayerPrefs.SetString("Lang", "RU");
		var target = MakeTarget(2);
		Host.Frames(1);
		Assert.Equal("Готовься!", score.StartText.text);
		// At 3.5 seconds the countdown is still on "1!", so the hit must score nothing; half a
		// second more brings the start text, and the same hit scores 15.
		Host.Seconds(3.5f);
		Assert.Equal("1!", score.StartText.text);
		Hit(target);
		Assert.Equal(0, score.ScoreAll);
		Host.Seconds(0.5f);
		Assert.Equal("Начинай!", score.StartText.text);
		Hit(target);
		Assert.Equal(15, score.ScoreAll);
	}

	[Fact]
	public void ABulletLeavesASparkWhereItHitsAndTheSparkGoes()
	{
		var spark = Make<Destroy>("Spark");
		spark.Timer = 0.5f;
		Host.Prefab(spark.gameObject);
		var shot = Make<Bullet>("Shot");
		shot.Spark = spark.gameObject;
		Host.Frames(1);
		// A unit normal, so the spark's rotated up axis must match it to four decimals.
		var normal = new Vector3(0.6f, 0, 0.8f);
		shot.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { point = new Vector3(1, 2, 3), normal = normal } } });
		Host.Frames(1);
		Assert.True(shot == null);
		var left = GameObject.Find("Spark(Clone)").transform;
		Assert.Equal(new Vector3(1, 2, 3), left.position);
		var up = left.rotation * Vector3.up;
		Assert.Equal(0, Vector3.Distance(normal, up), 4);
		Host.Seconds(0.5f);
		Assert.True(left == null);
	}

	[Fact]
	public void HelpersFollowTheCameraAndThePlayer()
	{
		var camera = Make("Camera");
		camera.tag = "MainCamera";
		var near = Make<Active_Deactive>("Near");
		var shown = Make("Shown", near.gameObject);
		// Near is about 7.07 units from the camera at first and 9 after the move; its child is
		// expected shown, then hidden.
		near.transform.position = new Vector3(5, 0, 0);
		var look = Make<LookAtPlayer>("Look");
		camera.transform.position = new Vector3(0, 0, 5);
		var player = Make("Player");
		player.tag = "Player";
		var drone = Make<Drone>("Drone");
		Host.Frames(1);
		Assert.True(shown.activeSelf);
		Assert.Equal(player, drone.Player);
		camera.transform.position = new Vector3(-4, 0, 0);
		player.tag = "Untagged";
		Host.Frames(1);
		Assert.False(shown.activeSelf);
		// From the origin, Look should face (-1, 0, 0), toward the moved camera. Drone keeps the
		// player it found in the first frame after that player's tag is cleared.
		Assert.Equal(0, Vector3.Distance(look.transform.rotation * new Vector3(0, 0, 1), new Vector3(-1, 0, 0)), 4);
		Assert.Equal(player, drone.Player);
	}
}
