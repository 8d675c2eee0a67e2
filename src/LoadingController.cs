/*
 * Shows the loading scene for a fixed 5.5 seconds, then switches to the Gameplay scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(LoadingGame());
	}

    IEnumerator LoadingGame()
    {
        yield return new WaitForSeconds(5.5f);
        SceneManager.LoadScene("Gameplay");
    }
}
