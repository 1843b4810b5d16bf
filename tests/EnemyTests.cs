/*
 * Drives the GamePlay scene through Play and checks how SniperEnemies set up, react to a first
 * hit, take damage, die and feed the score and kill counters. Each test loads a fresh level, and
 * the timing rests on the wait commands.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static SniperEnemies enemy (string name)
	{
		return Play.find<SniperEnemies> (name);
	}

	[Fact]
	public void enemiesSetUpAfterASecondAndFollowTheirBehaviour ()
	{
		Play.level ("Primary", "GPTarget=Commandors", "S1Primary_Level=2");
		Vector3 start = enemy ("Commandor").transform.position;
		// Placing the player 20 units above the origin is what the aim-angle ranges checked below
		// depend on.
		GameObject.Find ("Player").transform.position = new Vector3 (0, 20, 0);
		// Cloned before the one-second setup, so the copy must get its MyName the same way scene
		// enemies do.
		var spawned = (GameObject)Object.Instantiate (enemy ("Chief").gameObject);
		Play.run ("wait 0.9");
		Assert.False (enemy ("Commandor").canAlertOther);
		Play.run ("wait 2");
		Assert.Equal ("Commandors", enemy ("Commandor").MyName);
		// Only the type named by GPTarget shows the main target pointer.
		Assert.True (enemy ("Commandor").mainTargetPointer.enabled);
		Assert.False (enemy ("Soldier").mainTargetPointer.enabled);
		Assert.Equal (1, enemy ("Soldier").HealthBar.fillAmount);
		Assert.NotEqual (start.x, enemy ("Commandor").transform.position.x);
		Assert.NotEqual (0, enemy ("Soldier").transform.rotation.y);
		Assert.False (enemy ("Chief").gun.GetComponent<MeshRenderer> ().enabled);
		Assert.InRange (enemy ("Soldier").Anim.GetFloat ("VerAimAngle"), 15.5f, 16f);
		Assert.InRange (enemy ("Soldier").Anim.GetFloat ("HorAimAngle"), -1f, 1f);
		Assert.Equal ("Chiefs", spawned.GetComponent<SniperEnemies> ().MyName);
	}

	[Fact]
	public void firstHitAlertsEveryEnemyAndTheyShoot ()
	{
		Play.level ();
		Play.run ("wait 1.5", "call Soldier damageHit 10");
		SniperEnemies[] enemies = Object.FindObjectsOfType<SniperEnemies> ();
		Assert.All (enemies, e => {
			Assert.False (e.canAlertOther);
			Assert.Equal (iMove.LoopType.random, e.Controller.looptype);
		});
		Assert.Equal (100, enemy ("Chief").Health);
		Play.run ("key H");
		Assert.All (enemies, e => {
			// The Soldier took 10 from damageHit and 10 from the key, so 100 drops to 80; the
			// others took only the key, so 100 drops to 90.
			Assert.Equal (e.name == "Soldier" ? 80 : 90, e.Health);
			// The bar tracks Health as a fraction, so 80 gives 0.8.
			Assert.Equal (e.Health / 100, e.HealthBar.fillAmount);
			Assert.True (e.Anim.GetBool ("HitTrg"));
		});
		Assert.True (enemy ("Chief").gun.GetComponent<MeshRenderer> ().enabled);
		string said = Play.run ("wait 8");
		Assert.NotNull (GameObject.Find ("Bullet(Clone)"));
		Assert.Contains ("sound: shot", said);
	}

	[Fact]
	public void eleventhHitKillsAndCountsTheTarget ()
	{
		Play.level ();
		Play.run ("wait 1.5");
		// Ten presses at 10 each take the Chief from 100 to 0 without killing it; death waits for
		// the eleventh press.
		for (int hit = 0; hit < 10; hit++)
			Play.run ("key H");
		Assert.Equal (0, enemy ("Chief").Health);
		Assert.False (enemy ("Chief").Anim.GetBool ("IsDead"));
		Play.run ("key H");
		Assert.True (enemy ("Chief").Anim.GetBool ("IsDead"));
		Assert.Null (GameObject.Find ("Health"));
		Assert.Equal ("300", Play.text ("Score"));
		Assert.Equal (150, PlayerPrefs.GetInt ("LevelBonus"));
		Assert.Equal ("GameUp", PlayerPrefs.GetString ("GameStatus"));
		// A hit on a dead enemy must not score again.
		Play.run ("call Chief damageHit 10");
		Assert.Equal ("300", Play.text ("Score"));
		Assert.All (new[] { "DailyChiefs", "GameChiefs", "DailyRangers", "GameRangers", "DailySoldiers", "GameSoldiers" },
			key => Assert.Equal (1, PlayerPrefs.GetInt (key)));
		Play.run ("wait 2.8");
		Assert.Null (GameObject.Find ("Chief"));
	}

	[Fact]
	public void killOfAnotherTypeScoresButLeavesTheCount ()
	{
		Play.level ("Primary", "GPTarget=Commandors", "GPCommandors=1");
		Play.run ("wait 1.5");
		for (int hit = 0; hit < 11; hit++)
			Play.run ("key H");
		// The target count stays at its starting 1 and no GameUp status is set, though the kills
		// still score 300.
		Assert.Equal ("1", Play.text ("Target"));
		Assert.Equal ("300", Play.text ("Score"));
		Assert.Equal ("", PlayerPrefs.GetString ("GameStatus"));
	}
}
