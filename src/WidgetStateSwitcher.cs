/*
 * Applies the WidgetState selected by name from the States list.
 */
using System.Collections.Generic;
using UnityEngine;

public class WidgetStateSwitcher : MonoBehaviour
{
    public List<WidgetState> States;

    public void SetState(string stateName)
    {
        var state = GetState(stateName);
        if (state != null)
        {
            state.SetState();
        }
    }

    /// <summary>
    /// Returns the first state whose name matches exactly, or null, so an unknown name does nothing
    /// in SetState.
    /// </summary>
    private WidgetState GetState(string stateName)
    {
        foreach (var state in States)
        {
            if (stateName == state.StateName)
            {
                return state;
            }
        }

        return null;
    }
}
