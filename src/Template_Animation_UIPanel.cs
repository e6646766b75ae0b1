/*
 * Plays a UI panel's in and out animations by setting the Animator bool "active", and reports when
 * each one finishes. StartEnterAnimation and StartExitAnimation set the flag and store callbacks.
 * Animator_FireInEnds and Animator_FireOutEnds are the only place those callbacks run; they are
 * then cleared, and the events are raised. An enter requested while the Animator's object is
 * inactive stays pending until that object becomes active, unless an exit cancels it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Template_Animation_UIPanel : MonoBehaviour
{
    [HideInInspector] [SerializeField] Animator _anim;

    /// <summary>
    /// Looks for the Animator on this object first, then in children, and caches it in the
    /// serialized _anim. If none is found it logs an error and returns null.
    /// </summary>
    public Animator myAnimator
    {
        get
        {
            if (_anim == null) _anim = GetComponent<Animator>();
            if (_anim == null) _anim = GetComponentInChildren<Animator>();
            if (_anim == null)
            {
                Trace.LogError("Template_Animation_UIPanel: ANIMATOR NOT FOUND");
                return null;
            }
            else return _anim;
        }
    }

    System.Action CallbackIn, CallbackOut;
    bool enterPending; //Entrada pedida con el animator inactivo, hasta que se active o se pida la salida

    [SerializeField] public float AnimatorSpeed = 1f;

    public event GenericHandler OnAnimationInEnds, OnAnimationOutEnds, OnAnimationEnds;

    private void OnEnable()
    {
        if (_anim == null) _anim = GetComponent<Animator>();
        if (_anim == null) _anim = GetComponentInChildren<Animator>();
        if (_anim == null)
        {
            Trace.LogError("Template_Animation_UIPanel: ANIMATOR NOT FOUND");
            return;
        }

        // In edit mode, which ExecuteInEditMode allows, only the Animator lookup above runs.
        if (!Application.isPlaying) return;
        if (enterPending) StartCoroutine(activeAfter());
    }
    public void Animator_FireInEnds()
    {
        if (CallbackIn != null)
        {
            CallbackIn();
            CallbackIn = null;
        }

        if (OnAnimationInEnds != null) OnAnimationInEnds();
        Animator_FireEnds();
    }
    public void Animator_FireOutEnds()
    {
        if (CallbackOut != null)
        {
            CallbackOut();
            CallbackOut = null;
        }

        if (OnAnimationOutEnds != null) OnAnimationOutEnds();
        Animator_FireEnds();
    }
    public void Animator_FireEnds()
    {
        if (OnAnimationEnds != null) OnAnimationEnds();
    }

    #region Unity Event Accessible

    public void StartEnterAnimation(System.Action callback = null)
    {
        // Using += lets several callers wait on the same entry. All of them run once in
        // Animator_FireInEnds and are then dropped.
        if (callback != null)
            CallbackIn += callback;

        animspeed = AnimatorSpeed;
        if (myAnimator.gameObject.activeInHierarchy)
            myAnimator.SetBool("active", true);
        else
        {
            enterPending = true;
            if (gameObject.activeInHierarchy) StartCoroutine(activeAfter()); //si no, OnEnable la empieza
        }

    }
    IEnumerator activeAfter()
    {
        yield return new WaitUntil(() => myAnimator.gameObject.activeInHierarchy);
        // The flag is checked again after the wait, so a StartExitAnimation issued in the meantime
        // cancels the entry.
        if (enterPending) myAnimator.SetBool("active", true);
        enterPending = false;
    }
    public void StartExitAnimation(System.Action callback = null)
    {
        if (callback != null)
            CallbackOut += callback;
        CallbackIn = null; //una entrada interrumpida no avisa en la siguiente
        enterPending = false;

        animspeed = AnimatorSpeed;
        myAnimator.SetBool("active", false);
    }

    #endregion

    /// <summary>
    /// Both start methods write AnimatorSpeed here, so a change to AnimatorSpeed takes effect on
    /// the next animation.
    /// </summary>
    float animspeed
    {
        get { return myAnimator.speed; }
        set { myAnimator.speed = value; }
    }
}
