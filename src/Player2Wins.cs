/*
 * When the button is pressed, passes the level loader a different argument for each of five build
 * indexes, 2, 5, 6, 15 and 16; in any other scene the press does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player2Wins : MonoBehaviour
{
    public LevelLoader levelLoader;
    public void OnButtonPress()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;

        if (sceneIndex == 2)
        {
            levelLoader.LoadNextLevel(2);
        }
        else if (sceneIndex == 5)
        {
            levelLoader.LoadNextLevel(3);
        }
        else if (sceneIndex == 6)
        {
            levelLoader.LoadNextLevel(4);
        } 
        else if (sceneIndex == 15)
        {
            levelLoader.LoadNextLevel(-2);
        }else if (sceneIndex == 16) //player 2 should play against the snowman
        {
            levelLoader.LoadNextLevel(2);
        }
        
    }

}
