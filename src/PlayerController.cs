using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Local fighter controller: reads this player's keys, routes every action through the InputBuffer
/// coroutine, and spawns short-lived punch and kick hitboxes on attackLayer.
/// </summary>
public class PlayerController : MonoBehaviour {
    // If set true the player is actionable, can't do anything if false
    private float speedModifier = 1.0f;
    private bool isActionable = true;
    public float jumpPower = 10.0f;
    public float punchPower = 0.5f;
    public float kickPower = 1.0f;
    public float speed = 6.0f;
    public int currentHealth = 100;
    public int maxHealth = 100;
    //These Vector3 and quaternion values adjust the location and angles of the attack boxes
    private Vector3 dodgeScale, standScale, punchPos, kickPos;
    /// <summary>
    /// Cooldowns are the time lastAttackTimer must reach before a buffered action fires after an
    /// attack; PUNCH_COOLDOWN is 0.2 s, KICK_COOLDOWN 0.4 s.
    /// </summary>
    public static float PUNCH_COOLDOWN = 0.2f;
    public static float KICK_COOLDOWN = 0.4f;
    private static Vector3 PUNCH_POS_RIGHT = new Vector3(0.5f, 0.4f, 0);
    private static Vector3 PUNCH_POS_LEFT = new Vector3(-0.5f, 0.4f, 0);
    private static Vector3 KICK_POS_RIGHT = new Vector3(0.75f, -0.15f, 0f);
    private static Vector3 KICK_POS_LEFT = new Vector3(-0.75f, -0.15f, 0f);
    private static Vector3 JUMPKICK_POS_RIGHT = new Vector3(0.75f, -0.3f, 0f);
    private static Vector3 JUMPKICK_POS_LEFT = new Vector3(-0.75f, -0.3f, 0f);
    private static Vector3 DODGEKICK_POS_RIGHT = new Vector3(0.75f, -0.6f, 0f);
    private static Vector3 DODGEKICK_POS_LEFT = new Vector3(-0.75f, -0.6f, 0f);
    /// <summary>
    /// The kick box is tilted 80 degrees toward the facing side, so the two rotations mirror each
    /// other.
    /// </summary>
    private static Quaternion KICK_ROT_RIGHT = Quaternion.Euler(0, 0, 80);
    private static Quaternion KICK_ROT_LEFT = Quaternion.Euler(0, 0, -80);
    private static Quaternion MODEL_ROT_RIGHT = Quaternion.Euler(0, -90, 0);
    private static Quaternion MODEL_ROT_LEFT = Quaternion.Euler(0, 90, 0);
    //If the player is facing right (1) or left (-1)
    private int direction;
    private bool isBlocking, isDucking, isInAir, isMoving, isPunching, isKicking; //bools to keep track if player is doing something
    private bool jumpKeyPressed;
    private bool isJumping;
    private Rigidbody rigidbodyComponent;
    // Object Layer to check for collision
    public int attackLayer;
    // Punch/Kick when this value reaches punching speed/kicking speed
    private float currentAttackTimer;
    //When this value is more than the corresponding cooldown keypresses are buffered.
    //When this is 0 that's when we can attack.
    private float lastAttackTimer, lastAttackCooldown;
    public GameObject punch, kick;
    private GameObject punchInstance, kickInstance;
    private Quaternion kickRotation;
    public HealthBar healthBar;
    // Settings for which keys are set to do what
    public KeyCode upKey, downKey, leftKey, rightKey, punchKey, kickKey, blockKey, pauseKey;
    /// <summary>
    /// Found by name in Start, so enemyName must match a scene object exactly or Update fails on
    /// the first frame.
    /// </summary>
    private GameObject enemy; // Enemy is used to keep track if it's left or right from us
    public string enemyName;
    private Animator animator;
    private Transform model;

