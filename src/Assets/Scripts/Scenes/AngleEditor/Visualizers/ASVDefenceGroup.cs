/*
 * Marks a scene object with a defence group type, which the angle strategy visualizer uses to show
 * or hide the object.
 */
using Assets.Scripts.Scenes.Levels;

using UnityEngine;

namespace Assets.Scripts.Scenes.AngleEditor.Visualizers
{
  public class ASVDefenceGroup : MonoBehaviour
  {
    public DefencesGroupType DefencesGroupType;
  }
}
