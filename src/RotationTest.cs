/*
 * Test behaviour that stores the starting rotation and logs the local Euler angles as an error. It
 * then keeps rotating by the shortest path, in local space, between a fixed rotation and the
 * stored one.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;

using UnityEngine;

public class RotationTest : MonoBehaviour
{
  private Quaternion startQuaternion;

  private void Awake()
  {
    startQuaternion = transform.rotation;
    Debug.LogError(transform.localRotation.eulerAngles);
    @do();
  }

  private void @do()
  {
    new SyncScenario(
      new ShortestRotationTween(transform, new Vector3(80f, -170f, -178f), 3f, tweenSpace: TweenSpace.Local),
      new ShortestRotationTween(transform, startQuaternion.eulerAngles, 3f, tweenSpace: TweenSpace.Local),
      new ActionScenarioItem(@do)).Play();
  }
}
