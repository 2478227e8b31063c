/*
 * Game-over score button that adds an icon button and a label for showing a value.
 */
using Assets.ArgoFramework.Scripts.UI.Widgets.Buttons;
using Assets.Scripts.CommonUIImpl.Buttons;

namespace Assets.Scripts.Scenes.MainScene.Subscenes.GameOverPanel
{
    public class ScoreButton : StandardButtonWidget
    {
        public IconButton IconButton;

        public UILabel Value;
    }
}
