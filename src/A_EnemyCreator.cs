/*
 * Spawns enemies at this object's position from a self-rescheduling Invoke loop. An attempt is
 * deferred while the game manager refuses; while the player is within fMinDistanceFromPlayer it
 * retries after 1 s. Otherwise it asks the game manager for the next disabled enemy, with a random
 * y offset.
 */
using UnityEngine;


public class A_EnemyCreator : MonoBehaviour
{
	public A_Player player;
	public A_Enemy enemyPrefab;

	public float fRandomYoffsetLength = 8;
	public float fPhase = 2;

	public float fCreationDelay;
	public float fMinDistanceFromPlayer;

	private const float fMaxCreationDelay = 2;
	private const float fMinCreationDelay = 0.5f;

	public Transform EnemyParentGroup;

	private void EnableThisEnemy(A_Enemy enemy)
	{
		enemy.transform.position = transform.position;
		enemy.enabled = true;
	}



	public A_GameManager gm;

	public void UpdateCreationDelayByDifficulty()
	{
		// Higher difficulty shortens the delay: difficulty 0 gives 2 s, 0.5 gives 1.25 s and 1
		// gives 0.5 s.
		float difficulty = 1 - gm.fDifficulty;
		fCreationDelay = Mathf.Lerp(fMinCreationDelay, fMaxCreationDelay, difficulty);
	}

	private void CreateEnemyIfPlayerIsFar()
	{
		if(!gm.AreWeAllowedToCreateEnemy())
		{
			Invoke("CreateEnemyIfPlayerIsFar", fCreationDelay);
			
			return;
		}

		if(Vector3.Distance(player.transform.position, transform.position) > fMinDistanceFromPlayer)
		{
			float fYbuffer = Random.Range(-fRandomYoffsetLength, fRandomYoffsetLength);
			gm.EnableTheNextDisabledEnemy(transform, fYbuffer);
			UpdateCreationDelayByDifficulty();
			Invoke("CreateEnemyIfPlayerIsFar", fCreationDelay);
		}
		else
			Invoke("CreateEnemyIfPlayerIsFar", 1);
	}

	private void Start()
	{
		fCreationDelay = fMaxCreationDelay;
		Invoke("CreateEnemyIfPlayerIsFar", fCreationDelay + fPhase);
	}

	private void Update()
	{
	}
}
