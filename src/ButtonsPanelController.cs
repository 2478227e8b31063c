/*
 * Applies Show or Hide to every button and interstitial on a panel and returns a coroutine that
 * waits on all the resulting items through the shared SyncCode singleton. Both lists must be
 * assigned, and the returned coroutine can be yielded to wait until every element has finished.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using UnityEngine;

public class ButtonsPanelController : MonoBehaviour
{
    public List<Assets.ArgoFramework.Scripts.UI.Widgets.Buttons.StandardButtonWidget> Buttons;
    public List<OurGameInterstitalController> Interstitals; 

    public Coroutine Hide()
    {
        return executeMethod(b => b.Hide());
    }

    public Coroutine Show()
    {
        return executeMethod(b => b.Show());
    }

    private Coroutine executeMethod(ButtonMethod method)
    {
        // Buttons fill the first slots and interstitials follow, so with 3 buttons and 2
        // interstitials the interstitial items land at indices 3 and 4; an interstitial with no
        // ads returns null and leaves a null entry.
        ISyncOperation[] operations = new ISyncOperation[Buttons.Count + Interstitals.Count];
        for (int i = 0; i < Buttons.Count; i++)
        {
            operations[i] = method(Buttons[i]);
        }
        for (int i = 0; i < Interstitals.Count; i++)
        {
            operations[i + Buttons.Count] = method(Interstitals[i]);
        }
        return Singleton<SyncCode>.Instance.WaitOperations(operations);
    }

    public interface IButtonsPanelElement
    {
        ISyncScenarioItem Show();
        ISyncScenarioItem Hide();
    }

    private delegate ISyncScenarioItem ButtonMethod(IButtonsPanelElement button);
}
