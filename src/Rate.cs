using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a rating prompt when the saved total screen count reaches the next point of a growing
/// schedule. FadeOut fades the buttons, starts the label fade that Update runs, and after half a
/// second swaps to ratePanel. NeverAgain stores a flag that stops later prompts.
/// </summary>
public class Rate : MonoBehaviour
{

    public GameObject panel;
    public GameObject thatButton;
    public GameObject thatButton2;
    public GameObject ratePanel;
    private bool dontDesactivate;
    private bool waiting;

    Color colorStart;
    Color colorEnd;
    float duration;
    float delay;
    public Text rendererColor;
    float t;
    float comp;
    private void Start()
    {
        // This is the threshold for prompt n, where n is rateTime: 5(n+1) + 2(n+1)^2. It gives 7,
        // 18 and 33 for n = 0, 1 and 2.
        comp = (5*(PlayerPrefs.GetInt("rateTime") + 1) + 2 * Mathf.Pow((PlayerPrefs.GetInt("rateTime") +1), 2));
        waiting = true;


        // The count must equal the threshold exactly. rateTime is then raised, so the next prompt
        // waits for the next value. SceneLoader.rate makes the back key close the prompt instead
        // of changing scene.
        if (PlayerPrefs.GetInt("noRate") == 0 && comp == PlayerPrefs.GetInt("pantallaTotal"))
        {
            panel.SetActive(true);
            SceneLoader scriptLoader = GameObject.Find("sceneloader").GetComponent<SceneLoader>();
            scriptLoader.rate = true;
            PlayerPrefs.SetInt("rateTime", PlayerPrefs.GetInt("rateTime") + 1);
        }

        colorStart = rendererColor.color;
        colorEnd = Color.clear;
        duration = 0.6f;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (!waiting)
        {
            // t runs from 0 to 0.6 seconds, and at t = 0.3 the label is halfway to clear. After
            // that, the label snaps back to its start colour and t resets.
            t += Time.deltaTime;
            if (t < duration)
            {
                Debug.Log("ejecuto el fade");
                FadeOutText();
            }
            else
            {
                t = 0f;
                waiting = true;
                rendererColor.color = colorStart;
            }
        }
    }

    public void FadeIn()
    {
        panel.GetComponent<Image>().CrossFadeColor(Color.black, 2, true, true);
        thatButton.GetComponent<Image>().CrossFadeAlpha(0.1f, 2, false);
        thatButton2.GetComponent<Image>().CrossFadeAlpha(0.1f, 2, false);
    }
    public void FadeOut()
    {
        panel.GetComponent<Image>().CrossFadeColor(Color.white, 2, false, false);
        panel.GetComponent<Image>().CrossFadeAlpha(0.1f,0.5f, false);
        thatButton.GetComponent<Image>().CrossFadeAlpha(0.1f, 0.5f, false);
        thatButton2.GetComponent<Image>().CrossFadeAlpha(0.1f, 0.5f, false);
        Debug.Log("ejecuto el fade");
        waiting = false;
        StartCoroutine(LateActivate());
    }
    void FadeOutText()
    {
        rendererColor.color = Color.Lerp(colorStart, colorEnd, t / duration);
    }
    IEnumerator LateActivate()
    {
        yield return new WaitForSeconds(0.5f);
        ratePanel.SetActive(true);
        panel.SetActive(false);
    }

    public void NeverAgain()
    {
        PlayerPrefs.SetInt("noRate", 1);
    }

}
