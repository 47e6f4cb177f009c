/*
 * Drives the shove energy slider: SetEnergyLevels sets its range and empties it, IncreaseEnergy
 * follows the caller's running cooldown timer, and ResetEnergy empties it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShoveCooldown : MonoBehaviour
{
    public Slider slider;
    public int energyValue = 2;
    public int maxEnergy = 100;
    public float currentEnergy;

    public void SetEnergyLevels(int energy)
    {
        slider.maxValue = energy;
        maxEnergy = energy;
        slider.value = 0;
    }
    public void IncreaseEnergy(float val)
    {
        
        // Once a value above maxEnergy is stored, later calls leave the slider alone until
        // currentEnergy is set back to zero.
        if(currentEnergy <= maxEnergy)
        {
            currentEnergy = val;
            slider.value = currentEnergy;
        }
    }

    public void ResetEnergy()
    {
        slider.value = 0;
    }

    public void SetEnergy(int val)
    {
        slider.value = val;
    }
}
