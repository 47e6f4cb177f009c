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

    
    private void OnTriggerEnter(Collider other)
    {
        // Once set, attackHit is never cleared here, so each hitbox can only deal damage once.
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
