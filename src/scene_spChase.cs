/*
 * Keeps zombies flagged ForSpawn near the player and respawns them behind the player. Start hides
 * the flagged ones; each frame checkCurrent deactivates flagged zombies beyond DeleteDistance and
 * counts the rest, setting createFlg when none are near and clearing it at maxNum. Update then
 * starts createZombie, which, if createFlg is set, waits 2 seconds and reactivates the first
 * inactive pooled zombie at the nearest spawn point behind the player. waitFLG is held during that
 * wait so checkCurrent leaves the flags alone.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class scene_spChase : MonoBehaviour
{
	private Transform _target;
	
	private GameObject[] gameOBJ;
	
	private GameObject[] spawnTarget;
	
	public int maxNum;
	
	public int totalZombie;
	
	public int currentZombie;
	
	public bool createFlg;
	
	public float DeleteDistance;
	
	private bool waitFLG;
	
	public scene_spChase()
	{
		float single = 5f;
		maxNum = (int) single;
		totalZombie = 10;
		// Compared with a squared distance, so 30 is a radius of about 5.48 units.
		DeleteDistance = 30f;
	}
	
	public virtual void Start()
	{
		_target = GameObject.FindWithTag("player").transform;
		spawnTarget = GameObject.FindGameObjectsWithTag("Respawn");
		gameOBJ = GameObject.FindGameObjectsWithTag("zombie");
		for (int i = 0; i < gameOBJ.Length; i++)
		{
			if ((gameOBJ[i].GetComponent(typeof (EnemyAI)) as EnemyAI).ForSpawn)
			{
				gameOBJ[i].active = false;
			}
		}
	}
	
	public virtual void checkCurrent()
	{
		if (!waitFLG)
		{
			int num = 0;
			for (int i = 0; i < gameOBJ.Length; i++)
			{
				// A placed zombie that died has been destroyed and is passed over.
				if (gameOBJ[i] == null) continue;
				bool forSpawn = (gameOBJ[i].GetComponent(typeof (EnemyAI)) as EnemyAI).ForSpawn;
				if (gameOBJ[i].active)
				{
					if (forSpawn)
					{
						Vector3 vector3 = gameOBJ[i].transform.position - _target.position;
						Debug.Log((object) ("DISTANCE BEWTEEN:::" + vector3.sqrMagnitude + "::::" + DeleteDistance));
						// A zombie 6 units away gives 36 > 30 and is hidden, returning it to the
						// pool.
						if (vector3.sqrMagnitude > DeleteDistance)
						{
							Debug.Log((object) "CHECK HIGH");
							gameOBJ[i].active = false;
						}
						else
						{
							num++;
						}
					}
				}
			}
			// Only flagged zombies count; with 1 to maxNum-1 of them near, createFlg keeps its
			// previous value.
			if (num == 0)
			{
				createFlg = true;
			}
			else
			{
				if (num >= maxNum)
				{
					createFlg = false;
				}
			}
		}
	}
	
	public virtual void Update()
	{
		checkCurrent();
		StartCoroutine(createZombie());
	}
	
	public virtual IEnumerator createZombie()
	{
		Debug.Log((object) ("current+::" + currentZombie + "::::" + totalZombie));
		if (createFlg)
		{
			waitFLG = true;
			// Clearing the flag before the wait makes the coroutines Update starts in later frames
			// end at once, so one spawn is pending at a time.
			createFlg = false;
			yield return new WaitForSeconds(2f);
			GameObject spawnedZombie = null;
			for (int loopIndex = 0; loopIndex < gameOBJ.Length; loopIndex++)
			{
				if (gameOBJ[loopIndex] != null && !gameOBJ[loopIndex].active)
				{
					spawnedZombie = gameOBJ[loopIndex];
					break;
				}
			}
			// With no zombie idle, none is moved or counted, and spawning tries again.
			if (spawnedZombie == null)
			{
				waitFLG = false;
				createFlg = true;
				yield break;
			}
			currentZombie++;
			// The first spawn point is used when no point is behind the player; any point behind
			// beats it, however far.
			Vector3 bestOffset = Vector3.one * Mathf.Infinity;
			GameObject bestSpawnPoint = spawnTarget[0];
			for (int spawnIndex = 0; spawnIndex < spawnTarget.Length; spawnIndex++)
			{
				GameObject candidatePoint = spawnTarget[spawnIndex];
				Vector3 candidateOffset = candidatePoint.transform.position - _target.position;
				// A negative dot product puts the point behind the player's facing; a point 4
				// units behind beats one 9 units behind, and any point in front is skipped.
				if (Vector3.Dot(candidateOffset.normalized, _target.forward) < 0 && bestOffset.sqrMagnitude > candidateOffset.sqrMagnitude)
				{
					bestOffset = candidateOffset;
					bestSpawnPoint = candidatePoint;
				}
			}
			spawnedZombie.transform.position = bestSpawnPoint.transform.position;
			// The zombie is nudged 2 to 3 units along world x from the spawn point.
			float spawnX = spawnedZombie.transform.position.x + UnityEngine.Random.Range(2f, 3f);
			Vector3 spawnPosition = spawnedZombie.transform.position;
			spawnPosition.x = spawnX;
			spawnedZombie.transform.position = spawnPosition;
			spawnedZombie.active = true;
			spawnedZombie.SendMessage("resetAll");
			Renderer zombieRenderer = (Renderer) spawnedZombie.GetComponentInChildren(typeof (Renderer));
			zombieRenderer.enabled = true;
			waitFLG = false;
			// Reopening the flag lets the next frame queue another spawn until checkCurrent counts
			// maxNum near.
			createFlg = true;
		}
	}
}
