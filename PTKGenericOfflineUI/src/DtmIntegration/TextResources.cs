/*
 * Resolves numeric text ids to display strings. It asks the hosting DTM for a localized string
 * first and falls back to built-in defaults. The constructor probes the DTM for two optional
 * interfaces, and TranslateText uses whichever is found, preferring the private ActiveX one. Host
 * failures are logged rather than passed on. The public constants map UI roles to DefaultStrings
 * ids so callers can pass them to TranslateText.
 */
using System;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.DtmIntegration
{
    /// <summary>
    /// Provides access to texts that will be displayed in the UI control.
    /// </summary>
    public class TextResources
    {
        /// <summary>
        /// Text ids of the offline UI's buttons and status texts (see <see cref="DefaultStrings"/>
        /// for the built-in texts).
        /// </summary>
        public const int OFFLINE_UI_ACTION_BUTTONS_OK_TEXT = DefaultStrings.BTN_TEXT_OK;
        /// <summary>
        /// Each alias holds a DefaultStrings id, ready to pass to TranslateText.
        /// </summary>
        public const int OFFLINE_UI_ACTION_BUTTONS_CANCEL_TEXT = DefaultStrings.BTN_TEXT_CANCEL;
        public const int OFFLINE_UI_ACTION_BUTTONS_APPLY_TEXT = DefaultStrings.BTN_TEXT_APPLY;
        public const int OFFLINE_UI_STATUS_CONNECTION_STATE_ONLINE = DefaultStrings.SB_TEXT_CONNECTED;
        public const int OFFLINE_UI_STATUS_CONNECTION_STATE_OFFLINE = DefaultStrings.SB_TEXT_DISCONNECTED;
        public const int OFFLINE_UI_STATUS_DATA_SOURCE_INSTANTIATION_OFFLINE_TEXT = DefaultStrings.SB_TEXT_DATASET;
        public const int OFFLINE_UI_STATUS_DATA_SOURCE_INSTANTIATION_ONLINE_TEXT = DefaultStrings.SB_TEXT_DATASET_LOCKED;
        public const int OFFLINE_UI_STATUS_DATA_SOURCE_ACCESS_ONLINE_TEXT = DefaultStrings.SB_TEXT_DEVICE;
        public const int OFFLINE_UI_STATUS_DIAGNOSIS_STATE_DATA_NOT_AVAILABLE_TEXT = DefaultStrings.SB_TIPTEXT_DIAGNOSIS_DEACTIVATED;
        public const int OFFLINE_UI_STATUS_PARAMETER_STATE_VALID = DefaultStrings.SB_TIPTEXT_VALIDMODIFIED;
        public const int OFFLINE_UI_STATUS_PARAMETER_STATE_INVALID = DefaultStrings.SB_TIPTEXT_INVALIDMODIFIED;
        public const int OFFLINE_UI_STATUS_PARAMETER_STATE_CHANGED = DefaultStrings.PARAMSTATE_TOOLTIP_MODIFIED;
        public const int OFFLINE_UI_STATUS_PARAMETER_STATE_UNCHANGED = DefaultStrings.SB_TIPTEXT_DEFAULT;

        private readonly IPrivateActiveXCommunication _privateActiveXCommunication;
        private readonly IDTMBaseServices _dtmBaseServices;
        private readonly DefaultStrings _defaultStrings;
        private readonly ILogService _logService;

        /// <summary>
        /// Either interface cast may give null; with neither, every lookup falls straight through
        /// to the built-in defaults.
        /// </summary>
        public TextResources(IDtm dtm, ILogService logService)
        {
            if (dtm == null)
            {
                throw new ArgumentNullException("DTM");
            }

            _privateActiveXCommunication = dtm as IPrivateActiveXCommunication;
            _dtmBaseServices = dtm as IDTMBaseServices;
            _defaultStrings = new DefaultStrings();
            _logService = logService;
        }

        /// <summary>
        /// Translates the given text.
        /// </summary>
        /// <param name="id">The ID.</param>
        public string TranslateText(int id)
        {
            // For example, id 12 gives the key "UI_TEXT_12" and the fallback marker
            // "##UI_TEXT_12".
            string textId = string.Format("UI_TEXT_{0}", id);
            string fallback = string.Format("##{0}", textId);

            string text = fallback;
            try
            {
                if (_privateActiveXCommunication != null)
                {
                    text = _privateActiveXCommunication.GetNLSString(textId);
                }
                else if (_dtmBaseServices != null)
                {
                    text = _dtmBaseServices.GetNLSString(textId);
                }
            }
            catch (Exception exception)
            {
                // On a host exception the text stays at the fallback marker, so the built-in
                // default is used below.
                _logService.LogMessage(LogLevel.Error, "TextResources.TranslateText", exception.ToString());
            }

            // The default is used when no host interface exists, the call threw, or the host
            // returned exactly the marker; any other host result, including null, is returned as
            // is.
            if (text == fallback)
            {
                text = _defaultStrings.GetString(id);
            }

            return text;
        }
    }
}
