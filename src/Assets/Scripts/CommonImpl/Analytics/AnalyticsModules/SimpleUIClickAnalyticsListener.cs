/*
 * Lets a UI button forward its click to the user-activity analytics module as the event chosen in
 * the inspector.
 */
using Assets.Scripts.CommonImpl.Storyline;
using Assets.Scripts.Scenes.MainScene;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    public class SimpleUIClickAnalyticsListener : MonoBehaviour
    {
        [SerializeField]
        private UserActivityAnalyticsGameEvent UserActivityEvetType;

        public void OnClick()
        {
            // Leaving the field at Undefined makes the click a no-op.
            if (UserActivityEvetType != UserActivityAnalyticsGameEvent.Undefined)
                AnalyticsModule<UserActivityAnalyticsModule, UserActivityAnalyticsGameEvent>
                    .Instance.ProcessEvent(UserActivityEvetType);
        }
    }

}
