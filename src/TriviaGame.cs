using UnityEngine;
using UnityEngine.UI;

public class TriviaGame : MonoBehaviour
{
    // basicamente es la lógica del juego, ademas de los potenciadores del juego.
    public GameObject[] respuestas;
    public Text[] textoRespuestas;
    private string cacheText;
    public Text preguntaText;
    private int verdadera;
    public GameObject popUP;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /*
     * En este metodo puedo cambiar las posiciones de las preguntar y de las respuestas para que esten cambiando y no 
     * siempre estén en el mismo lugar
     */
    public void updateText(string text1, string text2, string text3, string text4, string category, string pregunta)
    {
        int randomCorrect = Random.Range(0, 4);
        Debug.Log("el numero random me ha salido" + randomCorrect);
        verdadera = randomCorrect;
        textoRespuestas[0].text = text1;
        textoRespuestas[1].text = text2;
        textoRespuestas[2].text = text3;
        textoRespuestas[3].text = text4;
        textoRespuestas[4].text = category;

        cacheText = textoRespuestas[randomCorrect].text;
        textoRespuestas[randomCorrect].text = text1;
        textoRespuestas[0].text = cacheText;
        preguntaText.text = pregunta;
    }
    /*
     * este metodo se llama cuando has clicado una opción:
     * actualizas las monedas, dispones de el componente imagen para cambiar el color fondo 
     * y visualizar los fallos o aciertos.
     */
    public void CheckCorrect(int position)
    {
        GameObject moneyManagerGO = GameObject.Find("MoneyManager");
        MoneyManager scrptMoneyManager = moneyManagerGO.GetComponent<MoneyManager>();
        Image currenColor = respuestas[position].gameObject.GetComponent<Image>();

        if (position == verdadera)
        {
            scrptMoneyManager.updateTotalCoins();
            currenColor.color = new Color32(0, 255, 0, 255);
            LoadNewQuestion();
        }
        else
        {
            scrptMoneyManager.stageTrys++;
            scrptMoneyManager.updateStageCoins();
            currenColor.color = new Color32(255, 0, 0, 255);
            Button disableButton = respuestas[position].GetComponent<Button>();
            disableButton.enabled = false;
        }
    }
    /*
     * llama a la pantalla de Cargar madre mia cuanto he aprendido
     */
    private void LoadNewQuestion()
    {
        popUP.SetActive(true);
        PlayerPrefs.SetInt("pantalla", PlayerPrefs.GetInt("pantalla") + 1);

    }
    /* 
     * si el uruario dispone de potenciadores este eliminara aleatoriamente dos respuestas con ayudar
     */
    public void ExecuteHelp()
    {
        Debug.Log("estoy entrando");
        int count = 0;
        int giveMeDirect = 4;
        //numeros fuera de rango para el while
        int anteriorChar = 6;
        int correctChar = 6;
        while (count < 2)
        {
            int numChar = Random.Range(0, giveMeDirect);
            Debug.Log((numChar));
            while (numChar == anteriorChar || numChar == correctChar)
            {
                numChar = Random.Range(0, giveMeDirect);
                Debug.Log("dentro del while:" + numChar);
            }
            if (numChar != verdadera)
            {
                Image currenColor = respuestas[numChar].gameObject.GetComponent<Image>();
                currenColor.color = new Color32(255, 0, 0, 255);
                Button disableButton = respuestas[numChar].GetComponent<Button>();
                disableButton.enabled = false;
                count++;

                anteriorChar = numChar;
            }
            if (numChar == verdadera)
            {

                correctChar = numChar;
            }
        }
    }
}
