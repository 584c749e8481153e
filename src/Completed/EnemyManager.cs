using UnityEngine;

namespace Completed
{
	public class EnemyManager : MonoBehaviour
	{
		public GameObject cacTiles;						//Enemy prefab.
		public Transform[] spawnPoints;					//Array of x and y coordinates to spawn enemies.
		private int stage;
		public float spawnTime = 3f;		//The amount of time between each spawn.
		public int enemyNumbers = 0;




		public void SetupSpawn (int level)			
		{
			// Levels above 3 wrap down by four, so level 5 gives stage 1.
			if (level > 3)
				stage = level - 4;
			else
				stage = level;
			// Fills every spawn point at once, then keeps trying to add one enemy every spawnTime
			// seconds.
			StartSpawning();
			CancelInvoke("Spawn");
			InvokeRepeating("Spawn", spawnTime, spawnTime);

		}

		private void StartSpawning()
		{
			for (int i = 0; i < spawnPoints.Length && enemyNumbers < 6; i++)
			{
				Instantiate(cacTiles, spawnPoints[i].position, spawnPoints[i].rotation);
				enemyNumbers++;
			}
		}



		//Spawns tiles at random.
		void Spawn ()
		{
			//Choose a random location from spawnPoints array using Random.Range to be the index.
			int spawnPointIndex =  Random.Range (0, spawnPoints.Length);

			//Limites de zombie a 6 en méme temps
			if (enemyNumbers < 6)
			{
				//Instantiate tile at the position and rotation of the spawn point.
				Instantiate (cacTiles, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
				enemyNumbers++;
			}
		}
	}
}
