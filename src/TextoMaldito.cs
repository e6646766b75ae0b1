using UnityEngine;
using UnityEngine.UI;

public class TextoMaldito : MonoBehaviour
{
    // Start is called before the first frame update
    public Text textoMaldito;
    public Text newText;
    public string passingText;
    void Start()
    {
        passingText = textoMaldito.text;
        newText.text = passingText;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
