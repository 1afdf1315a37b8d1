namespace SelmeRio.DtmIntegration
{
    /// <summary>
    /// Named text ids (UI_TEXT_n) passed to TextResources.TranslateText.
    /// </summary>
    public static class TextId
    {
        public const int DtmConnectionStateDisconnected = DefaultStrings.SB_TEXT_DISCONNECTED;
    }
}
