using UnityEngine;
using UnityEngine.UI;

public class imageLoader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Image img = gameObject.GetComponent<Image>();
        img.sprite = Resources.Load<Sprite>("a0003");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
