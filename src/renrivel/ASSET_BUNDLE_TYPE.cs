namespace renrivel
{
    /// <summary>
    /// Mandatory bundles ship in the stream path; optional ones are downloaded.
    /// </summary>
    public enum ASSET_BUNDLE_TYPE
    {
        ASSET_BUNDLE_COMMANDATORY = 0,
        ASSET_BUNDLE_OPTIONAL = 1,
        StreamPath = ASSET_BUNDLE_COMMANDATORY,
        DownloadPath = ASSET_BUNDLE_OPTIONAL,
    }
}
