/*
 * Resolves user-interface texts by numeric id. The constructor probes the DTM for two interfaces.
 * TranslateText asks the first one present for the NLS string of key UI_TEXT_<id>, and falls back
 * to the built-in DefaultStrings when the lookup fails.
 */
using System;
using Jigfdt.Fdt100;
using Interop.dtmMANAGERSatellite_01;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SelmeRio.DtmIntegration
{
    public class TextResources
    {
        private readonly IPrivateActiveXCommunication _privateActiveXCommunication;
        private readonly IDTMBaseServices _dtmBaseServices;

        private readonly DefaultStrings _defaultStrings;
        private readonly ILogService _logService;

        public TextResources(IDtm dtm, ILogService logService)
        {
            if (dtm == null)
                throw new ArgumentNullException("DTM");

            // Either cast may give null. TranslateText prefers the private ActiveX interface and
            // uses the base services only when that one is absent.
            this._privateActiveXCommunication = dtm as IPrivateActiveXCommunication;
            this._dtmBaseServices = dtm as IDTMBaseServices;

            this._defaultStrings = new DefaultStrings();
            this._logService = logService;
        }

        public string TranslateText(int id)
        {
            string key = string.Format("UI_TEXT_{0}", id);
            // For id 12 the key is UI_TEXT_12 and the placeholder is ##UI_TEXT_12. If neither
            // interface exists, the call throws, or it returns the placeholder itself, retval
            // still equals the placeholder and the default string for 12 is used.
            string defaultValue = string.Format("##{0}", key);
            string retval = defaultValue;

            try
            {
                if (this._privateActiveXCommunication != null)
                    retval = _privateActiveXCommunication.GetNLSString(key);
                else if (this._dtmBaseServices != null)
                    retval = _dtmBaseServices.GetNLSString(key);
            }
            catch (Exception exc)
            {
                // A failed lookup is logged as a warning and not rethrown.
                this._logService.LogMessage(LogLevel.Warning, "TextResources.TranslateText", exc.ToString());
            }

            if (retval == defaultValue)
                retval = this._defaultStrings.GetString(id);

            return retval;
        }
    }
}
