/*
 * Shows health on a UI slider and tints the fill from green through yellow and orange to red by
 * the health fraction. SetMaxHealth sets the slider range that setHealth values are measured
 * against.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;
    public Image fill;

    public void setHealth(int health, float percentage)
    {
        slider.value = health;
        Color col = Color.green;

        // Each band meets its neighbour. At 0.75 both formulas give (1,1,0), at 0.5 both give
        // (1,0.65,0), and at 0.25 both give red 0.85. A fraction of 1 or above matches no band and
        // stays green.
        if (percentage >= 0.75f && percentage < 1f)
        {
            col = new Color(4*(1-percentage), 1f, 0f, 1f);
        }
        else if (percentage >= 0.5f && percentage < 0.75f)
        {
            col = new Color(1f, 1f-1.4f*(0.75f-percentage), 0f, 1f);
        }
        else if (percentage >= 0.25f && percentage < 0.5f)
        {
            col = new Color(1f-0.6f*(0.5f-percentage), 0.65f-2.6f*(0.5f-percentage), 0f, 1f);

        }
        else if (percentage >= 0.1f && percentage < 0.25f)
        {
            col = new Color(0.85f+(0.25f-percentage), 0f, 0f, 1f);

        }
        else if (percentage <= 0.1f)
        {
            col = Color.red;

        }
        

        fill.color = col;
    }

    public void SetMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;
    }
}
