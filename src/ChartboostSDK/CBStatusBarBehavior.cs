/*
 * Chartboost options for how the status bar is treated.
 */
namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore,
        RespectButtons,
        Respect,
    }
}
