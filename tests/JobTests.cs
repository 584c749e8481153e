/*
 * Plays the example game through the stub engine one frame at a time, at 60 frames a second, and
 * checks scene loading, spawning, movement, combat and music. The constructor resets the engine's
 * statics and the static GameManager.instance before it loads the menu, so no object or timer
 * carries over from another test. Each test calls Play to reach the game scene and Frames to
 * advance time. Parallel runs are turned off because every test shares that static state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes from the menu, as the start does, with the engine's state reset.
public class JobTests
{
    public JobTests()
    {
        Engine.Reset();
        GameManager.instance = null;
        Scenes.Start();
    }

    static GameObject Hero => GameObject.FindWithTag("Player");
    static GameObject[] Enemies => Engine.roots.Where(g => g.GetComponent<EnnemyAI>() != null).ToArray();

    static void Play() => Engine.roots.Select(g => g.GetComponent<MainMenu>()).First(m => m != null).PlayGame();

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.RunFrame();
    }

    [Fact]
    public void PlayButtonLoadsTheNextScene()
    {
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Play();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.DoesNotContain(Engine.roots, g => g.GetComponent<MainMenu>() != null);
    }

    [Fact]
    public void LoaderStartsOneGameManagerThatPlacesAHeroAndStartsEnemies()
    {
        Play();
        GameManager manager = GameManager.instance;
        Assert.Contains(Hero.name, new[] { "Knight(Clone)", "Squire(Clone)" });
        Assert.Equal(0, Hero.transform.position.x);
        Assert.Equal(3, Enemies.Length);

        // Loading the game scene again runs a second Loader: the manager survives and no second one starts.
        SceneManager.LoadScene(1);
        Assert.Contains(manager.gameObject, Engine.roots);
        Assert.Same(manager, GameManager.instance);
        Assert.Null(Hero);
        Assert.Empty(Enemies);
    }

    [Fact]
    public void EnemiesFillTheSpawnPointsThenComeOneEveryThreeSecondsUpToSix()
    {
        Play();
        Assert.Equal(new[] { 8f, 10f, 12f }, Enemies.Select(e => e.transform.position.x));
        // Time advances 1/60 s a frame, so the fourth enemy is due near frame 180: it is not there
        // after 179 frames, and it is there after 181.
        Frames(179);
        Assert.Equal(3, Enemies.Length);
        Frames(2);
        Assert.Equal(4, Enemies.Length);
        Frames(60 * 12);
        Assert.Equal(6, Enemies.Length);
        // Dead enemies free places; a new hero adds none past six and no second timer.
        foreach (GameObject g in new[] { Hero, Enemies[0], Enemies[1] })
            g.SendMessage("TakeDamage", new float[] { 9, 1 });
        Frames(200);
        // Two deaths leave four enemies. Seven fits three enemies coming with the new hero, as in
        // the hero's-death test where three become six, and none from the timer in these 200
        // frames, though they span over three seconds.
        Assert.Equal(7, Enemies.Length);
    }

    [Fact]
    public void HeroWalksTurnsJumpsAndFallsButStandsStillWhileAttacking()
    {
        Play();
        Frames(2);
        Character hero = Hero.GetComponent<Character>();
        Animator animator = Hero.GetComponent<Animator>();
        Transform transform = Hero.transform;
        Input.horizontal = -1;
        Frames(60);
        // Sixty frames of speed/60 each make one second of walking, so x ends at minus the speed.
        Assert.Equal(-hero.speed, transform.position.x, 0.01f);
        Assert.Equal(-1, transform.localScale.x);
        Assert.Equal(1, animator.GetInteger("isMoving"));

        Input.jump = true;
        Frames(1);
        Assert.Equal(2, animator.GetInteger("isMoving"));
        Assert.True(transform.position.y > 0);
        Input.jump = false;
        Input.horizontal = 1;
        float x = transform.position.x;
        Frames(1);
        // In the air the horizontal step is 1.5 times the ground step: for speed 6 it is 0.15 a
        // frame instead of 0.1.
        Assert.Equal(x + hero.speed * 1.5f / 60, transform.position.x, 0.001f);
        Assert.Equal(1, transform.localScale.x);
        Input.horizontal = 0;
        Frames(60);
        Assert.Equal(0, transform.position.y);
        Assert.Equal(0, animator.GetInteger("isMoving"));

        animator.Play("anim_attack");
        Input.horizontal = 1;
        x = transform.position.x;
        Frames(30);
        Assert.Equal(x, transform.position.x);
    }

    [Fact]
    public void ClickHitsTheEnemyTheSwordTouchedAtMostOncePerAttackDelay()
    {
        Play();
        Frames(30);
        EnnemyAI enemy = Enemies[0].GetComponent<EnnemyAI>();
        // The sword sits 0.8 ahead of the hero, so it is 0.4 from the enemy, under its own 0.3
        // plus the enemy's 0.5; the bodies, 1.2 apart, stay out of contact.
        Hero.transform.position = new Vector3(enemy.transform.position.x - 1.2f, 0);
        Frames(1);
        // Moving away sends the exit message, so the click below finds no touched enemy.
        Hero.transform.position = new Vector3(0, 0);
        Frames(1);
        Input.mouseDown = true;
        Frames(20);
        Hero.transform.position = new Vector3(enemy.transform.position.x - 1.2f, 0);
        Frames(1);
        Input.mouseDown = true;
        Frames(1);
        Assert.Equal(3, enemy.health);
        Frames(5);
        Input.mouseDown = true;
        Frames(1);
        // A click six frames after the hit falls inside the attack delay and does nothing.
        Assert.Equal(3, enemy.health);
        Frames(20);
        Input.mouseDown = true;
        Frames(1);
        Assert.Equal(1.5f, enemy.health);
    }

    [Fact]
    public void ClickOnTouchedNonEnemyHurtsNobody()
    {
        Play();
        GameObject prefab = GameManager.instance.GetComponent<Completed.PlayersManager>().playerTile[0];
        // A clone of a hero prefab at x = 1.2 lies 0.4 from the hero's sword at 0.8, so the sword
        // touches it, but the clone holds no EnnemyAI.
        GameObject other = (GameObject)Object.Instantiate(prefab, new Vector3(1.2f, 0), new Quaternion());
        Frames(70);
        Input.mouseDown = true;
        Frames(1);
        Assert.Equal(6, other.GetComponent<Character>().health);
        Assert.Equal(6, Hero.GetComponent<Character>().health);
    }

    [Fact]
    public void HeroHitIsKnockedBackThenInvincibleForASecondAndItsDeathBringsANewHero()
    {
        Play();
        Frames(70);
        GameObject hero = Hero;
        Character character = hero.GetComponent<Character>();
        float x = hero.transform.position.x;
        // Damage 2 takes health from 6 to 4, and the direction -1 knocks the hero toward lower x
        // on the next frame.
        hero.SendMessage("TakeDamage", new float[] { 2, -1 });
        Assert.Equal(4, character.health);
        Frames(1);
        Assert.True(hero.transform.position.x < x);
        hero.SendMessage("TakeDamage", new float[] { 2, -1 });
        Assert.Equal(4, character.health);

        // 61 frames pass the one second of invincibility, so 4 damage takes the remaining 4 health
        // to zero.
        Frames(61);
        hero.SendMessage("TakeDamage", new float[] { 4, -1 });
        Assert.DoesNotContain(hero, Engine.roots);
        Assert.NotNull(Hero);
        // Only 132 frames have run, short of the 180 the timer needs, so the three extra enemies
        // come with the new hero.
        Assert.Equal(6, Enemies.Length);
    }

    [Fact]
    public void EnemyPatrolsRightToPointZeroThenLeftToPointOneAndRoundAgain()
    {
        Play();
        Transform enemy = Enemies[2].transform;
        // Enemy 2 starts at x = 12 and walks at 0.5 a second toward point 0 at 14; reaching it
        // takes four seconds, so by frame 300 it has turned toward point 1 at 6.
        Frames(60);
        Assert.Equal(12.5f, enemy.position.x, 0.01f);
        Assert.Equal(1, enemy.localScale.x);
        Frames(240);
        Assert.Equal(-1, enemy.localScale.x);
        Assert.True(enemy.position.x < 13.9f);
        Frames(60 * 16);
        Assert.Equal(1, enemy.localScale.x);
    }

    [Fact]
    public void EnemyThatSeesTheHeroChasesItAndHitsItOncePerAttackDelay()
    {
        Play();
        Frames(30);
        Transform enemy = Enemies[0].transform;
        Character hero = Hero.GetComponent<Character>();
        // At 5.5 the hero is 2.5 from enemy 0 at 8, inside its vision range of 3.
        hero.transform.position = new Vector3(5.5f, 0);
        float x = enemy.position.x;
        Frames(30);
        // Half a unit in half a second means the chase moves one unit a second, facing left.
        Assert.Equal(x - 0.5f, enemy.position.x, 0.01f);
        Assert.Equal(-1, enemy.localScale.x);
        Frames(90);
        Assert.Equal(4, hero.health);
        Frames(66);
        Assert.Equal(4, hero.health);
        Frames(18);
        Assert.Equal(2, hero.health);
        Frames(90);
        Hero.transform.position = new Vector3(enemy.position.x + 2, 0);
        Frames(1);
        Assert.Equal(1, enemy.localScale.x);
    }

    [Fact]
    public void EnemyHitIsKnockedBackAndDiesOnceIgnoringLaterHits()
    {
        Play();
        Frames(1);
        EnnemyAI enemy = Enemies[0].GetComponent<EnnemyAI>();
        Animator animator = enemy.GetComponent<Animator>();
        float x = enemy.transform.position.x;
        enemy.SendMessage("TakeDamage", new float[] { 1.5f, -1 });
        Assert.Equal(3, enemy.health);
        Frames(1);
        Assert.True(enemy.transform.position.x < x);

        enemy.SendMessage("TakeDamage", new float[] { 1.5f, -1 });
        enemy.SendMessage("TakeDamage", new float[] { 1.5f, -1 });
        enemy.SendMessage("TakeDamage", new float[] { 1.5f, -1 });
        Assert.Equal(0, enemy.health);
        // The stub Animator counts SetTrigger calls, so 1 means death was triggered once.
        Assert.Equal(1, animator.GetInteger("En_death"));
        Frames(1);
        x = enemy.transform.position.x;
        Frames(30);
        Assert.Equal(x, enemy.transform.position.x);
    }

    [Fact]
    public void MusicPlaysWhenItStarts()
    {
        Play();
        AudioSource music = Engine.roots.Single(g => g.name == "Music").GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Frames(1);
        Assert.True(music.isPlaying);
    }
}
