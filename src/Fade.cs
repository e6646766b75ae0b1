using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// FADE de un objeto mediante lerp
public class Fade : MonoBehaviour
{
    [SerializeField]
    //booleano para mantenerlo activo o desactivarlo
    private bool dontDesactivate = false;
    // booleano para controlar el delay o no
    private bool waiting = true;
    // color de inicio
    private Color colorStart;
    // color de final del fade e inicio
    private Color colorEnd;
    // es el tiempo el cuanto hará el lerp
    [SerializeField]
    private float duration;
    // delay en segundos
    [SerializeField]
    private float delay;
    // puedes coger imagen o textos para hacer fades
    private UnityEngine.UI.MaskableGraphic rendererColor;
    //para controlar el cronometro del fade
    private float t;
    // Start is called before the first frame update
    void Start()
    {
        // establece que hay delay.
        waiting = true;
        // si es imagen coger la imagen, si no mantenlo en Text
        if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
        {
            rendererColor = gameObject.GetComponent<UnityEngine.UI.Image>();
        }
        else if (gameObject.GetComponent<UnityEngine.UI.Text>() != null)
        {
            rendererColor = gameObject.GetComponent<UnityEngine.UI.Text>();
        }
        // iniciamos colores
        colorStart = rendererColor.color;
        colorEnd = Color.clear;
        // delay start que duerme por el tiempo establecido mediante la corutina
        StartCoroutine("WaitDelay", delay);
    }

    // Update is called once per frame
    void Update()
    {
        // si ya no duerme que procese el lerp
        if (!waiting)
        {
            t += Time.deltaTime;
            if (t < duration)
            {
                FadeOut();
            }
            else
            {
                // si me interesa que se mantenga activo
                if (!dontDesactivate)
                {
                    gameObject.SetActive(false);
                }
                t = 0;
                waiting = true;
                rendererColor.color = colorStart;
            }
        }
    }
    /*
     * Corutina que hace que duerma el tiempo indicado en Time
     */
    IEnumerator WaitDelay(float time)
    {
        yield return new WaitForSeconds(time);
        waiting = false;
    }
    // Lerp entre colorStart y colorEnd
    void FadeOut()
    {
        rendererColor.color = Color.Lerp(colorStart, colorEnd, t / duration);
    }
    // Si se activa otra vez el objeto que se reinicien los delays
    void OnEnable()
    {
        StartCoroutine("WaitDelay", delay);
    }
}
