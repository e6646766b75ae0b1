using UnityEngine;
using UnityEngine.UI;

public class TestingCharCount : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(Random.Range(0, 3));
        
       
    }
}
