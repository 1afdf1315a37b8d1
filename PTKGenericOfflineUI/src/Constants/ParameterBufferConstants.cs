/*
 * Collects the element and attribute names used to read and write parameter, configuration,
 * identity and EtherNetIP connection data as XML, so every lookup spells a node name the same way.
 * Generic parameter names come first, then the PROFINET configuration names, then identity names
 * including rack and slot, then the connection-list names. Values that contain a colon carry a
 * namespace prefix as part of the string.
 */
namespace PTKGenericOfflineUI.Constants
{
    public class ParameterBufferConstants
    {
        //XMLNODE Constants

        public const string PARAMETER_ID = "Id";
        public const string PARAMETER_NAME = "Name";
        public const string PARAMETER_UNIT = "Unit";
        public const string PARAMETER_SCALE = "Scale";
        public const string PARAMETER_BITLENGTH = "BitLength";
        public const string PARAMETER_MINRANGE = "Min";
        public const string PARAMETER_MAXRANGE = "Max";
        public const string PARAMETER_DEFAULT_VALUE = "DefVal";
        public const string PARAMETER_CURRENT_VALUE = "Val";
        public const string PARAMETER_ACCESS_TYPE = "Access";
        public const string PARAMETER_ADDRESS = "Addr";
        public const string PARAMETER_DESCRIPTION = "Desc";
        /// <summary>
        /// CIP_PARAMETER_TYPE uses the same string "Type", so a lookup by either constant finds the
        /// same node name.
        /// </summary>
        public const string PARAMETER_DATATYPE = "Type";
        public const string PARAMETER_CHOICES = "Choices";
        public const string PARAMETER_MODIFIED = "Modified";
        public const string PARAMETER_BITPOSITION = "BitPos";
        public const string PARAMETER_XMLNODE = "Par";
        // Network adapter Specific Start (PROFINET)
        public const string CONFIGURATION_XMLNODE = "Configuration";
        public const string PARAMETER_SELECTED_XMLNODE = "IsSelected";
        public const string PARAMETER_PARAMETER_GROUP_XMLNODE = "ParamGroup";
        public const string PARAMETER_USERLABEL = "UserLabel";
        public const string IOSCANNING_XMLNODE = "IOScanning";
        public const string CONFIRMATION_MESAGE_ID = "ConfirmationMessage";
        public const string CONFIRMATION_MESAGE_TYPE_ID = "ConfirmationMessageType";
        public const string CONFIGURATION_PARENT_ID = "ParentID";
        public const string PARAMETER_ISEDITABLE_ID = "IsEditable";
        // Network adapter Specific End (PROFINET)

        //identity handling
        public const string IDENTITY_PRODUCTNAME_XMLNODE = "ProductName";
        public const string IDENTITY_PRODUCTID_XMLNODE = "ProductID";
        public const string IDENTITY_VENDORNAME_XMLNODE = "VendorName";
        public const string IDENTITY_PRODUCTFAMILY_XMLNODE = "ProductFamily";
        public const string IDENTITY_DEVICEFAMILY_XMLNODE = "DeviceFamily";
        /// <summary>
        /// The product version is stored under "MajorMinorVersion", not under a name that matches
        /// the constant.
        /// </summary>
        public const string IDENTITY_PRODUCT_VERSION_XMLNODE = "MajorMinorVersion";
        public const string IDENTITY_DDXMLFILE_XMLNODE = "DDXMLFilePath";
        public const string IDENTITY_DDXMLLARGEIMAGE_XMLNODE = "ImageLarge";
        public const string IDENTITY_DDXMLCAPPIMAGE_XMLNODE = "CAPPLogo";
        public const string IDENTITY_DDXMLSMALLIMAGE_XMLNODE = "ImageSmall";
        public const string IDENTITY_DDXMLCOMPANYIMAGE_XMLNODE = "CompanyLogo";
        // Network adapter Specific Start (EtherNetIP)
        public const string IDENTITY_RACK_IDENTIFICATION_XMLNODE = "RackIdentification";
        public const string IDENTITY_RACK_NUM_XMLNODE = "RackNumber";
        public const string IDENTITY_SLOT_NUMBER_XMLNODE = "SlotNumber";
        // Network adapter Specific End (EtherNetIP)
        public const string IDENTITY_DEVICE_NAME_XMLNODE = "DeviceName";

