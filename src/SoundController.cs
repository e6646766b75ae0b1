using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the global audio volume, a sound icon and the saved sound setting in step. control is true
/// while sound is on. The saved sound value is 0 for on and 1 for off, so a fresh install with no
/// key starts with sound on. The toggle turns sound on at once but mutes only after 0.3 seconds,
/// while the icon changes immediately.
/// </summary>
public class SoundController : MonoBehaviour
{

    public Sprite[] soundONOFF;
    bool control;
    // Start is called before the first frame update
    GameObject PlayerCamera;
    AudioListener al;
    public Image soundImage;


    void Start()
    {
        StartSound();

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ActivateSound()
    {
        
        AudioListener.volume = 1f;
    }
    public void DesactivateSound()
    {
        
        AudioListener.volume = 0;
    }

    public void ActivateAndChangeSpriteSound(GameObject spriteComponent)
    {
        Image newSprite = spriteComponent.GetComponent<Image>();
        if (control == false )
        {
            StopAllCoroutines(); //el apagado pendiente ya no vale
            AudioListener.volume = 1f;
            control = true;
            PlayerPrefs.SetInt("sound", 0);
            newSprite.sprite = soundONOFF[0];
        }
        else if(control == true)
        {
            // The off path sets control to false before it waits. A second press within those 0.3
            // seconds therefore takes the on branch, which stops the coroutine before it mutes.
            StartCoroutine(sounOffDelay(spriteComponent));
        }

      
    }

    IEnumerator sounOffDelay(GameObject spriteComponent)
    {
        Image newSprite = spriteComponent.GetComponent<Image>();
        control = false;
        newSprite.sprite = soundONOFF[1];
        yield return new WaitForSeconds(0.3f);
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("sound", 1);

    }

    private void StartSound()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            Image newSprite = soundImage.GetComponent<Image>();
            newSprite.sprite = soundONOFF[0];
            AudioListener.volume = 1f;
            control = true;
        }
        // A saved value other than 0 or 1 matches neither branch and leaves the volume, icon and
        // control unchanged.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            Image newSprite = soundImage.GetComponent<Image>();
            AudioListener.volume = 0;
            newSprite.sprite = soundONOFF[1];
            control = false;

        }
    }
}
