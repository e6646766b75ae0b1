/*
 * Asks an Android Java class, through Unity's Java bridge, whether the current user is in the EU,
 * and passes it the current Unity activity.
 */
using UnityEngine;

public class EuUserCheck
{
    public const bool DEBUG_IsEu = true;

    public static bool isEuUser
    {
        get
        {
            Debug.Log("Checking User In Android");
            // Each read of the property makes a new native call, and the using blocks release all
            // three Java references afterwards.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.lanrinor.euusercheck.EUUserCheck"))
            using (AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jc.CallStatic<bool>("isEU", jo);
            }
        }
    }
}