    //check if game is over
    public bool isOver = false;
    //script for winner
    public Winner winner;
    //script for sceneloader
    public LevelLoader levelLoader;
    private Sides leftside;
    private Sides rightside;
    //jump sound
    public AudioSource jumpsound;
    private float jumpTimeCounter;
    public float jumpTime;
    private KeyCode lastAttack;
    /// <summary>
    /// Nonzero while stunned; PunchUpdate and KickUpdate cancel an attack as soon as this is set.
    /// </summary>
    private float stun=0.0f;
    //Pause
    private static bool isPaused;
    public Canvas pauseMenu;
    // Use this for initialization
    void Start () {
        //Disable Transition screen
        levelLoader.transition.enabled = false;
        winner.start();

        healthBar.SetMaxHealth(maxHealth);
        rigidbodyComponent = GetComponent<Rigidbody>();
        enemy = GameObject.Find(enemyName);
        animator = GetComponentInChildren<Animator> ();
        //Find my model, so I can rotate it to look at my enemy
        model = GetComponentsInChildren<Transform> () [3];
        standScale = new Vector3 (model.transform.localScale.x, model.transform.localScale.y, model.transform.localScale.z);
        // Ducking keeps x and z and squashes height to 70 percent, e.g. a y scale of 1.0 becomes
        // 0.7.
        dodgeScale = new Vector3 (model.transform.localScale.x, model.transform.localScale.y * 0.7f, model.transform.localScale.z);
        // Sides children are taken by order, the first as right and the second as left.
        rightside = GetComponentsInChildren<Sides>()[0];
        leftside = GetComponentsInChildren<Sides>()[1];
    }
    
    // Update is called once per frame
    void Update () {
        
        if (Input.GetKeyDown(pauseKey)) // check if the key is pressed
        {
            isPaused = !isPaused; // Alternate the pause when we press the pause key
            // isPaused is shared by both players, so either pause key toggles it and the timescale
            // together.
            Time.timeScale = Time.timeScale == 0 ? 1 : 0; // Time ticking one by one(1) or not(0)
            PauseMenu();
        }
        if(isOver == false && !isPaused)
        {
        //Check direction. If my enemy went to my right side, I want to use my right boxes to strike him
        if (enemy.transform.position.x > this.transform.position.x) {//we are not allowed to turn while attacking, or we get stuck in that direction
            // Facing only changes while not attacking, so an active hitbox keeps the side it was
            // spawned on.
            if (direction != 1) {
                if (!isPunching && !isKicking) {
                        direction = 1;
                    punchPos = PUNCH_POS_RIGHT;
                    kickPos = KICK_POS_RIGHT;
                    kickRotation = KICK_ROT_RIGHT;
                    // The model is offset 0.32 behind the body toward the enemy side and 0.9 down;
                    // the left branch mirrors the x offset.
                    model.transform.position = new Vector3 (this.transform.position.x - 0.32f, this.transform.position.y - 0.9f, this.transform.position.z);
                    model.transform.rotation = MODEL_ROT_RIGHT;
                }
            }
        } else if (enemy.transform.position.x < this.transform.position.x) {
            if (direction != -1) {
                if (!isPunching && !isKicking) {
                    direction = -1;
                    punchPos = PUNCH_POS_LEFT;
                    kickPos = KICK_POS_LEFT;
                    kickRotation = KICK_ROT_LEFT;
                    model.transform.position = new Vector3 (this.transform.position.x + 0.32f, this.transform.position.y - 0.9f, this.transform.position.z);
                    model.transform.rotation = MODEL_ROT_LEFT;
                }
            }
        }
            //Check blocking key
            if (Input.GetKey (blockKey) && !isInAir) {
            StartCoroutine("InputBuffer",blockKey);
        } else {
            isBlocking = false;
            speedModifier = 1.0f;
        }
        if (Input.GetKeyDown (downKey) && !isInAir) {
            StartCoroutine("InputBuffer",downKey); 
        }
        // StandUp runs every frame while airborne or blocking, and each call starts a new
        // coroutine that waits for the attack to end.
        if ((Input.GetKeyUp (downKey) && !isInAir) || isInAir || isBlocking) {
            StartCoroutine("StandUp");
        }
        if (Input.GetKeyDown (upKey) && !isInAir) {
            StartCoroutine("InputBuffer", upKey);
        }
        if (Input.GetKeyDown (punchKey)) {
            StartCoroutine("InputBuffer",punchKey); 
        }
        if (Input.GetKeyDown (kickKey)) {
            StartCoroutine("InputBuffer", kickKey); 
        }
        //If we are punching/kicking update our hitboxes accordingly
        if (isPunching) {
            PunchUpdate ();
        } else if (isKicking) {
            KickUpdate ();
        } else {
            //This is done so that we can only attack after attackSpeed seconds, so the player can't just spam attack
            lastAttackTimer += Time.deltaTime;
        }
        //not allowed to block, duck, punch or kick in the air
        if(isInAir && !isPunching && !isKicking && !isBlocking && !isDucking)
        {
            animator.Play ("Snowmanrig|SnowmanJump");
        }
        else if (isMoving && !isPunching && !isKicking && !isBlocking && !isDucking)
        {
            animator.Play ("Snowmanrig|SnowmanWalk");
        }
        else if (!isPunching && !isKicking && !isBlocking && !isDucking) {
            animator.Play ("Snowmanrig|SnowmanStance");
        }
        }
    }

