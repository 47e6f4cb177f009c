/*
 * Applies incoming punches and kicks to the parent player. An entering Punch or Kick hitbox that
 * has not already landed deals damage, stun and a pushback away from the player's facing, plays a
 * sound and refreshes the health bar. Reaching zero health kills the player and declares the enemy
 * the winner. Update also shrinks the box while the PlayerController reports ducking.
 */
using UnityEngine;

public class HurtBox : MonoBehaviour
{

    PlayerController playerController;
    Rigidbody rigidbodyComponent;

    int punchDamage;
    int kickDamage;
    public float punchPushBack;
    public float kickPushBack;

    KeyCode duckKey;
    Vector3 duckPos = new Vector3(0, 0.4375f, 0);
    Vector3 duckScale = new Vector3(0, 0.5f, 0);


    public HealthBar healthBar;
    public Winner winner;

    public AudioSource punchsound;
    public AudioSource kicksound;

    // Start is called before the first frame update
    void Start()
    {
        playerController = GetComponentInParent<PlayerController>();
        rigidbodyComponent = GetComponentInParent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // The scale check makes each change happen once: ducking lowers the box by 0.4375 and
        // takes 0.5 off its y scale, and standing restores both only while the scale is below 1.
        if (playerController.IsDucking() == true && transform.localScale.y >= 1f)
        {
            transform.position -= duckPos;
            transform.localScale -= duckScale;
        }
        else if (playerController.IsDucking() == false && transform.localScale.y < 1f)
        {
            transform.position += duckPos;
            transform.localScale += duckScale;
        }

    }

    // Attack collisions
    private void OnTriggerEnter(Collider attack)
    {
        if (attack.name.Contains("Punch") || attack.name.Contains("Kick"))
        {

            // Read first so a hitbox that has already left a hurtbox deals nothing; every Punch or
            // Kick collider must carry a HitBox component for this call.
            bool attackHit = attack.GetComponent<HitBox>().AttackHit();
            if (attack.name.Contains("Punch") && attackHit == false)
            {
                // if PLAYER is blocking
                if (playerController.IsBlocking())
                {
                    punchDamage = 0;
                    punchPushBack = 0.1f;
                    playerController.AddStun(0.2f);
                    // Pushback runs opposite the player's own facing; a blocked punch changes
                    // velocity by punchPower * 0.1 / 10, one hundredth of punchPower, against one
                    // tenth when unblocked.
                    rigidbodyComponent.AddForce(Vector3.right * (-playerController.GetDirection()) * playerController.punchPower * punchPushBack / 10, ForceMode.VelocityChange);

                }
                else
                {
                    punchDamage = 10;
                    punchPushBack = 1;
                    playerController.AddStun(0.37f);
                    rigidbodyComponent.AddForce(Vector3.right * (-playerController.GetDirection()) * playerController.punchPower * punchPushBack / 10, ForceMode.VelocityChange);
                }

                punchsound.Play();
                playerController.currentHealth -= punchDamage;
                healthBar.setHealth(playerController.currentHealth, (float)playerController.currentHealth / playerController.maxHealth);
            }

            if (attack.name.Contains("Kick") && attackHit == false)
            {
                // if PLAYER is blocking
                if (playerController.IsBlocking() == true)
                {
                    kickDamage = 10;
                    kickPushBack = 0.5f;
                    playerController.AddStun(0.35f);
                    // A kick adds half of kickPower * pushBack sideways and the full amount
                    // upward, so a blocked kick (pushBack 0.5) lifts half as hard as an unblocked
                    // one (pushBack 1).
                    rigidbodyComponent.AddForce(Vector3.right * (-playerController.GetDirection()) * playerController.kickPower * kickPushBack / 2 + Vector3.up * playerController.kickPower * kickPushBack, ForceMode.VelocityChange);
                }
                else
                {
                    kickDamage = 20;
                    kickPushBack = 1;
                    playerController.AddStun(0.5f);
                    rigidbodyComponent.AddForce(Vector3.right * (-playerController.GetDirection()) * playerController.kickPower * kickPushBack / 2 + Vector3.up * playerController.kickPower * kickPushBack, ForceMode.VelocityChange);
                }

                kicksound.Play();

                playerController.currentHealth -= kickDamage;
                healthBar.setHealth(playerController.currentHealth, (float)playerController.currentHealth / playerController.maxHealth);
            }


            // Checked after both branches, so health can already be below zero when Die and
            // declareWinner run with the enemy's name.
            if (playerController.currentHealth <= 0)
            {
                playerController.Die();
                winner.declareWinner(playerController.enemyName);

            }
            
        }
    }
}
