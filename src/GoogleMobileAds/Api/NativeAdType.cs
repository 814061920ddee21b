/*
 * Lists the native ad kinds; a custom template is the only one, numbered zero.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
