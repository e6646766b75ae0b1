using UnityEngine;
using UnityEngine.UI;

public class helpFPics : MonoBehaviour
{
    // Start is called before the first frame update
    public Text coinText;
    private int coins;
    private int helpCost = 10;
    public GameObject toast;
    public AudioSource helpCoinsSound;
    public fourPicsGame fourScript;
    void Start()
    {
        coins = PlayerPrefs.GetInt("coins");
        coinText.text = coins.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnMouseDown()
    {
        Debug.Log("estoy entrando");
        coins = PlayerPrefs.GetInt("coins");

        if (coins - Constants.helpCoinCost >= 0 && !fourScript.dontSave)
        {
            coins = coins - Constants.helpCoinCost;
            PlayerPrefs.SetInt("coins", coins);
            coinText.text = coins.ToString();
            fourScript.HelpFPics();
            helpCoinsSound.Play();

        }
        else
        {
            //aqui hay q mostrar cartel de q no hay dinero
            if (coins - Constants.helpCoinCost < 0)
            {

                toast.SetActive(true);

            }

        }

    }
}
