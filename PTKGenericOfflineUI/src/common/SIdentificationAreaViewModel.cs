using SydaRio.DtmManager.DtmUi.ViewModel;
using System.Xml;

namespace PTKGenericOfflineUI.common
{
    public class SIdentificationAreaViewModel : IdentificationAreaViewModel
    {
        public static class PropertyNames
        {
            public const string IDENTITY_VALUE = "IdentityValue";
        }

        private string deviceImagePath;
        private string companyImagePath;

        private string identityValue;

        public string IdentityValue
        {
            get
            {
                return identityValue;
            }
            set
            {
                // The change notification is raised before the logo path is re-derived, so
                // listeners reading CompanyImagePath during the notification still see the
                // previous path.
                SetProperty(ref identityValue, value,
                                        PropertyNames.IDENTITY_VALUE);
                // Every assignment re-parses the value as XML, so the value must be well-formed XML.
                SetCompanyImagePath();
            }
        }

        /// <summary>
        /// Reads the CompanyLogo attribute from /Identity/DeviceInfo. If the element or the attribute
        /// is absent, the previously set path is kept, not cleared.
        /// </summary>
        private void SetCompanyImagePath()
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(IdentityValue);
            XmlNode node = xmlDoc.SelectSingleNode("/Identity/DeviceInfo");
            if (node != null && node.Attributes["CompanyLogo"] != null)
            {
                CompanyImagePath = node.Attributes["CompanyLogo"].Value;
            }
        }

        public string DeviceImagePath
        {
            get { return deviceImagePath; }
            set { deviceImagePath = value; }
        }

        public string CompanyImagePath
        {
            get { return companyImagePath; }
            set { companyImagePath = value; }
        }
    }
}
