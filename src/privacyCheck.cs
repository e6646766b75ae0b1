/*
 * Button handler that calls AdManager_Template.i.UpdateGDPR_PopUp with a null argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class privacyCheck : MonoBehaviour
{
	public void SetPrivacy(){
		AdManager_Template.i.UpdateGDPR_PopUp(null);
	}
}