        // Network adapter Specific Start (EtherNetIP) To display the connection list
        public const string CIP_POSSIBLE_CONNECTIONS = "cippar:PossibleConnections";
        public const string CIP_CONNECTION = "Connection";
        public const string CIP_CONNECTION_List = "ConnectionList";
        /// <summary>
        /// The connection name is read from a node called "Name", the same string as
        /// PARAMETER_NAME.
        /// </summary>
        public const string CIP_CONNECTION_STRING = "Name";
        public const string CIP_TRANSPORT_TYPE = "TransportType";
        /// <summary>
        /// RPI and its MaxRPIValue and MinRPIValue companions are three separate node names.
        /// </summary>
        public const string CIP_RPI = "RPI";
        public const string CIP_RPI_MAX = "MaxRPIValue";
        public const string CIP_RPI_MIN = "MinRPIValue";
        public const string CIP_MODE = "Mode";
        public const string CIP_PARAMETER_LIST = "ParameterList";
        public const string CIP_PARAMETER = "Parameter";
        public const string CIP_SUB_PARAMETER_LIST = "SubParameterList";
        public const string CIP_SUB_PARAMETER = "SubParameter";
        public const string CIP_PARAMETER_TYPE = "Type";
        public const string CIP_PARAMETER_DATA_TYPE = "DataType";
        public const string CIP_PARAMETER_ID = "ID";
        public const string CIP_PARAMETER_ISPTK = "IsPTK";
        public const string CIP_PARAMETER_Desc = "Description";
        /// <summary>
        /// Same "IsSelected" string as PARAMETER_SELECTED_XMLNODE.
        /// </summary>
        public const string CIP_PARAMETER_IS_SELECTED = "IsSelected";
        public const string CIP_PARAMETER_LBL = "UserDefinedLabel";
        /// <summary>
        /// The descriptor and node id of a connection are named with the "fdt:" prefix.
        /// </summary>
        public const string CIP_CONNECTION_DESCRIPTION_ATT = "fdt:descriptor";
        public const string CIP_CONNECTION_ID = "fdt:nodeId";
        public const string CIP_CONNECTION_TRIGGER_TRANSPORT = "cippar:TriggerAndTransport";
        public const string CIP_CONNECTION_TRIGGER_TRANSPORT_EXCLUSIVE_OWNER = "cippar:TransportTypeExclusiveOwner";
        /// <summary>
        /// Each prefixed transport type name has a paired _ATT string without a prefix, kept next
        /// to it.
        /// </summary>
        public const string CIP_CONNECTION_TRIGGER_TRANSPORT_EXCLUSIVE_OWNER_ATT = "transportTypeExclusiveOwner";
        public const string CIP_CONNECTION_TRIGGER_TRANSPORT_INPUT_ONLY = "cippar:TransportTypeInputOnly";
        public const string CIP_CONNECTION_TRIGGER_TRANSPORT_INPUT_ONLY_ATT = "transportTypeInputOnly";
        public const string CIP_CONNECTION_TRIGGER_TRANSPORT_LISTEN_ONLY = "cippar:TransportTypeListenOnly";
        public const string CIP_CONNECTION_TRIGGER_TRANSPORT_LISTEN_ONLY_ATT = "transportTypeListenOnly";
        public const string CIP_O_T = "cippar:Originator2TargetParameters";
        public const string CIP_T_O = "cippar:Target2OriginatorParameters";
        public const string CIP_CONNECTION_PARAMETERS = "cippar:ConnectionParameters";
        /// <summary>
        /// The multicast and point-to-point connection type names have no prefix, like the _ATT
        /// transport names above.
        /// </summary>
        public const string CIP_CONNECTION_TYPE_MULTICATS_ATT = "connectionTypeMulticast";
        public const string CIP_CONNECTION_TYPE_P2P_ATT = "connectionTypePoint2Point";
        public const string CIP_ASSEMBLY_MEMBER_DEFINITIONS = "cippar:AssemblyMemberDefinitions";
        public const string CIP_ASSEMBLY_MEMBER_DEFINITION = "cippar:AssemblyMemberDefinition";
        /// <summary>
        /// CIP_ASSEMBLY_MEMBER_CONNECTION_ID and CIP_ASSEMBLY_MEMBER_TAG both hold "fdt:id", so the
        /// connection id and the tag of an assembly member are read from the same name.
        /// </summary>
        public const string CIP_ASSEMBLY_MEMBER_CONNECTION_ID = "fdt:id";
        public const string CIP_ASSEMBLY_MEMBER_TAG = "fdt:id";
        // Network adapter Specific End (EtherNetIP) To display the connection list
    }
}
