/*
 * Gender codes for ad requests; Unknown is the zero default.
 */
#region


#endregion

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,

        Male = 1,

        Female = 2

    }
}
