/*
 * Drives a player: each frame it reads horizontal, vertical, jump and left-click input, moves the
 * CharacterController and picks the animation through the isMoving integer and triggers.
 * Collisions record the object being touched, so Attack can send it TakeDamage with the horizontal
 * offset that sets the knockback direction. Being hit sets a flag that the next Update turns into
 * a knockback hop, and at zero health the player is destroyed and GameManager starts again.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    Animator animator;
    SpriteRenderer sprite;
    public float speed = 6.0f;
    public float jumpSpeed = 8.0F;
    public float gravity = 20.0F;
    private Vector2 moveDirection = Vector2.zero;
    /// <summary>
    /// Reset to 1 every frame; the jump branch clears it so an attack cannot start on the frame a
    /// jump begins.
    /// </summary>
    private int attack_lock = 1;
    private float attackDelay = 0.3f;
    private float lastAttack;
    private float lastHit;
    private float invincibilityDelay = 1f;
    /// <summary>
    /// 0 lets the player move; 1 during the attack animation and 2 during the damage animation both
    /// skip Move, and 2 also blocks attacking.
    /// </summary>
    private int move_lock = 0;
    private bool bumpLock = false;
    private float bumpVal = 0f;
    public float health = 6;
    public float damage = 1.5f;
    GameObject touched;
    Transform touchedTransform;

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator> ();
        sprite = GetComponent<SpriteRenderer> ();
        lastAttack = lastHit = Time.time;
    }

    // Update is called once per frame
    void Update() {
  		float h = Input.GetAxis ("Horizontal");
        bool click = Input.GetMouseButtonDown(0);
        attack_lock = 1;
        move_lock = 0;
        CharacterController controller = GetComponent<CharacterController>();
        // Knockback set by TakeDamage, applied for one frame: with bumpVal 2 and speed 6 the
        // horizontal part is 12 before TransformDirection, and the upward part is jumpSpeed 8 ×
        // 0.8 = 6.4 minus one frame of gravity.
        if(bumpLock == true){
            moveDirection = new Vector2(bumpVal, 1);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            moveDirection.y = jumpSpeed * 0.8f;
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection* Time.deltaTime);
            bumpLock = false;
        }

        if(animator.GetCurrentAnimatorStateInfo(0).IsName("anim_attack"))
            move_lock = 1;
        if(animator.GetCurrentAnimatorStateInfo(0).IsName("Player_damage"))
            move_lock = 2;
        

        // Flipping the x scale mirrors the character toward the input direction; zero input keeps
        // the last facing.
        if(h > 0)
            transform.localScale = new Vector3(1,1,1);
        if(h < 0)
            transform.localScale = new Vector3(-1,1,1);

        // The velocity is only rebuilt on the ground, so in the air the vertical speed built up by
        // gravity carries over between frames.
        if (controller.isGrounded && !(animator.GetCurrentAnimatorStateInfo(0).IsName("anim_attack")) && click == false)
        {
            moveDirection = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;  
            
            // Because && binds before ||, pushing up on the vertical axis starts a jump even when
            // move_lock or a click would block the Jump button.
            if((move_lock == 0
            && click == false
            && Input.GetButton("Jump")
            || Input.GetAxis("Vertical") > 0
            )){
                attack_lock = 0;
                animator.SetInteger("isMoving", 2);
                moveDirection.y = jumpSpeed;
            }
            else if(moveDirection.x != 0)
            {
                Debug.Log("bite");
                animator.SetInteger("isMoving", 1);
            }

            else
                animator.SetInteger("isMoving", 0);
                  
        }
        else{
            // In the air, horizontal control runs at 1.5 times the ground speed.
            moveDirection.x = Input.GetAxis("Horizontal") * speed * 1.5f;
        }
        
        if(move_lock != 2 && controller.isGrounded && attack_lock == 1){
            // attackDelay of 0.3 seconds limits how often clicks become attacks.
            if(click == true && (Time.time - lastAttack > attackDelay)){
                lastAttack = Time.time;
                Attack();
            }
        }

        moveDirection.y -= gravity * Time.deltaTime;
        if (move_lock == 0){
            controller.Move(moveDirection * Time.deltaTime);
        }
    }

    /// <summary>
    /// Remembers the last thing touched, until contact with it ends.
    /// </summary>
    void OnCollisionEnter2D(Collision2D hit){
        touched = hit.gameObject;
        touchedTransform = hit.transform;
        Debug.Log(touched.ToString());
    }

    void OnCollisionExit2D(Collision2D hit){
        if(hit.gameObject == touched)
            touched = null;
    }

    public void Attack(){
        animator.SetTrigger("attaking");
        // Only touched objects whose ToString contains "Ennemy" are hit; the second value, target
        // x minus this x, tells the target which way to be pushed.
        if(touched != null && touched.ToString().Contains("Ennemy"))
        {
            Debug.Log("HIT");
            touched.SendMessage("TakeDamage", new float[] {damage, touchedTransform.position.x - transform.position.x});
        }
    }

    public void TakeDamage(float[] hit){
        // Hits within invincibilityDelay, 1 second, of the last one are ignored, yet the death
        // check below still runs.
        if(Time.time - lastHit > invincibilityDelay){
            bumpVal = 2;
            // hit[1] is this x minus the attacker's x, so a negative value means the attacker is
            // to the right and the push goes left.
            if(hit[1] < 0){
                bumpVal = -2;
            }
            health -= hit[0];
            animator.SetTrigger("take_damage");
            bumpLock = true;
            lastHit = Time.time;
        }
        if(health <= 0){
            animator.SetTrigger("player_death");
            // After the destroy, InitGame spawns a fresh player and restarts enemy spawning.
            Destroy(gameObject);
            GameManager.instance.InitGame();
        }
    }
}
