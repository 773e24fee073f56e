namespace GoogleMobileAds.Api
{
    // Represents the different genders supported.
    public enum Gender
    {
        // Unknown gender.
        Unknown = 0,

        // Male gender.
        Male = 1,

        // Female gender.
        Female = 2
    }
}
