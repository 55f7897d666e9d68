/*
 * Start waits 0.5 s, places one random wall on each side, then works out how many formation walls
 * fit along each axis and the gap between them. Update adds time and, while the game is alive,
 * spawns a random wall every spawnDelay seconds, shortening the delay toward spawnDelayMinimum.
 * Each time the random spawn count reaches randomSpawnsTriggerFormation, it starts SpawnFormation,
 * which lays a row of walls along one edge. Consecutive walls in that row are spaced in time by
 * the formation walls' shared speed.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class WallSpawn : MonoBehaviour
{
	public GameObject randomWallPrefab;
	
	public GameObject formationWallPrefab;
	
	public float ySpawnPostion = 0.75F;
	
	public float spawnDelay = 1.5F;
	
	public float spawnDelayDecrease = 0.05F;
	
	public float spawnDelayMinimum = 0.5F;
	
	public float wallWidth = 6F;
	
	public float minWallDistanceX = 1.5F;
	
	public float minWallDistanceZ = 2.5F;
	
	private float spawnTimer;
	
	private bool spawning;
	
	public int randomSpawnsTriggerFormation = 10;
	
	private int randomSpawnCounter;
	
	private float spawnFormationTimer;
	
	private int wallSpacesX;
	
	private int wallSpacesZ;
	
	private float spaceBetweenWallsX;
	
	private float spaceBetweenWallsZ;
	
	private float screenWidth;
	
	private float screenHeight;
	
	public virtual IEnumerator Start()
	{
		randomSpawnCounter = 0;
		yield return new WaitForSeconds(0.5f);
		// The four opening spawns raise randomSpawnCounter to 4, so with the default of 10 the
		// first formation follows six timed spawns.
		for (int i = 0; i < 4; i++)
		{
			SpawnRandom(i);
		}
		// These sums equal the span of the play area only when wrapMin is not positive. For
		// example, wrapMin.x of -15 and wrapMax.x of 15 give a width of 30.
		screenWidth = Mathf.Abs(GameLogic.wrapMin.x) + GameLogic.wrapMax.x;
		screenHeight = Mathf.Abs(GameLogic.wrapMin.y) + GameLogic.wrapMax.y;
		// Example: width 30 and wallWidth 6 give 5 spaces with gaps of (30-30)/4 = 0. That is
		// below minWallDistanceX of 1.5, so the loop drops to 4 spaces with a gap of (30-24)/3 =
		// 2.
		wallSpacesX = Mathf.FloorToInt(screenWidth / wallWidth);
		wallSpacesZ = Mathf.FloorToInt(screenHeight / wallWidth);
		spaceBetweenWallsX = (screenWidth - wallSpacesX * wallWidth) / (wallSpacesX - 1);
		spaceBetweenWallsZ = (screenHeight - wallSpacesZ * wallWidth) / (wallSpacesZ - 1);
		// Each pass removes one wall slot and recomputes the gap until it reaches the minimum.
		while (spaceBetweenWallsX < minWallDistanceX)
		{
			wallSpacesX--;
			spaceBetweenWallsX = (screenWidth - wallSpacesX * wallWidth) / (wallSpacesX - 1);
		}
		while (spaceBetweenWallsZ < minWallDistanceZ)
		{
			wallSpacesZ--;
			spaceBetweenWallsZ = (screenHeight - wallSpacesZ * wallWidth) / (wallSpacesZ - 1);
		}
	}
	
	public virtual void Update()
	{
		if (!spawning)
		{
			spawnTimer += Time.deltaTime;
		}
		// The timer keeps growing after game over, but no wall spawns until alive is set again.
		if (spawnTimer >= spawnDelay && GameLogic.alive)
		{
			// Random.Range with integer arguments excludes its maximum, so this picks side 0, 1, 2
			// or 3.
			SpawnRandom(Mathf.Abs(UnityEngine.Random.Range(0, 4)));
			spawnTimer = 0;
			// With the defaults, the delay drops 0.05 per spawn from 1.5 and stops shrinking after
			// about 20 spawns near 0.5.
			if (spawnDelay > spawnDelayMinimum)
			{
				spawnDelay -= spawnDelayDecrease;
			}
			if (randomSpawnCounter >= randomSpawnsTriggerFormation)
			{
				StartCoroutine_Auto(SpawnFormation());
				randomSpawnCounter = 0;
			}
		}
	}
	
	/// <summary>
	/// spawnRegion is boxed and compared through the Boo runtime. A value of 0 places the wall on
	/// the wrapMin.y edge, 1 on the wrapMin.x edge turned 90 degrees, 2 on the wrapMax.y edge
	/// turned 180, and 3 on the wrapMax.x edge turned 270. Any other value spawns nothing but still
	/// counts.
	/// </summary>
	public virtual void SpawnRandom(object spawnRegion)
	{
		randomSpawnCounter++;
		spawning = true;
		// Both coordinates are inset by half a wall width so the wall lies within the area; y here
		// is a world z position.
		float x = UnityEngine.Random.Range(GameLogic.wrapMin.x + 0.5F * wallWidth, GameLogic.wrapMax.x - 0.5F * wallWidth);
		float y = UnityEngine.Random.Range(GameLogic.wrapMin.y + 0.5F * wallWidth, GameLogic.wrapMax.y - 0.5F * wallWidth);
		if (RuntimeServices.EqualityOperator(spawnRegion, 0))
		{
			UnityEngine.Object.Instantiate(randomWallPrefab, new Vector3(x, ySpawnPostion, GameLogic.wrapMin.y), Quaternion.Euler(0, 0, 0));
		}
		else
		{
			if (RuntimeServices.EqualityOperator(spawnRegion, 1))
			{
				UnityEngine.Object.Instantiate(randomWallPrefab, new Vector3(GameLogic.wrapMin.x, ySpawnPostion, y), Quaternion.Euler(0, 90, 0));
			}
			else
			{
				if (RuntimeServices.EqualityOperator(spawnRegion, 2))
				{
					UnityEngine.Object.Instantiate(randomWallPrefab, new Vector3(x, ySpawnPostion, GameLogic.wrapMax.y), Quaternion.Euler(0, 180, 0));
				}
				else
				{
					if (RuntimeServices.EqualityOperator(spawnRegion, 3))
					{
						UnityEngine.Object.Instantiate(randomWallPrefab, new Vector3(GameLogic.wrapMax.x, ySpawnPostion, y), Quaternion.Euler(0, 270, 0));
					}
				}
			}
		}
		spawning = false;
	}
	
	public virtual IEnumerator SpawnFormation()
	{
		// The numbering differs from SpawnRandom: here 1 is the wrapMax.y edge and 2 is the
		// wrapMin.x edge.
		int side = Mathf.Abs(UnityEngine.Random.Range(0, 4));
		if (side == 0)
		{
			for (int i = 0; i < wallSpacesX; i++)
			{
				if (GameLogic.alive)
				{
					// The first centre sits wallWidth/2 from the left, and each step adds one wall
					// plus one gap. With width 30, wall 6 and gap 2, the centres are -12, -4, 4
					// and 12.
					UnityEngine.Object.Instantiate(formationWallPrefab, new Vector3(wallWidth / 2 + (spaceBetweenWallsX + wallWidth) * i - screenWidth / 2, ySpawnPostion, GameLogic.wrapMin.y), Quaternion.Euler(0, 0, 0));
				}
				// When formation walls are stopped, this yields a non-wait object, which pauses
				// one frame before the timed wait.
				if (WallLogicFormation.currentSpeed == 0)
				{
					yield return typeof(WaitForEndOfFrame);
				}
				// This waits as long as a wall takes to cover one gap. For example, a gap of 2 at
				// speed 7 gives about 0.29 s.
				yield return new WaitForSeconds(spaceBetweenWallsX / WallLogicFormation.currentSpeed);
			}
		}
		else
		{
			if (side == 1)
			{
				for (int j = 0; j < wallSpacesX; j++)
				{
					if (GameLogic.alive)
					{
						UnityEngine.Object.Instantiate(formationWallPrefab, new Vector3(wallWidth / 2 + (spaceBetweenWallsX + wallWidth) * j - screenWidth / 2, ySpawnPostion, GameLogic.wrapMax.y), Quaternion.Euler(0, 180, 0));
					}
					if (WallLogicFormation.currentSpeed == 0)
					{
						yield return typeof(WaitForEndOfFrame);
					}
					yield return new WaitForSeconds(spaceBetweenWallsX / WallLogicFormation.currentSpeed);
				}
			}
			else
			{
				if (side == 2)
				{
					for (int k = 0; k < wallSpacesZ; k++)
					{
						if (GameLogic.alive)
						{
							// The z position starts half a wall above wrapMin.y and steps by one
							// wall plus one gap.
							UnityEngine.Object.Instantiate(formationWallPrefab, new Vector3(GameLogic.wrapMin.x, ySpawnPostion, wallWidth / 2 + ((spaceBetweenWallsZ + wallWidth) * k + GameLogic.wrapMin.y)), Quaternion.Euler(0, 90, 0));
						}
						if (WallLogicFormation.currentSpeed == 0)
						{
							yield return typeof(WaitForEndOfFrame);
						}
						yield return new WaitForSeconds(spaceBetweenWallsZ / WallLogicFormation.currentSpeed);
					}
				}
				else
				{
					if (side == 3)
					{
						for (int l = 0; l < wallSpacesZ; l++)
						{
							if (GameLogic.alive)
							{
								UnityEngine.Object.Instantiate(formationWallPrefab, new Vector3(GameLogic.wrapMax.x, ySpawnPostion, wallWidth / 2 + ((spaceBetweenWallsZ + wallWidth) * l + GameLogic.wrapMin.y)), Quaternion.Euler(0, 270, 0));
							}
							if (WallLogicFormation.currentSpeed == 0)
							{
								yield return typeof(WaitForEndOfFrame);
							}
							yield return new WaitForSeconds(spaceBetweenWallsZ / WallLogicFormation.currentSpeed);
						}
					}
				}
			}
		}
	}
}
