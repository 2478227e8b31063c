/*
 * Forwards trigger contacts on a child collider to its owning defence.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Catching.Defences
{
    public class DefencePart : MonoBehaviour
    {
        public CreepDefence Defence;

            void OnTriggerEnter(Collider c)
            {
                // Unity sends trigger messages even to disabled scripts, so this check makes
                // disabling the part stop the forwarding.
                if (enabled)
                {
                    Defence.ProcessTrigger(c);
                }
            }
    }
}
