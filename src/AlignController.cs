using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the listed widgets at the positions the IAlignModel on the same object gives for them.
/// </summary>
public class AlignController : MonoBehaviour
{
    public List<GameObject> Widgets;

    public void Align()
    {
        var model = (IAlignModel)GetComponent(typeof(IAlignModel));
        var positions = model.GetAlignPositions(Widgets);
        for (var i = 0; i < Widgets.Count; i++)
            Widgets[i].transform.localPosition = positions[i];
    }
}
