/*
 * Drives two energy bars from the keyboard. Holding c fills the first by 2 per frame, and
 * releasing c empties it at once. Holding j fills the second by 2 per frame; otherwise it drains
 * by 4 per frame. Start gives both ShoveCooldown bars maxEnergy as their ceiling, and each change
 * is then pushed to its bar.
 */
using UnityEngine;

public class IncreaseEnergy : MonoBehaviour {

    public int currentEnergy1 = 0;
    public int currentEnergy2 = 0;
    public int maxEnergy = 100;

    public ShoveCooldown powerBar1;
    public ShoveCooldown powerBar2;

    // Use this for initialization
    void Start()
    {
        powerBar1.SetEnergyLevels(maxEnergy);
        powerBar2.SetEnergyLevels(maxEnergy);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("c"))
        {
            increase1(2);
        }
        if (Input.GetKeyUp("c"))
        {
            powerBar1.SetEnergy(0);
            currentEnergy1 = 0;
        }
        if (Input.GetKey("j"))
        {
            increase2(2);
        }
        else
        {
            decrease2(4);
        }
    }

    public void increase1(int val)
    {
        // Energy is held at maxEnergy, so the bar never overfills.
        if (currentEnergy1 <= maxEnergy)
        {
            // Example: at 99 with val 2, the sum 101 reaches 100, so 100 is stored.
            currentEnergy1 = currentEnergy1 + val >= maxEnergy ? maxEnergy : currentEnergy1 + val;
            powerBar1.SetEnergy(currentEnergy1);
        }
    }
    public void increase2(int val)
    {
        if (currentEnergy2 <= maxEnergy)
        {
            currentEnergy2 = currentEnergy2 + val >= maxEnergy ? maxEnergy : currentEnergy2 + val;
            powerBar2.SetEnergy(currentEnergy2);
        }
    }
    void decrease1(int val)
    {
        if (currentEnergy1 >= 0)
        {
            currentEnergy1 -= val;
            powerBar1.SetEnergy(currentEnergy1);
        }
    }
    void decrease2(int val)
    {
        // Energy is held at 0, so the bar never shows below empty.
        if (currentEnergy2 >= 0)
        {
            // Example: at 3 with val 4, the result -1 is at most 0, so 0 is stored.
            currentEnergy2 = currentEnergy2 - val <= 0 ? 0 : currentEnergy2 - val;
            powerBar2.SetEnergy(currentEnergy2);
        }
    }
}
