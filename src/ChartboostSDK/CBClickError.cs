/*
 * Chartboost click failure reasons, ranging from bad URIs to internal errors.
 */
namespace ChartboostSDK
{
    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal,
    }
}
