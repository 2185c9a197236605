namespace GameLibrary.Revenue.Ads.Addons.Interfaces
{
    /// <summary>
    /// Where on the screen a banner ad shows.
    /// </summary>
    public enum BannerPlacement
    {
        BOTTOM
    }
}
