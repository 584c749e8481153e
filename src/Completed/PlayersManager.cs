using UnityEngine;

namespace Completed
{
	public class PlayersManager : MonoBehaviour
	{
		public GameObject[] playerTile;						//Array of player prefabs.
		public Transform spawnPoint;					//Where the player is spawned.

		public void SetupPlayer ()			
		{
			// Picks a hero prefab at random; playerTile must not be empty.
			int playerIndex =  Random.Range(0, playerTile.Length);

			Instantiate(playerTile[playerIndex], spawnPoint.position, spawnPoint.rotation);

		}
	}
}
