/*
 * Main-menu buttons: Continue is enabled only while a save file exists, and starting a game fades
 * a CanvasGroup to opaque, then loads the scene asynchronously while a slider and percentage show
 * progress. Quit and the options panel are also wired here.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonsManager : MonoBehaviour
{
    public GameObject Panel;
    public GameObject ButtonsHolder;
    private CanvasGroup TheFader;
    public Button ContinueGame;
    public GameObject slider;
    public string nextScene;
    public Text pourentage;
    public Text LoadingText;
    public GameObject OptionsPanel;




    private void Start()
    {
        // Takes the first CanvasGroup found in the scene as the fader, which New depends on.
        TheFader = FindObjectOfType<CanvasGroup>();
    }

    private void Update()
    {
        // Checked every frame, so the button follows the file appearing or vanishing while the
        // menu is open.
        if(File.Exists(Application.persistentDataPath + "/File.sav"))
        {
            ContinueGame.interactable = true;
        }

        else
        {
            ContinueGame.interactable = false;
        }

    }

    public void Continue()
    {
        if (File.Exists(Application.persistentDataPath + "/File.sav") && ContinueGame.interactable == true)

        {
            StartCoroutine(New(nextScene));
        }
    }

    /// <summary>
    /// The parameter shadows the nextScene field, so the button's own argument picks the scene,
    /// while Continue uses the inspector-set field.
    /// </summary>
    public void NewGame(string nextScene)
    {
        StartCoroutine(New(nextScene));
    }
    public IEnumerator New(string nextScene)
    {
        yield return null;
        while (TheFader.alpha < 1)
        {
            // Alpha rises 1 a second from the click: half a second later it is 0.5, after a
            // second it reaches 1 and loading starts.
            TheFader.alpha += Time.deltaTime;
            if (TheFader.alpha >= 1)
            {
                break;

            }
            yield return null;
        }

        if (TheFader.alpha >= 1)
        {
            yield return null;
            AsyncOperation operation = SceneManager.LoadSceneAsync(nextScene);
            operation.priority = 1;
           
            
            yield return null;
            ButtonsHolder.SetActive(false);
            Panel.SetActive(false);
            yield return null;
            slider.SetActive(true);
            while (!operation.isDone)
            {
                // Async progress stops at 0.9 before activation, so dividing by 0.9 stretches it
                // to the full range: 0.45 shows 50 %, 0.9 shows 100 % and Done !
                float progress = Mathf.Clamp01(operation.progress / 0.9f);
                pourentage.text = Mathf.Round(progress * 100) + " %";
                slider.GetComponent<Slider>().value = progress;
                if (progress == 1)
                {
                    LoadingText.text = "Done !";
                }
                yield return null;
            }
        }
    }
    public void QuitGame()
    {
        Application.Quit();
    }

    public void Option()
    {
        OptionsPanel.SetActive(true);
    }
}

class DataSerializeClass : ScriptableObject 
{

}
