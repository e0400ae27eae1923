/*
 * Checks the three bosses' behaviour in the "Game" scene. Each test drives time and input through
 * Do scripts ("wait", "press", "move", "release", "key") and then reads boss states, positions,
 * health and the Printed log. The constructor takes the game manager, the player and the nemesis
 * for every test, and empties the first wave of minions.
 */
using UnityEngine;
using Xunit;
using States = A_EnemyCopter.States;

public class BossTests : SceneTest
{
	readonly A_GameManager gm;
	readonly A_Player player;
	readonly A_EnemyCopter nemesis;

	public BossTests() : base("Game")
	{
		gm = Find<A_GameManager>();
		player = gm.player;
		nemesis = gm.nemesis;
		// No minions, so that only the boss hurts the player.
		gm.waves[0].iMinionAmount = 0;
	}

	/// <summary>Puts the player beside the target and sends its fireball at it, as a swing would.</summary>
	void SwingAt(Vector3 vTarget, float fGap)
	{
		// The player is put fGap units to the right of the target, so the fireball swung leftwards
		// from there passes over it.
		player.transform.position = vTarget + Vector3.right * fGap;
		// The fireball is moved along with the player, so the swing starts from the player's new
		// spot and not from where the fireball hung before.
		player.weight.transform.position = player.transform.position;
		// At 25 units per second to the left, the fireball could cover up to 7.5 units in the 0.3
		// s wait, before chain, gravity and drag act on it. That is more than the gaps of 4.1 and
		// 6.1 the tests use.
		player.weight.rigidbody2D.velocity = new Vector2(-25, 0);
		Do("wait 0.3");
	}

	[Fact]
	public void NemesisComesSwingsAtThePlayerIsDazedByTheFireballAndWhenBeatenRunsOffAndWaits()
	{
		// By 10.8 s the nemesis must have been activated. The next second shows it moving left
		// with its own fireball active.
		Do("wait 10.8");
		Assert.Contains("Nemesis activated", Printed);
		float fX = nemesis.transform.position.x;
		Do("wait 1");
		Assert.True(nemesis.transform.position.x < fX);
		Assert.True(nemesis.weight.gameObject.activeSelf);

		// Eight more seconds with no minions leave only the nemesis to lower the player's health.
		Do("wait 8");
		Assert.True(player.health < 100);

		SwingAt(nemesis.transform.position, 4.1f);
		Assert.Contains("Nemesis health: ", Printed);
		Assert.True(nemesis.health < 280);

		// A hit that leaves it at exactly zero beats it.
		gm.DamageNemesis(Vector3.right * nemesis.health, true);
		Assert.Equal(States.STATE_DAZED, nemesis.state);
		// Ten seconds after being beaten it must be waiting again, at x of 24 or more, with its
		// fireball hidden.
		Do("wait 10");
		Assert.Equal(States.STATE_WAIT, nemesis.state);
		Assert.True(nemesis.transform.position.x >= 24);
		Assert.False(nemesis.weight.gameObject.activeSelf);
	}

	[Fact]
	public void NemesisTooCloseBacksOffForTwoSecondsBeforeItSwingsButAHitStillDazesIt()
	{
		// The player waits at the left and, with the nemesis close, darts back at it.
		Do("press 960 480", "move 660 480", "release", "wait 11");
		// The test steps in 0.02 s waits until the approaching nemesis is within 9 units, so the
		// following drag starts from a known distance.
		while (Vector3.Distance(nemesis.transform.position, player.transform.position) > 9)
			Do("wait 0.02");
		Assert.Equal(States.STATE_APPROACH_PLAYER, nemesis.state);
		// Dragging 5 units back to the right closes in on the nemesis. Within 0.05 s that makes it
		// back off.
		Do("press 660 480", "move 960 480", "release", "wait 0.05");
		Assert.Equal(States.STATE_UNAPPROACH_PLAYER, nemesis.state);

		Do("wait 1.4");
		Assert.True(Vector3.Distance(nemesis.transform.position, player.transform.position) > 5);
		Assert.Equal(States.STATE_UNAPPROACH_PLAYER, nemesis.state);
		// While backing off, a hit of 9 is not taken but one of 20 is, and that one dazes it.
		// After 1.5 s it is swinging.
		Assert.False(nemesis.TakeDamage(Vector3.right * 9, true));
		Assert.True(nemesis.TakeDamage(Vector3.right * 20, true));
		Assert.Equal(States.STATE_DAZED, nemesis.state);
		Do("wait 1.5");
		Assert.Equal(States.STATE_SWINGING, nemesis.state);

		// Away from the middle of the world, backing off still leads away from the player.
		Do("press 960 480", "move 1560 480", "release", "wait 1");
		// With the nemesis 3 units to the player's right, backing off must raise its x, away from
		// the player.
		nemesis.transform.position = player.transform.position + Vector3.right * 3;
		nemesis.state = States.STATE_UNAPPROACH_PLAYER;
		float fX = nemesis.transform.position.x;
		Do("wait 0.1");
		Assert.True(nemesis.transform.position.x > fX);
	}

	[Fact]
	public void NemesisChasesAPowerupOnScreen()
	{
		// After the Alpha3 key press, 0.1 s is enough for the nemesis to switch to chasing the
		// powerup.
		Do("wait 11", "key Alpha3", "wait 0.1");
		Assert.Equal(States.STATE_APPROACH_POWER_UP, nemesis.state);
	}

	[Fact]
	public void ColossusMovesInFiresAtThePlayerHurtsOnTouchTakesDamageAndRetreatsWhenBeaten()
	{
		A_EnemyColossus colossus = gm.colossus;
		Assert.False(colossus.gameObject.activeSelf);
		// Called as its wave calls it, before the nemesis comes.
		gm.Invoke("CallColossus", 0);
		Do("wait 0.1");
		Assert.True(colossus.gameObject.activeSelf && colossus.IsAlive());
		Assert.Contains("GETTING_ACTIVATED", Printed);
		Do("wait 4");
		Assert.Contains("\nACTIVE\n", Printed);
		// After about 4 s of moving in, the colossus must stand between x = -12 and x = -9.
		Assert.InRange(colossus.transform.position.x, -12, -9);
		Do("wait 4");
		// The stub's AudioSource.Play logs "Sound " plus the clip's name, so this line shows that
		// the colossus fired.
		Assert.Contains("Sound acGetFired", Printed);
		Assert.True(player.health < 100);

		// While invincible, the player is not hurt by the colossus's fire during the swing check.
		// The score gained must equal the health the colossus lost.
		player.bIsInvincible = true;
		int iScore = gm.iScore, iHealth = colossus.health;
		SwingAt(colossus.transform.position, 6.1f);
		Assert.True(colossus.health < iHealth);
		Assert.Equal(iHealth - colossus.health, gm.iScore - iScore);

		player.bIsInvincible = false;
		int iPlayerHealth = player.health;
		// Placed 4 units to the colossus's right, the player must lose exactly 1 health within
		// 0.05 s from touching it.
		player.transform.position = colossus.transform.position + Vector3.right * 4;
		Do("wait 0.05");
		Assert.Equal(iPlayerHealth - 1, player.health);

		// A hit of 1000 beats the colossus. It then deactivates within about 5 s.
		gm.DamageColossus(Vector3.right * 1000, colossus.transform.position, true);
		Do("wait 1");
		Assert.Contains("GETTING_DEACTIVATED", Printed);
		Do("wait 4");
		Assert.False(colossus.gameObject.activeSelf || colossus.IsAlive());
	}
}
