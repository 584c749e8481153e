/*
 * Moves an enemy that patrols between patrolPoints until the Player-tagged object comes within
 * VisionRange, then chases it and, inside AttackRange, sends it TakeDamage at most once per
 * AttackDelay. Hits received through TakeDamage push it sideways for one frame and, at zero
 * health, mark it dead and lower the spawn counter on GameManager's EnemyManager. Once it has seen
 * the player it stops patrolling for good.
 */
using UnityEngine;

public class EnnemyAI : MonoBehaviour
{
    Transform target;
    public Transform[] patrolPoints;
    public float speed = 0.5f;
    public float VisionRange;
    public float AttackRange = 0.1f;
    public bool patrol = true;
    public float health = 4.5f;
    public int damage;
    public float lastAttackTime;
    public float AttackDelay;
    bool dead = false;
    bool bumpLock = false;
    float bumpVal = 0.0f;
    private Animator animator;
    private Transform current;
    private int next;

    void Start ()
    {
        // Start needs a Player-tagged object in the scene and at least one patrol point.
        target = GameObject.FindWithTag ("Player").transform;
        animator = GetComponent<Animator>();

        next = 0;
        current = patrolPoints[next];
    }

    void Update()
    {
        // Reset to idle every frame; the chase and patrol branches set it back to 1 while moving.
        animator.SetInteger("isMoving", 0);

        // The player is destroyed on death and a new one is spawned, so the reference is looked up
        // again once it becomes null.
        if (target == null)
            target = GameObject.FindWithTag ("Player").transform;
        float distance = Vector3.Distance(transform.position, target.position);
        
        // Knockback lasts a single frame, takes priority over chasing and patrolling, and still
        // runs after death.
        if(bumpLock == true){
            if(bumpVal > 0)
                transform.Translate(Vector3.right * Time.deltaTime * speed);
            else
                transform.Translate(Vector3.left * Time.deltaTime * speed);
            bumpLock = false;
        }
        else if(dead == false){
            if (distance <= VisionRange)
            {
                patrol = false;
                // Seeing the player switches patrol off permanently and fixes speed at 1.
                speed = 1f;

                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("anim_attack"))
                {
                    animator.SetInteger("isMoving", 1);
                    if (target.position.x > transform.position.x)
                        transform.localScale = new Vector3(1, 1, 1);
                    if (target.position.x < transform.position.x)
                        transform.localScale = new Vector3(-1, 1, 1);
                    // Movement only closes the gap; at or below AttackRange the enemy stands
                    // still.
                    if (distance > AttackRange && target.position.x > transform.position.x){                     
                        transform.Translate(Vector3.right * Time.deltaTime * speed);
                    }
                    if (distance > AttackRange && target.position.x < transform.position.x){
                        transform.Translate(Vector3.left * Time.deltaTime * speed);
                    }
                }
                if (distance <= AttackRange)
                {
                    if (Time.time > lastAttackTime + AttackDelay){
                        animator.SetTrigger("attaking");
                        // The int damage is widened into the float array; the second value is
                        // player x minus enemy x, whose sign sets the player's knockback
                        // direction.
                        target.SendMessage("TakeDamage", new float[] {damage, target.transform.position.x - transform.position.x});
                        lastAttackTime = Time.time;
                    }
                }
            }

            if(patrol == true)
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("anim_attack"))
                {
                    animator.SetInteger("isMoving", 1);

                    // Direction depends only on whether next is 0: toward index 0 it walks right,
                    // toward any other index left, whatever the point's actual position.
                    if (next == 0)
                    {
                        transform.localScale = new Vector3(1, 1, 1);
                        transform.Translate(Vector3.right * Time.deltaTime * speed);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                        transform.Translate(Vector3.left * Time.deltaTime * speed);
                    }

                    // Within 0.1 units of the current point the index advances and wraps; with two
                    // points it walks right to point 0, then left to point 1, then right again.
                    if (Vector3.Distance(transform.position, current.position) < 0.1f)
                    {
                        if (next + 1 < patrolPoints.Length)
                        {
                            next++;
                        }
                        else
                        {
                            next = 0;
                        }
                        current = patrolPoints[next];
                    }
                }
        }
    }

    public void TakeDamage(float[] hit){
        // Hits after death are ignored, so the spawn counter is lowered only once per enemy.
        if(health <= 0){
            return;
        }
        Debug.Log("Enemy hit");
        bumpVal = 2;
        if(hit[1] < 0){
            bumpVal = -2;
        }
        health -= hit[0];
        animator.SetTrigger("take_damage");
        bumpLock = true;
        if (health <= 0)
        {
            dead = true;
            animator.SetTrigger("En_death");
            // Lowering enemyNumbers lets EnemyManager spawn again, since it stops at 6.
            GameManager.instance.GetComponent<Completed.EnemyManager>().enemyNumbers--;
        }
    }
}
