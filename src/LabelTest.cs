/*
 * Test behaviour: its context menu entry sets a label to 0 and tweens it up to 100 with a
 * bounce-out ease, showing whole numbers.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;

using UnityEngine;

public class LabelTest : MonoBehaviour
{
  [SerializeField]
  private UILabel label;

  [ContextMenu("start")]
  private void start()
  {
    label.text = 0.ToString();
    new SyncScenario(new FloatTween(label, 100, 5, EaseType.BounceOut, TweenType.IntNumber)).Play();
  }
}
