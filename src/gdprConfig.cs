/*
 * Shows a consent popup and hands the user's choice to every callback registered while it was
 * open, then hides the popup again.
 */
using System;
using UnityEngine;

/// <summary>
/// Popup del consentimiento GDPR: sus dos botones llaman a Accept y Decline
/// </summary>
public class gdprConfig : MonoBehaviour
{
      private Action<bool> answer;

      public void OpenGDPR(Action<bool> GDPRAnswer)
      {
            answer += GDPRAnswer;
            gameObject.SetActive(true);
            Debug.Log("GDPR: esperando respuesta del usuario (Accept / Decline)");
      }

      public void Accept()
      {
            Answer(true);
      }

      public void Decline()
      {
            Answer(false);
      }

      private void Answer(bool b)
      {
            gameObject.SetActive(false);

            // The callbacks are cleared before any of them runs, so each runs once and one that
            // reopens the popup registers anew.
            Action<bool> act = answer;
            answer = null;
            if (act != null)
                  act(b);
      }
}
