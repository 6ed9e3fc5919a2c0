/*
 * Shows a loading label, waits frame by frame until scene 1 can be loaded, then loads it
 * asynchronously and shows its progress until it is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour
{
    public Text txt;

  void Start()
  {
    txt.text = "loading...";
    StartCoroutine(waitForStream());
  }

  IEnumerator waitForStream()
  {
    while (!Application.CanStreamedLevelBeLoaded(1))
    {
      txt.text = "so slow!";
      yield return null;
    }
    AsyncOperation async = SceneManager.LoadSceneAsync(1);
    StartCoroutine(loadLevelAsync(async));
  }

  IEnumerator loadLevelAsync(AsyncOperation async)
  {
    Debug.Log("COROUTINE STEP: " + async.isDone);
    while(!async.isDone)
    {
      // The "p" format shows progress 0.5 as a percentage string.
      txt.text = async.progress.ToString("p");
      Debug.Log(txt.text);
      yield return null;
    }
  }

  void Update()
  {
  }
}
