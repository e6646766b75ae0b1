using UnityEngine;
using UnityEngine.UI;

public class UIRayCastReciever : Graphic
{
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }

    /// <summary>
    /// Clear out the vertex information so it doesn't take up any extra memory or
    /// bandwidth.
    /// </summary>
    /// <param name="vh"></param>
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        return;
    }
}
