/*
 * Ends the race: DeclareWinner stops the skiing music, plays the jingle, matches the given name
 * against each player's GameObject name, stops both players and shows that winner's screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinnerAW : MonoBehaviour
{
    public PlayerControllerAW player1;
    public PlayerControllerAW player2;
    public Canvas p1WinScreen;
    public Canvas p2WinScreen;
    public AudioSource winningJingle;
    public AudioSource Skiing;


    // Start is called before the first frame update
    void Start()
    {
        p1WinScreen.enabled = false;
        p2WinScreen.enabled = false;
        Skiing.Play();
    }

    public void DeclareWinner(string Winner)
    {
        Skiing.Stop();
        winningJingle.Play();

        if (Winner == player1.name)
        {
            player1wins();
        }
        else if(Winner == player2.name)
        {
            player2wins();
        }
    }

    void player1wins()
    {
        player1.isOver = true;
        player2.isOver = true;


        // The screen only appears if the other one is not already showing, so the first winner
        // declared keeps the screen.
        p1WinScreen.enabled = p2WinScreen.enabled ? false : true;

    }
    void player2wins()
    {
        player1.isOver = true;
        player2.isOver = true;


        p2WinScreen.enabled = p1WinScreen.enabled ? false : true;


    }
}
