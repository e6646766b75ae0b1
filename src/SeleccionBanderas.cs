using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pages a fixed row of flag buttons over longer lists of flag sprites and language ids.
/// currentState is the offset of the first visible entry. Each move shifts the offset by one and
/// rewrites the sprite and the Idioma.idioma of every button, so the button at position i refers to
/// entry currentState + i.
/// </summary>
public class SeleccionBanderas : MonoBehaviour
{
    // Start is called before the first frame update
    private GameObject rightArrow;
    private GameObject leftArrow;

    private int currentState;
    public GameObject[] Banderas;
    public int[] idiomas;
    public Sprite[] spriteBanderas;

    Image spriteRenderer;

    Idioma lenguaje;
    void Start()
    {
        // Start assigns ids for offset 0 and leaves the button sprites as they are.
        for (int i = 0; i < Banderas.Length; i++)
        {
            lenguaje = Banderas[i].GetComponent<Idioma>();
            lenguaje.idioma = idiomas[i];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
       
    }

    public void rightMove()
    {
      
        // The largest offset puts the last button on the last sprite. With 3 buttons and 6
        // sprites, the offset stops at 3 and shows sprites 3 to 5. idiomas is indexed the same
        // way.
        if (currentState < spriteBanderas.Length - Banderas.Length)
        {
            currentState++;
            for (int i = 0; i < Banderas.Length; i++)
            {
                spriteRenderer = Banderas[i].GetComponent<Image>();
                spriteRenderer.sprite = spriteBanderas[currentState + i];
            }
            //pasar id de idioma a boton
            for (int i = 0; i < Banderas.Length; i++)
            {
                lenguaje = Banderas[i].GetComponent<Idioma>();
                lenguaje.idioma = idiomas[currentState + i];
            }
        }
    }

    public void leftMove()
    {
        if (currentState > 0)
        {
            currentState--;
            for (int i = 0; i < Banderas.Length; i++)
            {
                spriteRenderer = Banderas[i].GetComponent<Image>();
                spriteRenderer.sprite = spriteBanderas[currentState + i];
            }
            //pasar id de idioma a boton
            for (int i = 0; i < Banderas.Length; i++)
            {
                lenguaje = Banderas[i].GetComponent<Idioma>();
                lenguaje.idioma = idiomas[currentState + i];
            }

        }
    }


}