    void PauseMenu()
    {
        if (isPaused)
        {
            pauseMenu.enabled = true;
        }
        else
        {
            pauseMenu.enabled = false;
        }
    }

    void FixedUpdate () {
        if (isOver == false)
        {
            //if we are pressing left or right, we move
            if (Input.GetKey(leftKey) && !Input.GetKey(rightKey))
            {//we can't move in the direction we are facing if we are ducking
                // A ducking player can still back away but not step toward the side it faces.
                if (!isDucking || direction != -1)
                {
                    // In the air, movement is blocked only when the side sensor for that direction
                    // is touching something.
                    if (!leftside.IsColliding() || !isInAir)
                    {
                        StartCoroutine("InputBuffer", leftKey);
                    }
                }
            }
            if (Input.GetKey(rightKey) && !Input.GetKey(leftKey))
            {//we can't move in the direction we are facing if we are ducking
                if (!isDucking || direction != 1)
                {
                    if (!rightside.IsColliding() || !isInAir)
                    {
                        StartCoroutine("InputBuffer", rightKey);
                    }
                }
            }
            if ((!Input.GetKey(leftKey) && !Input.GetKey(rightKey)) || (Input.GetKey(rightKey) && Input.GetKey(leftKey)))
            {
                isMoving = false;
            }

            //If the jump key is pressed we jump
            if (jumpKeyPressed)
            {
                // Variable-height jump: velocity is reset upward each physics step while the key
                // is held, until jumpTime runs out.
                if (Input.GetKey(upKey) && isJumping)
                {
                    if (jumpTimeCounter > 0)
                    {
                        rigidbodyComponent.velocity = Vector2.up * jumpPower;
                        jumpTimeCounter -= Time.deltaTime;
                    }
                    else
                    {
                        jumpKeyPressed = false;
                        isJumping = false;
                    }
                }
                if (!Input.GetKey(upKey))
                {
                    jumpKeyPressed = false;
                }
            }
        }

}

    /// <summary>
    /// Punch timeline: hitbox spawns at 0.2 s, follows the body, and is removed after 0.35 s, when
    /// the player becomes actionable again.
    /// </summary>
    private void PunchUpdate() {
        currentAttackTimer += Time.deltaTime;

        //Instantiate my punchbox punchSpeed after we start the punching animation
        if (currentAttackTimer >= 0.2f && punchInstance==false) {

            punchInstance = GameObject.Instantiate (punch, this.transform.position + punchPos, punch.transform.rotation);
            punchInstance.GetComponent<HitBox>().SetDirection(direction);
            punchInstance.layer = attackLayer;
        }
        //If our punchbox exists we update our position
        if (punchInstance) {
            punchInstance.transform.position = this.transform.position + punchPos;
        }

        //We destroy the punchbox punchSpeed after punching started
        if (currentAttackTimer > 0.35f) {
            currentAttackTimer = 0;
            isActionable = true;
            isPunching = false;
            Destroy (punchInstance);
        }
        // A stun cancels the punch at once and resets the timer; the player stays unactionable
        // until StunCoroutine ends the stun.
        if (stun != 0.0f)
        {
            currentAttackTimer = 0;
            isActionable = false;
            isPunching = false;
            Destroy(punchInstance);
        }
    }
    
