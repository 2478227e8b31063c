/*
 * Holds an inspector-assigned list of teaching triggers and hands out that same list object to
 * other components.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching
{
    public class TriggerContainer : MonoBehaviour
    {
        [SerializeField]
        List<TeachingTrigger> triggers;

        public List<TeachingTrigger> Triggers { get { return triggers; } }

    }
}
