/*
 * Watches the camera's visible world area and raises OnScreenResized when it changes. Each Update
 * compares world points at the screen's two corners against the last stored pair. On a difference
 * it stores the new pair and sets fireEvent, so subscribers run at the start of the next frame's
 * Update.
 */
using System;
using UnityEngine;

public class ScreenTracker : MonoBehaviour
{
    public static ScreenTracker i;

    public Action OnScreenResized;

    private Vector3 initialVectorBottomLeft;
    private Vector3 initialVectorTopRight;
    private Vector3 UpdatedVectorBottomLeft;
    private Vector3 UpdatedVectorTopRight;
    private Camera MainCamera;
    private bool first;
    private bool fireEvent;
    /// <summary>
    /// The first instance is kept in i; a later one destroys only this component and leaves its
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (i == null)
            i = this;

        else
            Destroy(this);
    }

    // Start is called before the first frame update
    void Start()
    {
        MainCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if(fireEvent)
        {
            fireEvent = false;
            if(OnScreenResized != null)
            {
                OnScreenResized();
            }
        }
        // The first Update only records the baseline corners, so no event can fire before the
        // second frame.
        if(first == false)
        {
            first = true;
            initialVectorBottomLeft = MainCamera.ScreenToWorldPoint(new Vector3(0, 0, 30));
            initialVectorTopRight = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 10));

        }
        else
        {
            UpdatedVectorBottomLeft = MainCamera.ScreenToWorldPoint(new Vector3(0, 0, 30)); 
            UpdatedVectorTopRight = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 10));
            if (!(initialVectorBottomLeft.Aproximate(UpdatedVectorBottomLeft)) || !(initialVectorTopRight.Aproximate(UpdatedVectorTopRight)))
            {
                Debug.Log("Screen Size has changed");
                fireEvent = true;
                initialVectorBottomLeft = UpdatedVectorBottomLeft;
                initialVectorTopRight = UpdatedVectorTopRight;
            }
        }
    }
}
public static class extensions
{
    /// <summary>
    /// Two vectors match only when x, y and z each pass Mathf.Approximately.
    /// </summary>
    public static Boolean Aproximate(this Vector3 v1, Vector3 v2)
    {
        if (!Mathf.Approximately(v1.x, v2.x))
        {
            return false;
        }
        if (!Mathf.Approximately(v1.y, v2.y))
        {
            return false;
        }
        if (!Mathf.Approximately(v1.z, v2.z))
        {
            return false;
        }
        return true;
    }
}