    /// <summary>
    /// Kick timeline: hitbox spawns at 0.4 s and is removed after 0.65 s; a stun cancels it the
    /// same way as a punch.
    /// </summary>
    private void KickUpdate() {
        currentAttackTimer += Time.deltaTime;


        //Instantiate my kickbox kickSpeed after we start the kicking animation
        if (currentAttackTimer >= 0.4f && kickInstance==false) {
            kickInstance = GameObject.Instantiate (kick, this.transform.position + kickPos, kickRotation);
            kickInstance.GetComponent<HitBox>().SetDirection(direction);
            kickInstance.layer = attackLayer;
        }
        //If our kickbox exists we update our position
        if (kickInstance) {
            kickInstance.transform.position = this.transform.position + kickPos;
        }

        //We destroy the kickbox kickSpeed after kicking started
        if (currentAttackTimer > 0.65f) {
            currentAttackTimer = 0;
            isKicking = false;
            isActionable = true;
            Destroy (kickInstance);
        }
        if (stun != 0.0f)
        {
            currentAttackTimer = 0;
            isKicking = false;
            isActionable = false;
            Destroy(kickInstance);
        }
    }


    public void Die ()
    {
        animator.Play ("Snowmanrig|Death");//only play when health is 0. 
    }

    //GETTERS && SETTERS

   public int GetDirection(){
        return direction;
    }
    public bool IsBlocking() {
        return isBlocking;
    }
    public bool IsDucking() {
        return isDucking;
    }
    public bool IsInAir() {
        return isInAir;
    }
    public void SetIsInAir(bool change){
        isInAir = change;
    }

    /// <summary>
    /// A new stun replaces the remaining time instead of adding to it, and its coroutine replaces
    /// the running one.
    /// </summary>
    public  void AddStun(float stuntime)
    {
        stun = stuntime;
        StopCoroutine("StunCoroutine");
        StartCoroutine("StunCoroutine");
    }

    //REGION OF IENUMERATOR SEE BELOW
    #region Attack
    private void Kick(){//edit animation based on jumping or ducking status
        if (isInAir) {
            if (direction == 1) {
                kickPos = JUMPKICK_POS_RIGHT;
            }
            else {
                kickPos = JUMPKICK_POS_LEFT;
            }
            animator.Play ("Snowmanrig|SnowmanJumpKick");
        }
        else if (isDucking)
        {
            if (direction == 1) {
                kickPos = DODGEKICK_POS_RIGHT;
            }
            else {
                kickPos = DODGEKICK_POS_LEFT;
            }
            animator.Play ("Snowmanrig|SnowmanDodgeKick");
        }
        else
        {
            if (direction == 1) {
                kickPos = KICK_POS_RIGHT;
            }
            else {
                kickPos = KICK_POS_LEFT;
            }
            animator.Play ("Snowmanrig|SnowmanKick");
        }

        isKicking = true;
        lastAttackTimer = 0;
        lastAttackCooldown = KICK_COOLDOWN;
    }

    private void Punch(){//edit animation based on jumping or ducking status
        if (isInAir) {
            animator.Play ("Snowmanrig|SnowmanJumpPunch");
        }
        else
        {
            animator.Play ("Snowmanrig|SnowmanPunch");
        }

        isPunching = true;
        isActionable = false;
        lastAttackTimer = 0;
        lastAttackCooldown = PUNCH_COOLDOWN;
    }

    private void Block() {
        isBlocking = true;
        // Blocking halves walking speed until the block key is released in Update.
        speedModifier = 0.5f;
        animator.Play ("Snowmanrig|SnowmanBlock");
    }

    //player movement
    private void WalkLeft(){ 
        // Movement is scaled by deltaTime and the block modifier; MovePosition keeps the rigidbody
        // interacting with physics.
        rigidbodyComponent.MovePosition(transform.position - Vector3.right * speed * speedModifier * Time.deltaTime); // Move the player to the left
        isMoving = true;
    }

    private void WalkRight(){
        rigidbodyComponent.MovePosition(transform.position + Vector3.right * speed * speedModifier * Time.deltaTime); // Move the player to the right
        isMoving = true;
    }

    private void Jump(){
        jumpKeyPressed = true;
        jumpTimeCounter = jumpTime;
        isJumping = true;
        //jump sound effect
        jumpsound.Play();
    }

