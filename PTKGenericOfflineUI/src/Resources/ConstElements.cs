/*
 * Gathers the element and attribute names used for parameter entries, the configuration node and
 * the device identity nodes under short names. Every name except READ is taken from
 * ParameterBufferConstants, so the two sets of names can't drift apart.
 */
using PTKGenericOfflineUI.Constants;

namespace PTKGenericOfflineUI.Resources
{
    /// <summary>
    /// Element and attribute names of the identity and configuration XML exchanged with the DTM.
    /// </summary>
    public static class ConstElements
    {
        /// <summary>
        /// Names for a single parameter entry: its identifier, current value, modified flag and
        /// access type, followed by the name of the configuration node.
        /// </summary>
        public const string Id = ParameterBufferConstants.PARAMETER_ID;
        public const string Val = ParameterBufferConstants.PARAMETER_CURRENT_VALUE;
        public const string Modified = ParameterBufferConstants.PARAMETER_MODIFIED;
        public const string Access = ParameterBufferConstants.PARAMETER_ACCESS_TYPE;
        public const string Configuration = ParameterBufferConstants.CONFIGURATION_XMLNODE;

        /// <summary>
        /// Value of the Access attribute of a read-only parameter.
        /// </summary>
        public const string READ = "read";

        /// <summary>
        /// Names of the identity nodes: product, vendor, families and version, the DDXML file and
        /// its images, and the rack, slot and device name of the device's placement.
        /// </summary>
        public const string ProductName = ParameterBufferConstants.IDENTITY_PRODUCTNAME_XMLNODE;
        public const string ProductID = ParameterBufferConstants.IDENTITY_PRODUCTID_XMLNODE;
        public const string VendorName = ParameterBufferConstants.IDENTITY_VENDORNAME_XMLNODE;
        public const string ProductFamily = ParameterBufferConstants.IDENTITY_PRODUCTFAMILY_XMLNODE;
        public const string DeviceFamily = ParameterBufferConstants.IDENTITY_DEVICEFAMILY_XMLNODE;
        public const string MajorMinorVersion = ParameterBufferConstants.IDENTITY_PRODUCT_VERSION_XMLNODE;
        public const string DDXMLFilePath = ParameterBufferConstants.IDENTITY_DDXMLFILE_XMLNODE;
        public const string ImageLarge = ParameterBufferConstants.IDENTITY_DDXMLLARGEIMAGE_XMLNODE;
        public const string ImageSmall = ParameterBufferConstants.IDENTITY_DDXMLSMALLIMAGE_XMLNODE;
        public const string CAPPLogo = ParameterBufferConstants.IDENTITY_DDXMLCAPPIMAGE_XMLNODE;
        public const string RackIdentification = ParameterBufferConstants.IDENTITY_RACK_IDENTIFICATION_XMLNODE;
        public const string RackNumber = ParameterBufferConstants.IDENTITY_RACK_NUM_XMLNODE;
        public const string SlotNumber = ParameterBufferConstants.IDENTITY_SLOT_NUMBER_XMLNODE;
        public const string DeviceName = ParameterBufferConstants.IDENTITY_DEVICE_NAME_XMLNODE;
    }
}
