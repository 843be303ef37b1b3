/*
 * Loads a scene asynchronously with activation held back, mirrors progress into a fill image and
 * percentage text each frame, and lets the scene activate at 0.9. Loading the Gameplay scene also
 * requests one interstitial partway through.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class Loading : MonoBehaviour
{
    private AsyncOperation asynchOperation;
    public Text LoadingPercentage;
    public Image LoadingFiller;
    public bool ShowAds;

    public void LoadScene(string SceneName)
    {
        if (SceneName == "Gameplay")
        {
            ShowAds = true;
        }
        else
        {
            ShowAds = false;
        }
        asynchOperation = SceneManager.LoadSceneAsync(SceneName);
        asynchOperation.allowSceneActivation = false;
    }
  
    public void LoadScene(int SceneIndex)
    {
     
        // Resolves the index to a path and compares the bare file name, so
        // Assets/Scenes/Gameplay.unity matches Gameplay.
        if (System.IO.Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(SceneIndex)) == "Gameplay")
        {
            ShowAds = true;
        }
        else
        {
            ShowAds = false;
        }
        asynchOperation = SceneManager.LoadSceneAsync(SceneIndex);
        asynchOperation.allowSceneActivation = false;
    }

    private void Update()
    {
        if (asynchOperation != null)
        {
            LoadingFiller.fillAmount = asynchOperation.progress;

            // Once past half progress, clears the flag and shows one interstitial.
            if (asynchOperation.progress > 0.5f&&ShowAds==true)
            {
                ShowAds = false;
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.ShowInterstitial();
                }
            }

            // Unity holds progress at 0.9 while activation is disallowed, so this equality is
            // reached and releases the scene.
            if (asynchOperation.progress == 0.9f)
            {
                asynchOperation.allowSceneActivation = true;
            }
            // The text tops out near 90 % before activation, since progress stops at 0.9.
            LoadingPercentage.text = Math.Round(asynchOperation.progress * 100, 2).ToString() + " %";
        }
    }

}
