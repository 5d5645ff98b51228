/*
 * Runs a loading screen. A CanvasGroup found in the scene fades out and then back in. The named
 * scene then loads in the background while a slider and percentage text show progress. Both fades
 * are timed in Update from Time.time against minimumLoadTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;


public class Preloader : MonoBehaviour

{
    private float FadeTime;
    private CanvasGroup TheFader;
    public GameObject slider;
    public Slider TheSlider;
    public string nextScene;
    public Text pourentage;
    public Text LoadingText;

    private float minimumLoadTime = 3.5f;
    private bool canLoad = true;

    void Start()
    {
        slider.GetComponent<Slider>();
        TheFader = FindObjectOfType<CanvasGroup>();
        TheFader.alpha = 1f;
        pourentage.text = "0%";
        LoadingText.text = "Loading ... Please Wait";

        if (Time.time < minimumLoadTime)
        {
            FadeTime = minimumLoadTime;
        }
        else
        {
            FadeTime = Time.time;
        }
    }

    void Update()
    {
        if (Time.time < minimumLoadTime)
        {
            // The screen stays opaque until 1.5 s and then fades; for example, at 2 s alpha is
            // 0.5, and it reaches 0 at 2.5 s.
            TheFader.alpha = 1f - (Time.time - 1.5f);
        }
        if (Time.time > minimumLoadTime && FadeTime != 0f)
        {
            TheFader.alpha = Time.time - minimumLoadTime;
            if (TheFader.alpha >= 1)
            {
                StartCoroutine(LoadAsynchronously(nextScene));
                // The coroutine passes its canLoad check before this line runs, so only the first
                // start loads; coroutines started on later frames end at once.
                canLoad = false;
            }
        }
    }

    IEnumerator LoadAsynchronously(string nextScene)
    {
        if (canLoad == true)
        {
            AsyncOperation operation = SceneManager.LoadSceneAsync(nextScene);
            operation.allowSceneActivation = false;

            yield return null;

            while (!operation.isDone)
            {
                // While activation is held, progress stops at 0.9, so dividing by 0.9 maps it to
                // 0–1; for example, 0.45 shows as 50 %.
                float progress = Mathf.Clamp01(operation.progress / 0.9f);
                slider.SetActive(true);
                pourentage.text = Mathf.Round(progress * 100) + " %";
                TheSlider.value = progress;
                if (progress == 1.0f || operation.progress == 0.9f || operation.isDone)
                {
                    LoadingText.text = "Done !";
                    operation.allowSceneActivation = true;
                }

                Debug.Log(progress);

                yield return null;
            }
        }

    }
}
