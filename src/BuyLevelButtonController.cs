/*
 * Button that opens the BuyLevelRoot subscene prefab, passing a context whose OnClose callback is
 * this button's own OnClose.
 */
using Assets.Scripts.CommonImpl.Subscenes;

public class BuyLevelButtonController : ShowSubsceneButton
{
    protected override string SubsceneName
    {
        get
        {
            return "Prefabs/Subscenes/BuyLevelRoot";
        }
    }

    protected override object CreateContext()
    {
        return new BuyLevelPopupContext { OnClose = this.OnClose };
    }
}
