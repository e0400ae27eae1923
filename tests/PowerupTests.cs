/*
 * Plays the game scene to check the four power-ups: each one's effect when the player or the
 * nemesis takes it, and the timed drop. Give spawns a power-up with a debug key and moves it onto
 * the taker, so each pick-up happens on the next frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerupTests : SceneTest
{
	/// <summary>
	/// Both are looked up once, after the game scene has loaded in the base constructor.
	/// </summary>
	readonly A_GameManager gm;
	readonly A_Player player;

	public PowerupTests() : base("Game")
	{
		gm = Find<A_GameManager>();
		player = gm.player;
	}

	/// <summary>Drops a power-up with its debug key (1 to 4) and lets the taker meet it.</summary>
	A_Powerup Give(int iKey, Component taker)
	{
		Do("key Alpha" + iKey);
		// Keys 1 to 4 map to indices 0 to 3 of the manager's power-up list.
		A_Powerup powerup = gm.powerupManager.powerUps[iKey - 1];
		Assert.True(gm.powerupManager.IsTherePowerUpOnScreen());
		powerup.transform.position = taker.transform.position;
		Do("wait 0.05");
		Assert.False(powerup.gameObject.activeSelf);
		return powerup;
	}

	[Fact]
	public void PlayerTakesEachPowerupWithItsEffectSoundAndScore()
	{
		// Invincibility keeps six seconds of enemy attacks from changing health before the checks.
		player.bIsInvincible = true;
		Do("wait 6");
		A_Enemy[] enemies = ActiveEnemies();
		Assert.NotEmpty(enemies);
		Give(1, player);
		Assert.Contains("Sound acPickedByPlayer", Printed);
		Assert.All(enemies, e => Assert.False(e.collider2D.enabled));
		Assert.Equal(50, gm.iScore);

		Give(2, player);
		Assert.True(gm.weightsDouble.gameObject.activeSelf && gm.weightsDouble.bDoesBelongToPlayer);
		Assert.Equal(player.transform, gm.weightsDouble.anchorPoint);
		Do("wait 10.1");
		Assert.False(gm.weightsDouble.gameObject.activeSelf);

		// Invincibility is turned off so the damage actually lands before the two heals.
		player.bIsInvincible = false;
		gm.DamagePlayer(Vector3.left * 40);
		Give(3, player);
		Assert.Equal(85, player.health);
		Give(3, player);
		Assert.Equal(100, player.health);

		Give(4, player);
		Do("wait 2");
		Assert.True(Time.timeScale < 1);
		Assert.Contains("texture texFrozenTime alpha", Drawn);
		Do("wait 30");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("texFrozenTime", Drawn);
		Assert.Equal(250, gm.iScore);
	}

	[Fact]
	public void NemesisTakesEachPowerupWithItsEffect()
	{
		A_EnemyCopter nemesis = gm.nemesis;
		// With no minions in the first wave, the nemesis is called at once and given four seconds
		// to arrive.
		gm.waves[0].iMinionAmount = 0;
		gm.Invoke("CallNemesis", 0);
		Do("wait 4");

		Give(1, nemesis);
		Assert.Contains("Sound acPickedByNemesis", Printed);
		// When the nemesis takes the first power-up, the player loses health.
		Assert.Equal(80, player.health);

		Give(2, nemesis);
		Assert.True(gm.weightsDouble.gameObject.activeSelf && !gm.weightsDouble.bDoesBelongToPlayer);
		Assert.Equal(nemesis.transform, gm.weightsDouble.anchorPoint);

		int iHealth = nemesis.health;
		Give(3, nemesis);
		Assert.Equal(iHealth + 25, nemesis.health);

		Give(4, nemesis);
		// The nemesis is moved to a known x and forced to approach, so its speed can be measured:
		// 0.5 s at 7 units a second is 3.5 units.
		nemesis.transform.position = new Vector3(15, 10, 0);
		nemesis.state = A_EnemyCopter.States.STATE_APPROACH_PLAYER;
		Do("wait 0.5");
		// 5 units a second and 2 more while sped up.
		Assert.InRange(15 - nemesis.transform.position.x, 3.2f, 3.6f);
		Assert.Equal(0, gm.iScore);
	}

	[Fact]
	public void APowerupDropsEveryThirtySecondsAtItsOddsAndOneNobodyTakesBreaksOnTheGround()
	{
		// The drag moves the player 960 pixels, or 16 units, to the left, so nobody takes the
		// power-up dropped by key 3.
		Do("press 960 480", "move 0 480", "release", "key Alpha3", "wait 3");
		Assert.Contains("Sound acBroken", Printed);
		Assert.False(gm.powerupManager.IsTherePowerUpOnScreen());

		// A 100 percent chance makes the next roll certain, and together with the earlier 3
		// seconds, the 27.1 seconds of waiting pass the thirty-second mark.
		gm.powerupManager.iPowerupCreationProbability = 100;
		Do("wait 27.1");
		Assert.Contains("so we will create powerup", Printed);
		Assert.True(gm.powerupManager.IsTherePowerUpOnScreen());
	}
}
