using UnityEngine;

/// <summary>
/// The fist fight's winner: shows one win screen and stops both players once a health runs out.
/// </summary>
public class Winner : MonoBehaviour
{
    public PlayerController player1;
    public PlayerController player2;
    public Canvas p1WinScreen;
    public Canvas p2WinScreen;

    // Called from each PlayerController's Start.
    public void start()
    {
        p1WinScreen.enabled = false;
        p2WinScreen.enabled = false;
    }

    // The winner is matched by GameObject name, as in WinnerAW.
    public void declareWinner(string winner)
    {
        if (winner == player1.name || winner == player2.name)
        {
            player1.isOver = true;
            player2.isOver = true;
        }
        // Only one screen is shown even if both players run out of health.
        if (winner == player1.name)
        {
            p1WinScreen.enabled = p2WinScreen.enabled ? false : true;
        }
        else if (winner == player2.name)
        {
            p2WinScreen.enabled = p1WinScreen.enabled ? false : true;
        }
    }
}
