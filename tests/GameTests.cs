/*
 * Checks the player, the fireball, the minions, damage, waves, pausing, the HUD, the background
 * and the frame counter in the "Game" scene. Each test drives mouse, keys and time through Do. It
 * then reads positions, states, the Printed log and the Drawn lines of the last GUI pass.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	readonly A_GameManager gm;

	public GameTests() : base("Game") { gm = Find<A_GameManager>(); }

	[Fact]
	public void PlayerFollowsADragInsideTheViewSwaysWhenIdleAndFacesTheColossus()
	{
		A_Player player = gm.player;
		Vector3 vStart = player.transform.position;
		// A new press far from the last mouse position moves nothing; only the drag does.
		Do("press 1500 800", "move 1620 800");
		// A 120-pixel drag moves the player exactly 2 units, which is 60 pixels per unit.
		Assert.Equal(vStart + new Vector3(2, 0, 0), player.transform.position);
		Do("move 3000 -500", "release");
		// A drag far past the screen leaves the player at (15, 17, 0), the limit the test expects
		// inside the view.
		Assert.Equal(new Vector3(15, 17, 0), player.transform.position);

		// Left idle for 0.3 s, the player sways, so its z rotation changes.
		float fAngle = player.transform.rotation.eulerAngles.z;
		Do("wait 0.3");
		Assert.NotEqual(fAngle, player.transform.rotation.eulerAngles.z);

		Assert.False(player.bIsTurnedLeft);
		// Calling the colossus turns the player left, and the player's sprite becomes the one
		// named "spriteLeft".
		gm.Invoke("CallColossus", 0);
		Do("wait 0.1");
		Assert.True(player.bIsTurnedLeft);
		Assert.Equal("spriteLeft", player.spriteRenderer.sprite.name);
	}

	[Fact]
	public void FireballHangsOnItsChainAndItsSwingSoundFollowsItsSpeed()
	{
		A_Player player = gm.player;
		A_Weight weight = player.weight;
		Do("wait 2");
		// After 2 s of hanging, the fireball must be 4.5 to 5.5 units from the player.
		Assert.InRange(Vector3.Distance(weight.transform.position, player.transform.position), 4.5f, 5.5f);
		// Last picks the most recently made object named "Link 9" over any earlier one of that
		// name. That link must sit within 1 unit of the player.
		GameObject link = Engine.objects.Last(go => go.name == "Link 9");
		Assert.InRange(Vector2.Distance(link.transform.position, player.transform.position), 0, 1);

		AudioSource swinging = weight.soundManager.asSwinging;
		float fPitch = swinging.pitch, fVolume = swinging.volume;
		// Each move is 300 pixels, about 5 units, so dragging right and back whips the fireball.
		// Its swing sound must then rise by more than 0.2 in pitch and also grow louder.
		Do("press 960 480", "move 1260 480", "move 1560 480", "move 1260 480", "move 960 480", "release", "wait 0.2");
		Assert.True(swinging.pitch > fPitch + 0.2f);
		Assert.True(swinging.volume > fVolume);
	}

	[Fact]
	public void MinionsFlyAtThePlayerAndDieByTheFireballTheirFallTheirTouchOrDistance()
	{
		A_Player player = gm.player;
		Do("wait 4.5");
		// Single makes the test fail unless exactly one minion is active after 4.5 s.
		A_Enemy enemy = ActiveEnemies().Single();
		float fDistance = Vector3.Distance(enemy.transform.position, player.transform.position);
		Do("wait 0.5");
		Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < fDistance);

		// A minion put on the fireball dies within 0.05 s, plays its hit particles and adds 10 to
		// the score.
		enemy.transform.position = player.weight.transform.position;
		Do("wait 0.05");
		Assert.True(enemy.bIsDead && enemy.hitParticle.isPlaying);
		Assert.Equal(10, gm.iScore);
		// Struck again on its way down, a dead minion scores no more.
		enemy.transform.position = player.weight.transform.position + Vector3.up * 3;
		Do("wait 0.05");
		enemy.transform.position = player.weight.transform.position;
		Do("wait 0.05");
		Assert.Equal(10, gm.iScore);
		// A dead minion is deactivated within 2.5 s.
		Do("wait 2.5");
		Assert.False(enemy.gameObject.activeSelf);

		A_Enemy toucher = ActiveEnemies().First();
		// A minion placed 2 units to the player's right hurts the player within 1 s and loses its
		// collider.
		toucher.transform.position = player.transform.position + new Vector3(2, 0, 0);
		Do("wait 1");
		Assert.True(player.health < 100);
		Assert.False(toucher.collider2D.enabled);

		A_Enemy straggler = ActiveEnemies().First(e => e.collider2D.enabled);
		// A minion moved far off to (-30, 9) is removed by distance within 0.05 s. It turns off
		// its collider and emits exactly one explosion.
		straggler.transform.position = new Vector3(-30, 9, 0);
		Do("wait 0.05");
		Assert.False(straggler.collider2D.enabled);
		Assert.Equal(1, straggler.explosionParticle.iEmitted);
	}

	[Fact]
	public void DamageHurtsKnocksBackShakesAndAtZeroEndsTheGame()
	{
		A_Player player = gm.player;
		Vector3 vCamera = gm.a_camera.transform.position;
		// A hit of 30 leaves 70 health and plays the hit sound. It also makes the body
		// non-kinematic, so the knockback can move it.
		gm.DamagePlayer(Vector3.left * 30);
		Assert.Equal(70, player.health);
		Assert.Contains("Sound acPlayerHit", Printed);
		Assert.False(player.rigidbody2D.isKinematic);
		Do("wait 0.05");
		Assert.NotEqual(vCamera, gm.a_camera.transform.position);
		// After 1 s the body must be kinematic again and the camera back in place. The camera
		// check uses Vector3's 1e-5 tolerance.
		Do("wait 1");
		Assert.True(player.rigidbody2D.isKinematic);
		Assert.Equal(vCamera, gm.a_camera.transform.position);

		// From 70 health, a hit of 80 must leave 0 and not -10. The game then ends: the chain is
		// hidden, the nemesis runs and no more enemies may be made.
		gm.DamagePlayer(Vector3.left * 80);
		Assert.False(player.IsAlive());
		Assert.Equal(0, player.health);
		Assert.False(player.weight.chain.gameObject.activeSelf);
		Assert.Equal(A_EnemyCopter.States.STATE_RUN, gm.nemesis.state);
		Assert.False(gm.AreWeAllowedToCreateEnemy());
		Do("wait 0.1");
		Assert.Contains("label \"GAME OVER\"", Drawn);
	}

	[Fact]
	public void AWaveEndsOnlyOnceItsMinionsAreDestroyedAndItsBossesBeaten()
	{
		// Invincibility keeps the player alive through the 31 s of the first wave.
		gm.player.bIsInvincible = true;
		Assert.Equal(0.2f, gm.fDifficulty);
		Do("wait 31");
		Assert.False(gm.AreWeAllowedToCreateEnemy());
		// Bombing the minions and beating the nemesis is not enough. Four seconds later the
		// difficulty must still be 0.2, because the colossus is left.
		gm.BombardEnemies(true);
		gm.DamageNemesis(Vector3.right * 1000, true);
		Do("wait 4");
		Assert.Equal(0.2f, gm.fDifficulty);

		// Beating the colossus as well starts "Wave 2" within 0.1 s. The difficulty rises from 0.2
		// to 0.5 and enemies may be made again.
		gm.DamageColossus(Vector3.right * 1000, gm.colossus.transform.position, true);
		Do("wait 0.1");
		Assert.Contains("Wave 2", Printed);
		Assert.Equal(0.5f, gm.fDifficulty);
		Assert.True(gm.AreWeAllowedToCreateEnemy());
	}

	[Fact]
	public void EscapePausesAndResumesWithTheScaleTheGameHad()
	{
		gm.SlowTime();
		Do("wait 3");
		float fScale = Time.timeScale;
		Assert.True(fScale < 1);
		Transform weight = gm.player.weight.transform;
		Vector3 vPos = weight.position;

		// While paused, the time scale is 0, so the fireball must not move during the second of
		// waiting.
		Do("key Escape", "wait 1");
		Assert.True(gm.IsGamePaused());
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(vPos, weight.position);
		Assert.Contains("label \"PAUSED\"", Drawn);

		Do("key Escape", "wait 0.1");
		Assert.False(gm.IsGamePaused());
		// On resume the time scale must come back within 0.02 of the slowed scale it had before
		// the pause.
		Assert.Equal(fScale, Time.timeScale, 0.02f);
		Assert.DoesNotContain("PAUSED", Drawn);
	}

	[Fact]
	public void EscapeAfterTheGameOverReturnsToTheMenu()
	{
		// A hit of 100 from full health ends the game, so Escape goes to the menu instead of
		// pausing.
		gm.DamagePlayer(Vector3.left * 100);
		Do("key Escape", "wait 0.1");
		Assert.Contains("Loaded level Menu", Printed);
		Assert.Contains("button \"PLAY\"", Drawn);
	}

	[Fact]
	public void HudShowsScoreAndHealthInTheCurrentLanguage()
	{
		A_Language.language = A_Language.Language.TURKISH;
		gm.IncreaseScore(50);
		gm.DamagePlayer(Vector3.left * 10);
		Do("wait 0.1");
		// In Turkish the labels read "SKOR" and "CAN". After a score of 50 and a hit of 10, they
		// must show 50 and 90.
		Assert.Contains("label \"SKOR: 50\"", Drawn);
		Assert.Contains("label \"CAN: 90\"", Drawn);
	}

	[Fact]
	public void BackgroundLayersScrollAndWrapWithoutAGap()
	{
		A_BackgroundLayer near = Find<A_BackgroundScrollManager>().backgroundLayers[1];
		bool bWrapped = false;
		// The test steps 1200 single frames, which is 20 s at the 60 frames per second the
		// frame-rate test expects.
		for (int i = 0; i < 60 * 20; i++)
		{
			float fX = near.transform.position.x;
			Engine.Frame();
			// The layer scrolls so that x falls, so any frame where x grows marks a wrap.
			bWrapped |= near.transform.position.x > fX;
			foreach (A_BackgroundLayer layer in Find<A_BackgroundScrollManager>().backgroundLayers)
			{
				Bounds a = layer.A.bounds, b = layer.B.bounds;
				// The pair of sprites must cover x from -16 to 16 in every frame. A must start at
				// or left of -16, B must end at or right of 16, and A's right edge may fall short
				// of B's left edge by at most 0.001.
				Assert.True(a.center.x - a.size.x / 2 <= -16 && a.max.x >= b.center.x - b.size.x / 2 - 0.001f && b.max.x >= 16);
			}
		}
		Assert.True(bWrapped);
	}

	[Fact]
	public void FpsCounterShowsTheFrameRate()
	{
		Do("wait 1");
		// After 1 s the drawn counter must read 59 or 60.
		Assert.Matches(new Regex("label \"(59|60)\""), Drawn);
	}
}
