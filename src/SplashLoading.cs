using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashLoading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadingGame());
    }
    IEnumerator LoadingGame()
    {
        // Waits two seconds of scaled time, so a zero time scale holds the splash.
        yield return new WaitForSeconds(2);
        // The "Menu" scene must be in the build settings.
        SceneManager.LoadScene("Menu");
    }
}
