using UnityEngine;

/// <summary>
/// The core of the game scene: the minion pool, the waves, the score, pause and game over. Damage
/// and power-up effects are handed on to the parts that hold them.
/// </summary>
public class A_GameManager : MonoBehaviour
{
	public static string sVersion = "v1.0";

	public A_Camera a_camera;
	public A_Player player;
	public A_EnemyCopter nemesis;
	public A_EnemyColossus colossus;
	public A_PowerupManager powerupManager;
	public A_TimeManipulation timeManipulation;
	public A_EnemyCreator enemyCreator;
	public A_WeightsDouble weightsDouble;
	public A_Wave[] waves;

	public int iEnemyPoolSize = 20;
	public float fSlowTimeSeconds = 5;
	public float fBombDamage = 20;

	/// <summary>
	/// 0 to 1, set by the current wave's minion difficulty.
	/// </summary>
	public float fDifficulty;
	public int iScore;

	private A_Enemy[] enemies;
	private int iNextEnemy;

	private int iCurrentWave = -1;
	private int iCreatedEnemyCount;
	private int iDestroyedEnemyCount;
	private bool bIsNemesisBeaten;
	private bool bIsColossusBeaten;

	private bool bIsPaused;
	private bool bIsGameOver;
	private float fTimeScaleBeforePause;

	void Start()
	{
		enemies = new A_Enemy[iEnemyPoolSize];
		for (int i = 0; i < iEnemyPoolSize; i++)
		{
			enemies[i] = Instantiate(enemyCreator.enemyPrefab) as A_Enemy;
			enemies[i].Init(i, this, enemyCreator.EnemyParentGroup, player);
			enemies[i].gameObject.SetActive(false);
		}
		StartNextWave();
	}

	private A_Wave CurrentWave()
	{
		return waves[iCurrentWave];
	}

	private void StartNextWave()
	{
		// After the last wave, the last one repeats.
		if (iCurrentWave < waves.Length - 1)
			iCurrentWave++;
		A_Wave wave = CurrentWave();
		print("Wave " + (iCurrentWave + 1));

		// Levels 1 to 10 give 0.1 to 1.0.
		fDifficulty = wave.iMinionDifficulty / 10f;
		iCreatedEnemyCount = 0;
		iDestroyedEnemyCount = 0;
		bIsNemesisBeaten = !wave.DoesNemesisExists();
		bIsColossusBeaten = !wave.DoesColossusExists();

		if (wave.DoesNemesisExists())
			Invoke("CallNemesis", nemesis.fNemesisCallDelay);
		if (wave.DoesColossusExists())
			Invoke("CallColossus", colossus.fCallDelay);
	}

	private void CallNemesis()
	{
		nemesis.Activate(CurrentWave().iNemesisDifficulty / 10f);
	}

	private void CallColossus()
	{
		colossus.gameObject.SetActive(true);
		colossus.GetCalled(CurrentWave().iColossusDifficulty / 10f);
	}

	private void StartNextWaveIfCleared()
	{
		if (iDestroyedEnemyCount >= CurrentWave().iMinionAmount && bIsNemesisBeaten && bIsColossusBeaten)
			StartNextWave();
	}

	public bool AreWeAllowedToCreateEnemy()
	{
		return player.IsAlive() && iCreatedEnemyCount < CurrentWave().iMinionAmount;
	}

	/// <summary>
	/// Takes the next inactive minion of the pool; nothing happens while all are active.
	/// </summary>
	public void EnableTheNextDisabledEnemy(Transform t, float fYOffset)
	{
		for (int i = 0; i < enemies.Length; i++)
		{
			A_Enemy enemy = enemies[(iNextEnemy + i) % enemies.Length];
			if (enemy.gameObject.activeSelf)
				continue;

			iNextEnemy = (enemy.id + 1) % enemies.Length;
			enemy.transform.position = t.position + Vector3.up * fYOffset;
			enemy.Reset();
			enemy.gameObject.SetActive(true);
			iCreatedEnemyCount++;
			return;
		}
	}

	public void ReportDestroyedEnemy()
	{
		iDestroyedEnemyCount++;
		StartNextWaveIfCleared();
	}

	public void ReportNemesisDefeat()
	{
		bIsNemesisBeaten = true;
		StartNextWaveIfCleared();
	}

	public void ReportColossusDefeat()
	{
		bIsColossusBeaten = true;
		StartNextWaveIfCleared();
	}

	public void ReportPlayerDeath()
	{
		bIsGameOver = true;
	}

	public void IncreaseScore(int iAmount)
	{
		iScore += iAmount;
	}

	public void DamagePlayer(Vector3 vDamage)
	{
		player.TakeDamage(vDamage);
	}

	public void DamageNemesis(Vector3 vDamage, bool bDidPlayerGiveDamage)
	{
		nemesis.TakeDamage(vDamage, bDidPlayerGiveDamage);
	}

	public void DamageColossus(Vector3 vDamage, Vector3 vDamagePos, bool bDidPlayerGiveDamage)
	{
		colossus.TakeDamage(vDamage, vDamagePos, bDidPlayerGiveDamage);
	}

	public void IncreaseHealth(int iHealth)
	{
		player.IncreaseHealth(iHealth);
	}

	public void IncreaseNemesisHealth(int iHealth)
	{
		nemesis.IncreaseHealth(iHealth);
	}

	public void SlowTime()
	{
		timeManipulation.StartSlowingTime(fSlowTimeSeconds);
	}

	public void SpeedNemesis()
	{
		nemesis.IncreaseSpeed();
	}

	/// <summary>
	/// The player's bomb explodes every active minion; the nemesis' bomb hurts the player.
	/// </summary>
	public void BombardEnemies(bool bDidPlayerTakeIt)
	{
		a_camera.Shake(true);
		if (!bDidPlayerTakeIt)
		{
			DamagePlayer(Vector3.left * fBombDamage);
			return;
		}

		for (int i = 0; i < enemies.Length; i++)
		{
			if (enemies[i].gameObject.activeSelf)
				enemies[i].GetHit(Vector3.up * enemies[i].fMinHitSpeedMagnitude, true, false);
		}
	}

	public void TieBonusWeight(bool bForPlayer, float fActiveTime)
	{
		weightsDouble.Tie(bForPlayer ? player.transform : nemesis.transform, bForPlayer);
		// A second pick-up starts the time anew.
		CancelInvoke("UntieBonusWeight");
		Invoke("UntieBonusWeight", fActiveTime);
	}

	private void UntieBonusWeight()
	{
		weightsDouble.Deactivate();
	}

	public bool IsGamePaused()
	{
		return bIsPaused;
	}

	public bool IsGameOver()
	{
		return bIsGameOver;
	}

	public bool AreImageEffectsUsable()
	{
		return SystemInfo.supportsImageEffects;
	}

	void Update()
	{
		if (!A_InputManager.IsEscapeButtonPressed())
			return;

		if (bIsGameOver)
		{
			Application.LoadLevel("Menu");
			return;
		}

		// Resumes with the scale the game had, which may be slowed.
		if (bIsPaused)
		{
			Time.timeScale = fTimeScaleBeforePause;
		}
		else
		{
			fTimeScaleBeforePause = Time.timeScale;
			Time.timeScale = 0;
		}
		bIsPaused = !bIsPaused;
	}
}
