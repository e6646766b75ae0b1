using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public GameObject[] audioS;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < audioS.Length; i++)
        {
            DontDestroyOnLoad(audioS[i]);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
