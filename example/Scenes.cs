// The host's part of the engine: the build order and the two scenes as the engine would load them.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    // Registers the build order and loads scene 0, the menu.
    public static void Start()
    {
        // Index 0 builds the menu and index 1 the game; each builder runs on every load, so every
        // load gets new objects.
        SceneManager.buildOrder = new() { Menu, Game };
        SceneManager.LoadScene(0);
    }

    static GameObject[] Menu()
    {
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<MainMenu>();
        return new[] { menu };
    }

    // The hero starts at x = 0, out of sight of the enemies, who patrol between x = 6 and x = 14.
    static GameObject[] Game()
    {
        // Point 0 lies right of point 1; both are returned as roots, so they enter the scene with
        // the loader and the music.
        GameObject[] patrol = { Point("PatrolPoint0", 14), Point("PatrolPoint1", 6) };
        // The manager, enemy, spawn points, hero prefabs and start point are not returned, so
        // loading leaves them outside the scene and sends them no Awake; only the loader's
        // reference reaches the manager.
        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<GameManager>();
        Completed.EnemyManager enemies = manager.AddComponent<Completed.EnemyManager>();
        enemies.cacTiles = Enemy(patrol.Select(p => p.transform).ToArray());
        // The tests find the first enemies at these three places, in this order.
        enemies.spawnPoints = new[] { Point("Spawn", 8), Point("Spawn", 10), Point("Spawn", 12) }.Select(p => p.transform).ToArray();
        Completed.PlayersManager players = manager.AddComponent<Completed.PlayersManager>();
        players.playerTile = new[] { Hero("Knight", 6), Hero("Squire", 5) };
        players.spawnPoint = Point("Start", 0).transform;

        GameObject loader = new GameObject("Loader");
        loader.AddComponent<Loader>().gameManager = manager;
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Audio>();
        return new[] { loader, patrol[0], patrol[1], music };
    }

    static GameObject Point(string name, float x)
    {
        GameObject point = new GameObject(name);
        point.transform.position = new Vector3(x, 0);
        return point;
    }

    static GameObject Hero(string name, float speed)
    {
        GameObject hero = new GameObject(name) { tag = "Player" };
        hero.AddComponent<Character>().speed = speed;
        hero.AddComponent<Animator>();
        hero.AddComponent<SpriteRenderer>();
        hero.AddComponent<CharacterController>();
        hero.AddComponent<CircleCollider2D>();
        // The sword is placed 0.8 ahead of the hero and mirrored with its facing. For a hero 1.2
        // left of an enemy, the sword lies 0.4 from the enemy, under 0.3 + 0.5, so they touch,
        // while the bodies, 1.2 apart against 0.5 + 0.5, do not.
        GameObject blade = new GameObject("Sword");
        blade.AddComponent<sword>();
        blade.AddComponent<CircleCollider2D>().radius = 0.3f;
        blade.transform.parent = hero.transform;
        blade.transform.localPosition = new Vector3(0.8f, 0);
        return hero;
    }

    static GameObject Enemy(Transform[] patrolPoints)
    {
        GameObject enemy = new GameObject("Ennemy");
        EnnemyAI ai = enemy.AddComponent<EnnemyAI>();
        ai.patrolPoints = patrolPoints;
        ai.VisionRange = 3;
        ai.AttackRange = 1;
        ai.damage = 2;
        ai.AttackDelay = 1.5f;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<CircleCollider2D>();
        return enemy;
    }
}
