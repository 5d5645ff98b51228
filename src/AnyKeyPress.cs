/*
 * Drives a title screen: a prompt flickers until Return is pressed, then hides while a panel
 * appears and the menu image widens frame by frame until the buttons show.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AnyKeyPress : MonoBehaviour 
{
    public static AnyKeyPress inikey;
    public Image MenuPanel;
    public GameObject Panel;
    public GameObject ButtonsHolder;
    public GameObject PressText;
    public Text TheText;
    [SerializeField]
    private bool canLoop = true;

    private void Start()
    {        
    }

    private void Update()
    {
        // Until Return, each frame starts another coroutine that hides the text and shows it again
        // 0.05 s later.
        if (canLoop){StartCoroutine(PressKeyLoop());}

        if (Input.GetKeyDown(KeyCode.Return))
        {
            canLoop = false;
            PressText.SetActive(false);
            Panel.SetActive(true);
        }

        if (MenuPanel.rectTransform.rect.width < 600f && canLoop == false)
        {
            MenuPanel.rectTransform.sizeDelta += new Vector2(50f,0);
            // The buttons appear on the frame the width reaches 600, for example six frames after
            // starting from a width of 300.
            if (MenuPanel.rectTransform.rect.width >= 600f)
            {
                ButtonsHolder.SetActive(true);
            }
        }
        
    }

    private IEnumerator PressKeyLoop()
    {
        TheText.enabled = false;
        yield return new WaitForSeconds(0.05f);
        TheText.enabled = true;
    }
}
