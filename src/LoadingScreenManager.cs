/*
 * Holds the loading screen at the end of its start phase until an interstitial ad has been
 * handled, or until a time limit passes. BeforeStart resets the static flags. If other code sets
 * WaitInterstitial before AfterStart runs, AfterStart checks the flag once per frame. It continues
 * only when the flag clears or TimeToWaitForInsterstitial seconds pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenManager : LoadingScreenManager_Template
{
    /// <summary>
    /// Seconds of scaled game time, because the wait adds up Time.deltaTime. At 60 fps the default
    /// of 8 is roughly 480 frames.
    /// </summary>
    public static float TimeToWaitForInsterstitial = 8f; 

    /// <summary>
    /// True only between BeforeStart and AfterStart, so other code can tell whether a start is in
    /// progress.
    /// </summary>
    public static bool AtAStart = false;
    public static bool WaitInterstitial = false;

    protected override void ShowLoadingVisuals()
    {
    }

    protected override void LoadingVisualsUpdate(float progress)
    {
    }

    protected override void ShowCompletionVisuals(System.Action Continua)
    {
        Continua?.Invoke(); // Esta llamada es fundamental y siempre debe estar presente para que el Loading Screen continue
    }



    protected override void BeforeStart()
    {
        AtAStart = true;
        WaitInterstitial = false;
    }

    protected override void AfterStart(Action Continua)
    {
        AtAStart = false;
        if (WaitInterstitial)
            StartCoroutine(_waitInterstitial(Continua));
        else
            Continua?.Invoke(); // esta llamada es fundamental y siempre debe estar presente para que el Loading screen continue.
    }

    IEnumerator _waitInterstitial(Action Continua)
    {
        float counter = 0f;
        // The loop exits as soon as the flag clears or the counter reaches the limit. The log line
        // runs after each yield, so one line is written per waited frame.
        while (WaitInterstitial && counter < TimeToWaitForInsterstitial)
        {
            counter += Time.deltaTime;
            yield return null;
            Trace.Log("Waiting Interstitial");
        }
        if(counter >= TimeToWaitForInsterstitial && WaitInterstitial) Trace.LogWarning("Interstitial Timeout, disabling Loading Screen");
        if (!WaitInterstitial) Trace.Log("Interstitial was Shown, disabling Loading Screen");
        // Cleared on both exit paths, so the next load does not start out waiting.
        WaitInterstitial = false;
        Continua?.Invoke();
    }
}
