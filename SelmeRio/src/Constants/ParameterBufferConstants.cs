namespace SelmeRio.Constants
{
    using System;

    /// <summary>
    /// This class defines the Parameter names used in the buffer class.
    /// </summary>
    public class ParameterBufferConstants
    {
        /// <summary>
        /// Id stands for Id
        /// </summary>
        public const string PARAMETER_ID = "Id";

        /// <summary>
        /// Type stands for Default Data Type
        /// </summary>
        public const string PARAMETER_DEFAULT_DATA_TYPE = "Type";

        /// <summary>
        /// AllowedVals stands for Allowed Values
        /// </summary>
        public const string PARAMETER_ALLOWED_VALS = "AllowedVals";

        /// <summary>
        /// Name stands for Name of the Parameter
        /// </summary>
        public const string PARAMETER_NAME = "Name";

        /// <summary>
        /// Unit stands for Unit
        /// </summary>
        public const string PARAMETER_UNIT = "Unit";

        /// <summary>
        /// IsEditable stands for Whether it is editable or not
        /// </summary>
        public const string PARAMETER_ISEDITABLE = "IsEditable";

        /// <summary>
        /// UnitScaling stands for Scale and Quantity
        /// </summary>
        public const string PARAMETER_UNIT_SCALING = "UnitScaling";

        /// <summary>
        /// Scale stands for Scale
        /// </summary>
        public const string PARAMETER_SCALE = "Scale";

        /// <summary>
        /// Minimum Range
        /// </summary>
        public const string PARAMETER_MINRANGE = "Min";
        
        /// <summary>
        /// Maximum Range
        /// </summary>
        public const string PARAMETER_MAXRANGE = "Max";
        
        /// <summary>
        /// DefVal stands for Default Value
        /// </summary>
        public const string PARAMETER_DEFAULT_VALUE = "DefVal";

        /// <summary>
        /// Val stands for Current Value
        /// </summary>
        public const string PARAMETER_CURRENT_VALUE = "Val";

        /// <summary>
        /// Access stands for Access Type
        /// </summary>
        public const string PARAMETER_ACCESS_TYPE = "Access";

        /// <summary>
        /// Addr stands for Address
        /// </summary>
        public const string PARAMETER_ADDRESS = "Addr";

        /// <summary>
        /// Desc stands for Description
        /// </summary>
        public const string PARAMETER_DESCRIPTION = "Desc";

        /// <summary>
        /// Has the same value as PARAMETER_DEFAULT_DATA_TYPE, so both names read the same
        /// attribute.
        /// </summary>
        public const string PARAMETER_DATATYPE = "Type";

        /// <summary>
        /// Choices stands for Choices
        /// </summary>
        public const string PARAMETER_CHOICES = "Choices";

        /// <summary>
        /// Modified stands for Modified
        /// </summary>
        public const string PARAMETER_MODIFIED = "Modified";

        /// <summary>
        /// The bit position
        /// </summary>
        public const string PARAMETER_BITPOSITION = "BitPos";

        /// <summary>
        /// The parameter element
        /// </summary>
        public const string PARAMETER_XMLNODE = "Par";

        /// <summary>
        /// The configuration element
        /// </summary>
        public const string CONFIGURATION_XMLNODE = "Configuration";

        /// <summary>
        /// The is selected
        /// </summary>
        public const string PARAMETER_SELECTED_XMLNODE = "IsSelected";

        /// <summary>
        /// The parameter group element
        /// </summary>
        public const string PARAMETER_PARAMETER_GROUP_XMLNODE = "ParamGroup";

        /// <summary>
        /// The label element
        /// </summary>
        public const string PARAMETER_LABEL = "Label";

        /// <summary>
        /// The user label element
        /// </summary>
        public const string PARAMETER_USERLABEL = "UserLabel";

        /// <summary>
        /// The IOScanning element
        /// </summary>
        public const string IOSCANNING_XMLNODE = "IOScanning";

        /// <summary>
        /// The Confirmation Message Id element
        /// </summary>
        public const string CONFIRMATION_MESAGE_ID = "ConfirmationMessage";

        /// <summary>
        /// The Confirmation Message Type Id element
        /// </summary>
        public const string CONFIRMATION_MESAGE_TYPE_ID = "ConfirmationMessageType";

        /// <summary>
        /// The Parent Id element
        /// </summary>
        public const string CONFIGURATION_PARENT_ID = "ParentID";

        /// <summary>
        /// The Identity Product name element
        /// </summary>
        public const string IDENTITY_PRODUCTNAME_XMLNODE = "ProductName";

        /// <summary>
        /// The Identity Product ID element
        /// </summary>
        public const string IDENTITY_PRODUCTID_XMLNODE = "ProductID";

        /// <summary>
        /// The Identity Vendor name element
        /// </summary>
        public const string IDENTITY_VENDORNAME_XMLNODE = "VendorName";

        /// <summary>
        /// The Identity Product family element
        /// </summary>
        public const string IDENTITY_PRODUCTFAMILY_XMLNODE = "ProductFamily";

        /// <summary>
        /// The Identity Device family element
        /// </summary>
        public const string IDENTITY_DEVICEFAMILY_XMLNODE = "DeviceFamily";

        /// <summary>
        /// The Identity Product version element
        /// </summary>
        public const string IDENTITY_PRODUCT_VERSION_XMLNODE = "MajorMinorVersion";

        public const string IDENTITY_DDXMLFILE_XMLNODE = "DDXMLFilePath";

        public const string IDENTITY_DDXMLLARGEIMAGE_XMLNODE = "ImageLarge";

        public const string IDENTITY_DDXMLCAPPIMAGE_XMLNODE = "CAPPLogo";

        public const string IDENTITY_DDXMLSMALLIMAGE_XMLNODE = "ImageSmall";
        
        public const string IDENTITY_DDXMLCOMPANYIMAGE_XMLNODE = "CompanyLogo";

       
    }
}
