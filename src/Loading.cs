/*
 * Loads the Overview scene in the background and holds activation for one scaled-time second
 * before letting it switch in. While activation is held, the load stops short of completion and
 * isDone stays false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{

    private void Start()
    {
        StartCoroutine(Processing());
    }

    private IEnumerator Processing()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Overview");
        asyncLoad.allowSceneActivation = false;

        yield return new WaitForSeconds(1f);

        asyncLoad.allowSceneActivation = true;

        while (!asyncLoad.isDone)
        {
            yield return null;
        }

        yield return null;
    }

}
