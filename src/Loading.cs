/*
 * Animates a looping "Loading" ellipsis and starts the asynchronous load of the Main scene on the
 * third step of the first cycle; the loop keeps animating until the scene switches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Loading : GameClass
{
    /// <summary>
    /// Guards LoadLevel, so the call in each later cycle does nothing.
    /// </summary>
    bool loading;
    public Text loadingText;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadingIEnumerator());
    }

    public void LoadLevel()
    {
        if (!loading)
        {
            SceneManager.LoadSceneAsync("Main");
            loading = true;
        }
    }

    IEnumerator LoadingIEnumerator()
    {
        loadingText.text = "Loading";
        yield return new WaitForSeconds(0.3f);

        loadingText.text = "Loading.";
        yield return new WaitForSeconds(0.3f);

        LoadLevel();
        loadingText.text = "Loading..";
        yield return new WaitForSeconds(0.3f);

        loadingText.text = "Loading...";
        yield return new WaitForSeconds(0.3f);

        StartCoroutine(LoadingIEnumerator());
    }
}
