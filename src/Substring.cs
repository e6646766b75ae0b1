/*
 * Logs the first character of the string form of 100, which is "1".
 */
using UnityEngine;

public class Substring : MonoBehaviour
{
    string testString = 100.ToString();
    void Start()
    {
        Debug.Log(testString.Substring(0,1));
    }
    void Update()
    {
        
    }
}
