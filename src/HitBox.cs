using UnityEngine;

/// <summary>
/// Attack volume carrying a direction and whether it has already landed on a hurtbox.
/// </summary>
public class HitBox : MonoBehaviour
{
    int direction;
    bool attackHit = false;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    
    private void OnTriggerExit(Collider other)
    {
        // Set as the box leaves a hurtbox, so the hurtbox's OnTriggerEnter sees the first touch
        // whichever runs first; never cleared, so each hitbox can only deal damage once.
        if (other.name.Contains("HurtBox") == true)
        {
            attackHit = true;
            
        }
    }

    public bool AttackHit()
    {
        return attackHit;
    }


    public void SetDirection(int dir)
    {
        direction = dir;
    }

    public int GetDirection()
    {
        return direction;
    }

}
