using UnityEngine;

/// <summary>
/// Snowball fighter: walks and jumps on its keys, and keeps the health, self-damage and the
/// states that its hurtbox, feet and inventory report.
/// </summary>
public class PlayerControllerSF : MonoBehaviour {
    // Inventory slows this to 2 inside a snow pile and sets 4 back
    public float speed = 4f;
    public float jumpPower = 10.0f;
    public int selfDamage;
    public int currentHealth = 100;
    public int maxHealth = 100;
    public HealthBar healthBar;
    public KeyCode leftKey, rightKey, jumpKey;
    private Rigidbody rigidbodyComponent;
    private Animator animator;
    private bool isInAir, isRunning, isGettingHit, isRepairing;

    // Use this for initialization
    void Start () {
        rigidbodyComponent = GetComponent<Rigidbody>();
        animator = GetComponentInChildren<Animator>();
        healthBar.SetMaxHealth(maxHealth);
    }

    void Update () {
        if (Input.GetKeyDown(jumpKey) && !isInAir) {
            rigidbodyComponent.velocity = Vector3.up * jumpPower;
        }
    }

    void FixedUpdate () {
        // Walks as PlayerController does: MovePosition by speed while one side key is held.
        isRunning = Input.GetKey(leftKey) != Input.GetKey(rightKey);
        if (isRunning) {
            Vector3 side = Input.GetKey(leftKey) ? -Vector3.right : Vector3.right;
            rigidbodyComponent.MovePosition(transform.position + side * speed * Time.deltaTime);
        }
    }

    public void UpdateHealth(int change) {
        // Kept within 0..maxHealth
        currentHealth = (currentHealth + change >= maxHealth) ? maxHealth : (currentHealth + change <= 0) ? 0 : currentHealth + change;
        healthBar.setHealth(currentHealth, (float)currentHealth / maxHealth);
    }

    public void PlayWithAnimator(string state) {
        animator.Play(state);
    }

    //GETTERS && SETTERS

    public bool IsRunning() {
        return isRunning;
    }
    // True once the feet have left the ground, so FeetSF grounds the player only after that
    public bool HaveJumped() {
        return isInAir;
    }
    public void SetIsInAir(bool change) {
        isInAir = change;
    }
    public void ChangeGettingHit(bool change) {
        isGettingHit = change;
    }
    public void ChangeRepair(bool change) {
        isRepairing = change;
    }
}
