/*
 * Shifts a RectTransform in one direction by a quarter of the difference between the current
 * screen size and a reference resolution. The shift happens each time the component is enabled in
 * play mode. In edit mode it only caches the RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode] [RequireComponent(typeof(RectTransform))]
public class UICapsuleScalerMover : MonoBehaviour
{
    [SerializeField] public RectTransform myRectTransform;

    [SerializeField] public ScalerMoverDirectionEnum Direction;

    [SerializeField] public Vector2 OriginalResolution;

    private void OnEnable()
    {
        if (myRectTransform == null) myRectTransform = GetComponent<RectTransform>();

        if (!Application.isPlaying) return;
        
        // The shift is added to the current offsets, so each time the component is enabled again
        // the rect moves by the same amount once more.
        Scale();
    }
    private void OnDisable()
    {
        if (!Application.isPlaying) return;
    }

    void Scale()
    {
        bool vertOrient = Direction == ScalerMoverDirectionEnum.Down || Direction == ScalerMoverDirectionEnum.Up;

        // Example: Screen.height 1920 with OriginalResolution.y 1280 gives (1920 - 1280) / 4 =
        // 160, so Up moves the rect up 160 units. A screen smaller than the reference gives a
        // negative value and moves the rect the opposite way.
        float additive = vertOrient ? Screen.height - OriginalResolution.y : Screen.width - OriginalResolution.x;
        additive /= 4f;

        switch (Direction)
        {
            case ScalerMoverDirectionEnum.Up: AddYPos(additive); break;
            case ScalerMoverDirectionEnum.Down: AddYPos(-additive); break;

            case ScalerMoverDirectionEnum.Left: AddXPos(-additive); break;
            case ScalerMoverDirectionEnum.Right: AddXPos(additive); break;
        }
    }

    /// <summary>
    /// Adding the same amount to offsetMin and offsetMax moves the rect without changing its size.
    /// </summary>
    void AddYPos(float additive)
    {
        myRectTransform.offsetMin = new Vector2(myRectTransform.offsetMin.x, myRectTransform.offsetMin.y + additive);
        myRectTransform.offsetMax = new Vector2(myRectTransform.offsetMax.x, myRectTransform.offsetMax.y + additive);
    }
    void AddXPos(float additive)
    {
        myRectTransform.offsetMin = new Vector2(myRectTransform.offsetMin.x + additive, myRectTransform.offsetMin.y);
        myRectTransform.offsetMax = new Vector2(myRectTransform.offsetMax.x + additive, myRectTransform.offsetMax.y);
    }
}
