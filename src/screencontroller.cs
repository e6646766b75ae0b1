using UnityEngine;

public class screenController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Screen.fullScreen = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
