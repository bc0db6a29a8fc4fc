/*
 * Spawns zombies from a pool assigned in the inspector until a total count is passed, then hands
 * the pool over and removes itself. Start hides the whole pool, stops currentOBJ colliding with
 * the door and starts spawning; each frame checkCurrent counts active pool members, setting
 * createFlg at or below miniNum and clearing it at maxNum. createZombie waits 0.6 seconds,
 * activates the first inactive member at a random or the nearest spawn point, and stops it
 * colliding with every wall.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class scene_spawn : MonoBehaviour
{
	public GameObject[] gameOBJ;
	
	public GameObject[] wall;
	
	public GameObject[] currentOBJ;
	
	private Transform _target;
	
	private GameObject[] spawnTarget;
	
	public int miniNum;
	
	public int maxNum;
	
	public int totalZombie;
	
	public int currentZombie;
	
	public bool createFlg;
	
	public bool randomFlg;
	
	public GameObject door;
	
	private bool waitFLG;
	
	public scene_spawn()
	{
		maxNum = 5;
		totalZombie = 10;
	}
	
	public virtual void Start()
	{
		_target = GameObject.FindWithTag("player").transform;
		spawnTarget = GameObject.FindGameObjectsWithTag("Respawn");
		for (int i = 0; i < gameOBJ.Length; i++)
		{
			gameOBJ[i].active = false;
		}
		if (currentOBJ.Length != 0)
		{
			for (int j = 0; j < currentOBJ.Length; j++)
			{
				Physics.IgnoreCollision(currentOBJ[j].collider, door.collider);
			}
		}
		createFlg = true;
		for (int k = 0; k < miniNum; k++)
		{
			// The first call clears createFlg before its wait, so the calls after it find the flag
			// clear and end at once.
			StartCoroutine(createZombie());
		}
	}
	
	public virtual void checkCurrent()
	{
		if (!waitFLG)
		{
			int num = 0;
			for (int i = 0; i < gameOBJ.Length; i++)
			{
				if (gameOBJ[i].active)
				{
					num++;
				}
			}
			// With miniNum 2 and maxNum 5: 2 active spawns more, 3 or 4 keep the flag as it is, 5
			// stops spawning.
			if (num <= miniNum)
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
		// With totalZombie 10 and a count starting from 0, this triggers once the eleventh spawn
		// has been counted; each pool zombie's EnemyAI gets setSpawn true before the spawner is
		// destroyed.
		if (currentZombie > totalZombie)
		{
			for (int i = 0; i < gameOBJ.Length; i++)
			{
				(gameOBJ[i].GetComponent(typeof (EnemyAI)) as Component).SendMessage("setSpawn", (object) true);
			}
			UnityEngine.Object.Destroy((UnityEngine.Object) gameObject);
		}
	}
	
	public virtual IEnumerator createZombie()
	{
		if (createFlg)
		{
			waitFLG = true;
			createFlg = false;
			yield return new WaitForSeconds(0.6f);
			GameObject spawnedZombie = null;
			for (int loopIndex = 0; loopIndex < gameOBJ.Length; loopIndex++)
			{
				if (!gameOBJ[loopIndex].active)
				{
					spawnedZombie = gameOBJ[loopIndex];
					break;
				}
			}
			// With the whole pool out, no zombie is moved or counted, and spawning tries again.
			if (spawnedZombie == null)
			{
				waitFLG = false;
				createFlg = true;
				yield break;
			}
			currentZombie++;
			// The nearest search starts from the first point and needs a strictly shorter offset,
			// so ties go to the earlier point.
			Vector3 bestOffset = spawnTarget[0].transform.position - _target.position;
			GameObject bestSpawnPoint = spawnTarget[0];
			if (randomFlg)
			{
				bestSpawnPoint = spawnTarget[UnityEngine.Random.Range(0, spawnTarget.Length)];
			}
			else
			{
				for (int spawnIndex = 0; spawnIndex < spawnTarget.Length; spawnIndex++)
				{
					GameObject candidatePoint = spawnTarget[spawnIndex];
					Vector3 candidateOffset = candidatePoint.transform.position - _target.position;
					if (bestOffset.sqrMagnitude > candidateOffset.sqrMagnitude)
					{
						bestOffset = candidateOffset;
						bestSpawnPoint = candidatePoint;
					}
				}
			}
			spawnedZombie.transform.position = bestSpawnPoint.transform.position;
			spawnedZombie.active = true;
			Renderer zombieRenderer = (Renderer) spawnedZombie.GetComponentInChildren(typeof (Renderer));
			zombieRenderer.enabled = true;
			for (int wallIndex = 0; wallIndex < wall.Length; wallIndex++)
			{
				Physics.IgnoreCollision(spawnedZombie.collider, wall[wallIndex].collider);
			}
			waitFLG = false;
			createFlg = true;
		}
	}
}
