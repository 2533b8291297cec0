// Stand-in for the AppsFlyer analytics callback object (AppsFlyerManager). There is no analytics
// SDK here to call it, so it has no members.
namespace AF
{
    public class AppsFlyerManager : VELNOTIX.VelnoTixSingleton<AppsFlyerManager>
    {
    }
}
