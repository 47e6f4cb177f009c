using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Win-screen button that picks the next match from the current build index.
/// </summary>
public class Player1Wins : MonoBehaviour
{
    public LevelLoader levelLoader;
    public void OnButtonPress()
    {
        // The values passed to LoadNextLevel depend on the scene order in the build; a scene not
        // listed here makes the button do nothing.
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;

        if (sceneIndex == 2)  //Player 1 should play against the normal bot
        {
            levelLoader.LoadNextLevel(1);
        } else if (sceneIndex == 5) //Player 1 should play against the hostile bot
        {
            levelLoader.LoadNextLevel(2);
        } else if (sceneIndex == 6) // Player 1 should play the normal player again
        {
            levelLoader.LoadNextLevel(3);
        } else if (sceneIndex == 15) // player 1 should play against the normal bot again
        {
            levelLoader.LoadNextLevel(2);
        } else if (sceneIndex == 16) // player 1 should play against the snowman again
        {
            levelLoader.LoadNextLevel(-2);
        }
        
    }
    
}
