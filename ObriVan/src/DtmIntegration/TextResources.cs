/*
 * Looks up UI text for a numeric id from the DTM's national-language string service and falls back
 * to a built-in default table. The constructor checks once which of two DTM interfaces is
 * available. TranslateText prefers the private ActiveX interface over the base services, logs any
 * lookup exception, and uses the default strings when nothing replaced the placeholder.
 */
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using System;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration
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
            {
                throw new ArgumentNullException("DTM");
            }

            // The "as" casts give null when the DTM lacks an interface, so either field or both
            // may be null, and TranslateText handles that.
            _privateActiveXCommunication = dtm as IPrivateActiveXCommunication;
            _dtmBaseServices = dtm as IDTMBaseServices;
            _defaultStrings = new DefaultStrings();
            _logService = logService;
        }

        public string TranslateText(int id)
        {
            // For example, id 42 gives the key "UI_TEXT_42" and the placeholder "##UI_TEXT_42".
            var atomicId = string.Format("UI_TEXT_{0}", id);
            var defaultValue = string.Format("##{0}", atomicId);
            var text = defaultValue;
            try
            {
                if (_privateActiveXCommunication != null)
                {
                    text = _privateActiveXCommunication.GetNLSString(atomicId);
                }
                else if (_dtmBaseServices != null)
                {
                    text = _dtmBaseServices.GetNLSString(atomicId);
                }
            }
            catch (Exception exception)
            {
                _logService.LogMessage(LogLevel.Error, "TextResources.TranslateText", exception.ToString());
            }

            // The placeholder remains when neither interface exists, the lookup threw, or the
            // service returned the placeholder itself. Any other returned value, including null,
            // is passed through unchanged.
            if (text == defaultValue)
            {
                text = _defaultStrings.GetString(id);
            }
            return text;
        }
    }
}
