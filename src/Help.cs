using UnityEngine;
using UnityEngine.UI;


public class Help : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject[] respuestas;

    void Start()
    {
       
      
    }

    // Update is called once per frame
    void Update()
    {
     

    }

    public void onHelp()
    {
        GameObject gestorStage = GameObject.Find("MoneyManager");

        MoneyManager gestorScript = gestorStage.GetComponent<MoneyManager>();

        gestorScript.help = true;
        gestorScript.updateStageCoins();
        
        this.gameObject.SetActive(false);
    }

}
