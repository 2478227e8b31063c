/*
 * Runs in edit mode and draws an angle strategy as a spiral of prefab copies under Container. When
 * the selected defence group changes, Update shows only the ASVDefenceGroup objects of that group
 * and asks for a redraw. A redraw can also be requested by setting NeedDrawed. It destroys the
 * copies from the last draw and creates one per strategy part, placed by that part's angle and
 * labelled with its index.
 */
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.Scripts.Base.Angles;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;

using UnityEngine;

namespace Assets.Scripts.Scenes.AngleEditor.Visualizers
{
  [ExecuteInEditMode]
  public class AngleStrategyVisualizer : MonoBehaviour
  {
    #region const/static

    /// <summary>
    /// Part i is drawn at a radius of 70 + 40 * i local units, so part 0 sits at 70 and part 2 at
    /// 150.
    /// </summary>
    private const int _START_RADIUS = 70;
    private const int _RADIUS_INDEX = 40;

    #endregion

    public List<ASVDefenceGroup> DefenceGroups;
    public CreepBase Prefab;
    public GameObject Container;
    public bool NeedDrawed;
    public DefencesGroupType DefencesGroupType;
    public AngleStrategy CurrentStrategy;
    public List<CreepBase> Creeps;

    private DefencesGroupType wasDefencesGroupType;
    private AngleStrategy wasAngleStrategy;

    private void Update()
    {
      if (wasDefencesGroupType != DefencesGroupType)
      {
        foreach (ASVDefenceGroup g in DefenceGroups)
          g.gameObject.SetActive(DefencesGroupType == g.DefencesGroupType);
        wasDefencesGroupType = DefencesGroupType;
        NeedDrawed = true;
      }

      if (NeedDrawed)
      {
        // Goes backwards and uses DestroyImmediate, because Update also runs in edit mode; the
        // copies must be gone before the list is cleared.
        for (int i = Creeps.Count - 1; i >= 0; i--)
          DestroyImmediate(Creeps[i].gameObject);
        Creeps.Clear();

        for (int i = 0; i < CurrentStrategy.Parts.Count; i++)
        {
          CreepBase ci = PrefabHelper.Instantiate<CreepBase>(Prefab, Container);
          ci.transform.localScale = Vector3.one * 10;
          ci.transform.localPosition = (Quaternion.Euler(0f, 0f, AnglesHelper.GetAngleByIndex(CurrentStrategy.Parts[i])) * Vector3.right
                                                         * (_START_RADIUS + i * _RADIUS_INDEX));
          // Special parts get their own red copy of the shared material, so the prefab and the
          // other copies keep their colour.
          if (CurrentStrategy.SpecPartIndicies.Contains(i))
          {
            Material m = new Material(ci.View.sharedMaterial);
            m.color = Color.red;
            ci.View.sharedMaterial = m;
          }
          // A part value of -1 is drawn at half alpha, again on a fresh material copy.
          if (CurrentStrategy.Parts[i] == -1)
          {
            Material m = new Material(ci.View.sharedMaterial);
            m.color = ColorHelper.SetAlpha(0.5f, m.color);
            ci.View.sharedMaterial = m;
          }
          ci.CoinsLabel.text = i.ToString();
          ci.CoinsLabel.transform.localPosition = Vector3.right;
          ci.CoinsLabel.transform.localScale = Vector3.one / 10;
          ci.CoinsLabel.fontSize = 20;
          Creeps.Add(ci);
          wasAngleStrategy = CurrentStrategy;
        }

        NeedDrawed = false;
      }
    }
  }
}
