/*
 * Shows a loading bar while StartScene loads in the background; with activation held back Unity
 * stops progress at 0.9, so activation is allowed there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadStartScene : MonoBehaviour
{
    public Slider sliderLoad;

    void Start()
    {
        StartCoroutine(LoadAsyncSceneStart());
    }

    IEnumerator LoadAsyncSceneStart()
    {
        // Waiting one frame lets this scene draw first.
        yield return null;

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("StartScene");
        asyncLoad.allowSceneActivation = false;

        while (!asyncLoad.isDone)
        {
            sliderLoad.value = asyncLoad.progress;

            if (asyncLoad.progress >= 0.9f)
            {
                asyncLoad.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
