/*
 * Loads the scene a given number of build-index steps from the current one, after starting a
 * transition animation and waiting transitionTime seconds. For example, steps 1 from index 2 loads
 * index 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{

    public Animator transition;
    public float transitionTime = 1f;

    public void LoadNextLevel(int steps)
    {
        transition.enabled = true;
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex + steps));
    }

    IEnumerator LoadLevel(int levelIndex)
    {
        transition.enabled = true;
        transition.SetTrigger("Start");
        transition.Play("Corssfade_Start");

        // The wait lets the crossfade play before LoadScene replaces the scene.
        yield return new WaitForSeconds(transitionTime);

        SceneManager.LoadScene(levelIndex);
    }

}
