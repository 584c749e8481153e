/*
 * Keeps one GameManager alive across scene loads and, in Awake or through InitGame, spawns a
 * player with PlayersManager and starts enemy spawning for the current level with EnemyManager.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager instance = null;

	private Completed.EnemyManager enemyScript;
	private Completed.PlayersManager playerScript;


	public int playerHealth;
	public int playerAttack;
	public float playerSpeed;
	public int playerXp;
	public int level = 0;

	void Awake ()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			// A second copy is destroyed so instance keeps pointing at the first.
			Destroy(gameObject);
		}

		DontDestroyOnLoad (gameObject);


		enemyScript = GetComponent<Completed.EnemyManager>(); 
		playerScript = GetComponent<Completed.PlayersManager>();

		InitGame();
	}

	public void InitGame ()
	{
		playerScript.SetupPlayer();
		enemyScript.SetupSpawn (level);
	}
}
