/*
 * View model for one identity field shown as a string parameter, plus paths to a large, a small
 * and a CAPP image.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace PTKGenericOfflineUI.views
{
    public class IdentityControlViewModel : TypedParameterControlViewModel<string>
    {
        public static class PropertyNames
        {
            public const string IDENTITY_VALUE = "IdentityValue";
        }

        private string identityValue;

        private string largeImagePath;
        private string smallImagePath;

        private string cappImagePath;

        public string IdentityValue
        {
            get { return identityValue; }
            // Only IdentityValue goes through SetProperty with its name constant; the image path
            // setters below assign their field directly.
            set { SetProperty(ref identityValue, value, PropertyNames.IDENTITY_VALUE); }
        }

        public string LargeImagePath
        {
            get
            {
                return largeImagePath;
            }

            set
            {
                largeImagePath = value;
            }
        }

        public string SmallImagePath
        {
            get
            {
                return smallImagePath;
            }

            set
            {
                smallImagePath = value;
            }
        }

        public string CAPPImagePath
        {
            get
            {
                return cappImagePath;
            }

            set
            {
                cappImagePath = value;
            }
        }

        /// <summary>
        /// String conversion passes the text through unchanged: ApplyValueFromString stores it as
        /// IdentityValue, and ConvertValueToString returns it, so "ABC" round-trips as "ABC".
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            IdentityValue = value;
        }

        public override string ConvertValueToString()
        {
            return IdentityValue;
        }
    }
}