    private void Duck(){
        animator.Play ("Snowmanrig|SnowmanDodge");
       // The scale change shrinks the hitbox as well as the model; StandUp restores standScale.
       model.transform.localScale = dodgeScale;
       isDucking = true;


    }
    #endregion

    //buffers the most recently pressed key, so it can be used once the player is no longer in hit-stun (or some other action preventing state.)
    //see kickupdate and punchupdate for where the buffered key is acted upon
    #region Coroutines
    private IEnumerator InputBuffer(KeyCode keyPressed) {

        if (lastAttack == KeyCode.None)
        {
            lastAttack = keyPressed;//sets the most recent pressed key as last attack, so it can be used when able to buffer
        }
        if (currentAttackTimer!=0)// if the currentAttackTimer is not 0, we are in a hit stun were any new input is unavailable.
        {
            Debug.Log("Not ready yet");//debug
            // Waits for the current attack to end, then for its cooldown, before acting on the
            // stored key.
            yield return new WaitUntil(() => currentAttackTimer==0)  ; //when we are not in hit-stun, only the last action is buffered
            yield return new WaitUntil(() => lastAttackTimer>=lastAttackCooldown);// the last attack is only buffered if its meter is full (only relevant for attacks, movement buffer always)

            Debug.Log(lastAttack);//debug
            if (lastAttack==upKey)//attack is carried out
            {
                Jump();
            }
            else if (lastAttack == downKey)
            {
                    Duck();
            }

            else if (lastAttack == leftKey)
            {
                WalkLeft();
            }

            else if (lastAttack == rightKey)
            {
                WalkRight();
            }
            else if (lastAttack == punchKey)
            {
                Punch();
            }
            else if (lastAttack == blockKey)
            {
                Block();
            }
            else if (lastAttack == kickKey)
            {
                Debug.Log("Kick");//debug
                Kick();
            }
            // Clearing this lets the next press be stored.
            lastAttack = KeyCode.None;//attack is reset, and ready to buffer again.

        }
        else if(isActionable == false)//if we are in a state where we can't attack but we are not in hit-stun (I.E. blocking)
        {
            // Used while stunned or during a punch before the timer has started.
            yield return new WaitUntil(()=>isActionable)  ;// wait until we can be hit/attack again
            //do as before
            if (lastAttack == upKey)
            {
                Jump();
            }
            else if (lastAttack == downKey)
            {
                Duck();
            }
            else if (lastAttack == leftKey)
            {
                WalkLeft();
            }
            else if (lastAttack == rightKey)
            {
                WalkRight();
            }
            else if (lastAttack == punchKey)
            {
                Punch();
            }
            else if (lastAttack == blockKey)
            {
                Block();
            }
            else if (lastAttack == kickKey)
            {
                Debug.Log("Kick");//debug
                Kick();
            }
            lastAttack = KeyCode.None;
        }
        else //when we aren't in hit-stun or then attack cannot be buffered, just carry the attack out
        {
            if (lastAttack == upKey)
            {
                Jump();
            }
            else if (lastAttack == downKey)
            {
                Duck();
            }
            else if (lastAttack == leftKey)
            {
                WalkLeft();
            }
            else if (lastAttack == rightKey)
            {
                WalkRight();
            }
            else if (lastAttack == punchKey)
            {
                Punch();
            }
            else if (lastAttack == blockKey)
            {
                Block();
            }
            else if (lastAttack == kickKey)
            {
                Debug.Log("Kick");//debug
                Kick();
            }
            lastAttack = KeyCode.None;//attack cannot be buffered when we are free to attack
        }
    }

    IEnumerator StunCoroutine()
    {
        isActionable=false;
        yield return new WaitForSeconds(stun);
        stun=0.0f;
        isActionable=true;
    }

    IEnumerator StandUp() {
        // Unducking mid-attack would move the hitbox relative to a spawned attack box.
        yield return new WaitUntil (() => !isPunching && !isKicking); //Very important, or duck is lifted in stances that leave the player's hitbox at the wrong place
        model.transform.localScale = standScale;
        isDucking = false;
    }
    #endregion
}
