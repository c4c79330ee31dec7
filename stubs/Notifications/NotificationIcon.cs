// Stand-in for the Simple Android Notifications plugin's NotificationIcon.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        LargeIcon
    }
}
