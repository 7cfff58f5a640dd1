namespace TorlaNex.Social.Models
{
    /// <summary>
    /// The social network behind a sign-in or registration. No provider is named in this library:
    /// an unset SocialProvider is 0, and a caller's value crosses the wire as its number.
    /// </summary>
    public enum SocialNetworkProviders
    {
    }
}
