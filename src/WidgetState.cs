/*
 * Named group of SpriteState entries that SetState applies in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WidgetState
{
    public string StateName;

    public List<SpriteState> SpritesStates;

    public void SetState()
    {
        foreach (var spriteState in SpritesStates)
        {
            spriteState.SetState();
        }
    }
}
