/*
 * Controls one snowman in an obstacle race. Update reads keys into state flags (duck, jump, shove,
 * tilt, brake, accelerate), counts invincibility and shove cooldown and resets a player who falls
 * off, while FixedUpdate turns those flags into movement and animations. Coroutines end timed
 * phases, HurtboxAW calls UpdateHealth, FlashStart, GotShoved and Die on hits, and UpdateHealth
 * tells WinnerAW the enemy won at zero health. Pausing is shared by all instances through one
 * static flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControllerAW : MonoBehaviour
{
    private float shoveCooldownTimer;
    private float currentShoveTimer;
    private bool jumpKeyPressed;

    public float horizontalSpeed = 7f;
    public float verticalSpeed = 4f;
    public float jumpPower = 7f;
    /// <summary>
    /// Seconds the shove needs to recharge; Start also uses it, cast to 10, as the power bar's
    /// maximum.
    /// </summary>
    private float shoveCooldown = 10f;
    private int maxHealth = 3;
    /// <summary>
    /// Seconds the turn animation plays after a left or right key goes down before the hold
    /// animation takes over.
    /// </summary>
    private float leftTimer = 0.4f;
    private float rightTimer = 0.4f;
    /// <summary>
    /// Accelerating only moves forward while z is under upperZ, and braking only moves back while z
    /// is over lowerZ.
    /// </summary>
    private float lowerZ = -12f;
    private float upperZ = 3f;

    private bool isJumping = false;
    private bool isDucking = false;
    private bool isShoving = false;
    private bool isDying = false;

    public KeyCode upKey;
    public KeyCode downKey;
    public KeyCode leftKey;
    public KeyCode rightKey;
    public KeyCode jumpKey;
    public KeyCode duckKey;
    public KeyCode shoveKey;
    public KeyCode pauseKey;

    private Rigidbody rigidbodyComponent;
    public GameObject shove;
    private GameObject shoveInstance;
    public int shoveLayer;

    private int currentHealth;
    public bool isOver = false;

    public bool isInvincible = false;
    /// <summary>
    /// Counts seconds of invincibility in Update; at 3 it clears isInvincible and resets to zero.
    /// </summary>
    public float invincibleTimer = 0f;

    public HealthBar hb;
    public WinnerAW winner;

    public string enemyName;
    public GameObject body;
    public GameObject legs;

    public LevelLoader levelloader;
    public ShoveCooldown powerBar;

    public AudioSource duckAudio;
    public AudioSource wallAudio;
    public AudioSource jumpAudio;
    public AudioSource landAudio;
    public AudioSource shovedAudio;
    private Animator animator;

    private bool movingLeft = false;
    private bool isBraking = false;
    private bool brakingDone = false;
    private bool gotShoved = false;
    private bool isAccelerating = false;
    private bool doneAccelerating = false;
    private bool movingRight = false;
    private float currentLeftTimer;
    private float currentRightTimer;

    public GameObject opponent;
    private BoxCollider col;

    private float jumpTimeCounter;
    public float jumpTime;

    private static bool isPaused = false;
    public Canvas pauseMenu;



    // Start is called before the first frame update
    void Start()
    {
        levelloader.transition.enabled = false;
        
        currentHealth = maxHealth;
        rigidbodyComponent = GetComponentInChildren<Rigidbody>();

        hb.SetMaxHealth(maxHealth);
        // The bar's maximum of 10 matches the ten seconds the cooldown timer needs before a shove
        // is allowed.
        powerBar.SetEnergyLevels((int)shoveCooldown);
        
        animator = GetComponentInChildren<Animator>();
        col = GetComponent<BoxCollider>();
        

    }

    
    // Update is called once per frame
    void Update()
    {
        // pressing the pause key
        if(Input.GetKeyDown(pauseKey))
        {
            isPaused = !isPaused;
            // Pausing freezes time for both players, and isPaused is shared, so either player's
            // pause key pauses or resumes the race.
            Time.timeScale = Time.timeScale == 0 ? 1 : 0;
            PauseMenu();
            Debug.Log(isInvincible);
        }


        // if the game isn't over or paused
        if (isOver == false && isPaused == false)
        {
            // if basic POSE
            if (isDucking == false && isJumping == false && isShoving == false && movingLeft == false
                && isBraking == false && gotShoved == false && isAccelerating == false && movingRight == false)
            {
                // Played only when all eight movement and action flags are false, so any active
                // action keeps its own animation.
                animator.Play("Snowmanrig|AvoidObstaclesDefaultPose");
            }

            // Invincibility Frames
            if (isInvincible == true && invincibleTimer < 3f)
            {

                // Only advances while the race is neither over nor paused.
                invincibleTimer += Time.deltaTime;
            }
            else if (isInvincible == true && invincibleTimer >= 3f)
            {
                isInvincible = false;
                invincibleTimer = 0f;
            }

            // Duck
            if (Input.GetKeyDown(duckKey) && isDucking == false && isJumping == false && isShoving == false)
            {
                isDucking = true;
                animator.Play("Snowmanrig|DuckHold");
                duckAudio.Play();
                // Halves the collider's height and moves its center down 0.25 so its bottom stays
                // at -0.5: 1 tall at center 0 and 0.5 tall at center -0.25 share the same floor.
                col.size = new Vector3(1f, 0.5f, 1f);
                col.center = new Vector3(0f, -0.25f, 0f);
            }

            if (Input.GetKeyUp(duckKey) && isDucking == true || isJumping)
            {
                isDucking = false;
                col.size = new Vector3(1f, 1f, 1f);
                col.center = new Vector3(0f, 0f, 0f);

            }

            //Jump
            if (Input.GetKeyDown(jumpKey) && isJumping == false && isShoving == false)
            {
                jumpKeyPressed = true;
                isJumping = true;
                // FixedUpdate keeps setting upward velocity for jumpTime seconds while the key is
                // held; isJumping stays true until SetIsJumpung clears it, so a second jump can't
                // start mid-air.
                jumpTimeCounter = jumpTime;
                jumpAudio.Play();
            }

            //Shove
            if (Input.GetKeyDown(shoveKey) && shoveCooldownTimer >= shoveCooldown && isDucking == false && isJumping == false)
            {
                // Only reached once the cooldown timer hits ten seconds; ShoveUpdate then runs
                // each frame until the shove ends, and the timer only refills after that.
                isShoving = true;
                shoveCooldownTimer = 0f;
                powerBar.currentEnergy = 0;

                // The animation faces the opponent; with equal x neither shove animation is
                // started.
                if (opponent.transform.position.x < transform.position.x)
                {
                    animator.Play("Snowmanrig|AvoidObstaclesShoveLeft");
                }
                else if (opponent.transform.position.x > transform.position.x)
                {
                    animator.Play("Snowmanrig|AvoidObstaclesShoveRight");
                }
                
                
                
                powerBar.ResetEnergy();

            }

            //Tilt Left
            if (Input.GetKeyDown(leftKey))
            {
                // The most recent left or right press wins; releasing it hands over to the other
                // key if that one is still held.
                movingLeft = true;
                movingRight = false;
                currentLeftTimer = leftTimer;
            }
            if (Input.GetKeyUp(leftKey))
            {
                movingLeft = false;
                if (Input.GetKey(rightKey))
                {
                    movingRight = true;
                }
            }

            //Tilt Right
            if (Input.GetKeyDown(rightKey))
            {
                movingRight = true;
                movingLeft = false;
                currentRightTimer = rightTimer;
            }
            if (Input.GetKeyUp(rightKey))
            {
                movingRight = false;
                if (Input.GetKey(leftKey))
                {
                    movingLeft = true;
                }
            }

            //Brake
            if (Input.GetKeyDown(downKey))
            {
                isBraking = true;
            }

            //Accelerate
            if (Input.GetKeyDown(upKey))
            {
                isAccelerating = true;
            }


            //Shove Cooldown
            if (isShoving)
            {
                ShoveUpdate();
            }
            else
            {
                shoveCooldownTimer += Time.deltaTime;
                // Passes the running total, so the bar fills from 0 to its maximum of 10 over ten
                // seconds.
                powerBar.IncreaseEnergy(shoveCooldownTimer);
            }

            //If falling off the map
            if (transform.position.z <= -15f)
            {
                // Below z -15 the player loses one health, becomes invincible and flashes, and is
                // moved back to (0, 4, 0).
                UpdateHealth(-1);
                isInvincible = true;
                FlashStart();

                transform.position = new Vector3(0f, 4f, 0f);
            }

        }
            
        

    }

    /// <summary>
    /// Turns the flags from Update into movement at the fixed step; Time.deltaTime here gives the
    /// fixed step, so speeds are in units per second, 4 forward or back and 7 sideways. It checks
    /// only isOver, but a zero timeScale stops fixed steps while paused.
    /// </summary>
    private void FixedUpdate()
    {
        if(isOver == false)
        {


            //Accelerate
            if (isAccelerating == true)
            {

                if (Input.GetKey(upKey) && doneAccelerating == false && transform.position.z < upperZ)
                {

                    if (movingLeft == false && movingRight == false
                        && isJumping == false && isDucking == false && isBraking == false)
                    {
                        animator.Play("Snowmanrig|AvoidObstaclesAccelerate");
                    }
                    // The coroutine sets doneAccelerating a third of a second after acceleration
                    // began, which switches later steps to the hold animation.
                    StartCoroutine("AcceleratingCoroutine");



                    transform.Translate(0, 0, verticalSpeed * Time.deltaTime);


                }
                else if (Input.GetKey(upKey) && doneAccelerating == true && transform.position.z < upperZ)
                {
                    if (movingLeft == false && movingRight == false
                        && isJumping == false && isDucking == false)
                    {
                        animator.Play("Snowmanrig|AvoidObstaclesAccelerateHold");
                    }
                    transform.Translate(0, 0, verticalSpeed * Time.deltaTime);

                }
                else
                {
                    // Releasing the key or reaching upperZ ends acceleration and clears the phase,
                    // so the next press starts with the accelerate animation again.
                    isAccelerating = false;
                    doneAccelerating = false;
                    StopCoroutine("AcceleratingCoroutine");
                }

            }
            // End ACCEL






            //Braking
            if (isBraking == true)
            {

                if (Input.GetKey(downKey) && brakingDone == false && transform.position.z > lowerZ)
                {
                    if (movingLeft == false && movingRight == false
                        && isJumping == false && isDucking == false && isAccelerating == false)
                    {
                        animator.Play("Snowmanrig|AvoidObstaclesBrake");
                    }
                    // BrakingCoroutine sets brakingDone after half a second, after which braking
                    // keeps moving back without replaying the brake animation.
                    StartCoroutine("BrakingCoroutine");




                    transform.Translate(0, 0, -verticalSpeed * Time.deltaTime);


                }
                else if (Input.GetKey(downKey) && brakingDone == true && transform.position.z > lowerZ)
                {

                    transform.Translate(0, 0, -verticalSpeed * Time.deltaTime);

                }
                else
                {
                    // Ends braking on release or at lowerZ so the next press starts a fresh brake
                    // phase.
                    isBraking = false;
                    brakingDone = false;
                }

            }
            //END BRAKING


            //Left
            if (movingLeft == true && movingRight == false)
            {


                if (Input.GetKey(leftKey))
                {

                    // For the first 0.4 seconds of a hold the turn animation plays, then the hold
                    // animation, with the same sideways speed throughout.
                    if (currentLeftTimer > 0)
                    {
                        if (isDucking == false)
                        {
                            animator.Play("Snowmanrig|AvoidObstaclesTurnLeft");
                        }
                        transform.Translate(-horizontalSpeed * Time.deltaTime, 0, 0);
                        currentLeftTimer -= Time.deltaTime;
                    }
                    else
                    {
                        if (isDucking == false)
                        {
                            animator.Play("Snowmanrig|AvoidObstaclesLeftHold");
                        }
                        transform.Translate(-horizontalSpeed * Time.deltaTime, 0, 0);

                    }
                }
                else
                {
                    movingLeft = false;
                }

            }
            //Right
            if (movingRight == true && movingLeft == false)
            {

                if (Input.GetKey(rightKey))
                {
                    if (currentRightTimer > 0)
                    {
                        if (isDucking == false)
                        {
                            animator.Play("Snowmanrig|AvoidObstaclesTurnRight");
                        }
                        transform.Translate(horizontalSpeed * Time.deltaTime, 0, 0);
                        currentRightTimer -= Time.deltaTime;
                    }
                    else
                    {
                        if (isDucking == false)
                        {
                            animator.Play("Snowmanrig|AvoidObstaclesRightHold");
                        }
                        transform.Translate(horizontalSpeed * Time.deltaTime, 0, 0);

                    }
                }
                else
                {
                    movingRight = false;
                }



            }

            //Jumping
            if (jumpKeyPressed && Input.GetKey(jumpKey) && isJumping == true)
            {
                if (movingLeft == false && movingRight == false)
                {
                    animator.Play("Snowmanrig|AvoidObstaclesJump");
                }
                if (jumpTimeCounter > 0)
                {
                    // Replaces the whole velocity, so the rigidbody's x and z motion is zeroed
                    // while the jump rises at jumpPower.
                    rigidbodyComponent.velocity = Vector3.up * jumpPower;
                    jumpTimeCounter -= Time.deltaTime;
                }
                else
                {
                    jumpKeyPressed = false;
                }
            }
            // Releasing the key ends the rise; it cannot resume because Update only sets
            // jumpKeyPressed when isJumping is false.
            if (!Input.GetKey(jumpKey))
            {
                jumpKeyPressed = false;
            }
     
        }//End OVER
    }//End FixedUpdate



    /// <summary>
    /// Runs each frame during a shove: at 0.2 seconds it spawns the shove prefab on shoveLayer and
    /// keeps it on the player, and after 0.5 seconds it destroys it and ends the shove.
    /// </summary>
    private void ShoveUpdate()
    {
        currentShoveTimer += Time.deltaTime;

        // An unset or destroyed Unity object compares as false, so one instance is spawned per
        // shove.
        if(currentShoveTimer >= 0.2f && shoveInstance == false)
        {
            shoveInstance = Instantiate(shove, transform.position, shove.transform.rotation);
            shoveInstance.layer = shoveLayer;
        }

        if (shoveInstance)
        {
            shoveInstance.transform.position = transform.position;
        }
        
        if (currentShoveTimer > 0.5f)
        {
            currentShoveTimer = 0f;
            isShoving = false;

            Destroy(shoveInstance);
        }
    }

    public void SetIsJumpung(bool status)
    {
        isJumping = status;
    }

    public bool IsJumping()
    {
        return isJumping;
    }

    public bool IsDucking()
    {
        return isDucking;
    }

    public void UpdateHealth(int change)
    {
        // Clamps at zero: with 1 health, a change of -1 gives 0 and declares the enemy the winner.
        currentHealth = currentHealth + change <= 0 ? 0 : currentHealth + change;
        hb.setHealth(currentHealth, (float)currentHealth / maxHealth);

        if(currentHealth < 1)
        {
            isDying = true;
            // The name passed is this player's enemyName, so WinnerAW treats the opponent as the
            // winner.
            winner.DeclareWinner(enemyName);
        }
    }

    public void FlashStart()
    {
        StartCoroutine("FlashCoRoutine");
    }
    

    /// <summary>
    /// Toggles both renderers six times at half-second intervals, three seconds in all, matching
    /// the invincibility window; starting from true, the first toggle hides the mesh and the sixth
    /// leaves it visible.
    /// </summary>
    IEnumerator FlashCoRoutine()
    {
        bool isOn = true;
        for (int i = 0; i < 3 * 2; i++)
        {
            isOn = !isOn;
            body.GetComponentInChildren<SkinnedMeshRenderer>().enabled = isOn;
            legs.GetComponentInChildren<SkinnedMeshRenderer>().enabled = isOn;
            yield return new WaitForSeconds(.5f);
        }
    }

    IEnumerator BrakingCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        brakingDone = true;
        StopCoroutine("BrakingCoroutine");

    }
    
    /// <summary>
    /// Keeps gotShoved set for 0.583 seconds, holding off the default pose while the hit animation
    /// plays.
    /// </summary>
    IEnumerator ShovedCoroutine()
    {
        
        yield return new WaitForSeconds(0.583f);
        gotShoved = false;
        StopCoroutine("ShovedCoroutine");
    }
    
    IEnumerator AcceleratingCoroutine()
    {
        yield return new WaitForSeconds(0.3333333f);
        doneAccelerating = true;
        StopCoroutine("AcceleratingCoroutine");
    }

    /// <summary>
    /// "left" means the player was pushed toward -x by an opponent on its right, so it plays the
    /// hit-from-right animation; "right" is the mirror case.
    /// </summary>
    public void GotShoved(string direction)
    {
        Debug.Log(direction);
        gotShoved = true;
        if(direction == "left")
        {
            StartCoroutine("ShovedCoroutine");
            animator.Play("Snowmanrig|AvoidObstaclesGetHitFromRight");
        }else if (direction == "right")
        {
            StartCoroutine("ShovedCoroutine");
            animator.Play("Snowmanrig|AvoidObstaclesGetHitFromLeft");
        }
    }

    public int GetHealth()
    {
        return currentHealth;
    }

    public void Die()
    {
        animator.Play("Snowmanrig|AvoidObstaclesJump");
    }

    /// <summary>
    /// Shows the pause canvas exactly while the shared pause flag is set.
    /// </summary>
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

    public bool GetPausedState()
    {
        return isPaused;
    }
    
}
