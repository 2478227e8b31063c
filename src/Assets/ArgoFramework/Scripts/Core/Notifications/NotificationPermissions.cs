/*
 * Immutable bit-flag set of notification permissions: badge, sound and alert each hold one bit,
 * and the | operator merges two sets into a new instance.
 */
namespace Assets.ArgoFramework.Scripts.Core.Notifications
{
    public class NotificationPermissions
    {
        public static readonly NotificationPermissions NotAllowed = new NotificationPermissions(0);
        public static readonly NotificationPermissions BadgeAllowed = new NotificationPermissions(1);
        public static readonly NotificationPermissions SoundAllowed = new NotificationPermissions(1 << 1);
        public static readonly NotificationPermissions AlertAllowed = new NotificationPermissions(1 << 2);


        public static readonly NotificationPermissions All = BadgeAllowed | SoundAllowed | AlertAllowed;

        public bool Has(NotificationPermissions perm)
        {
            // Any shared bit counts, so Has(All) is true when only one flag is set, and
            // Has(NotAllowed) is always false because its mask is 0.
            return (permission & perm.permission) > 0;
        }

        private readonly int permission;

        private NotificationPermissions(int permission)
        {
            this.permission = permission;
        }

        public static NotificationPermissions operator |(NotificationPermissions perm1, NotificationPermissions perm2)
        {
            return new NotificationPermissions(perm1.permission | perm2.permission);
        }

    }
}
