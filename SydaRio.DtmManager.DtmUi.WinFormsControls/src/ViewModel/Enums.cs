namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Level of a log message; LogService writes messages at or above its configured level.
    /// </summary>
    public enum LogLevel
    {
        All,
        Debug,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Connection state shown in the status area. Connected/Open are other names of Online,
    /// Disconnected/Closed of Offline, so code reading either name sees the same state.
    /// </summary>
    public enum ConnectionState
    {
        Offline,
        Online,
        GoingOnline,
        GoingOffline,
        Aborted,
        Connected = Online,
        Open = Online,
        Disconnected = Offline,
        Closed = Offline
    }

    /// <summary>
    /// Source of the data shown in the status area. DTM is another name of Dtm.
    /// </summary>
    public enum DataSource
    {
        Dtm,
        DTM = Dtm,
        DTMOffline,
        Device,
        Online,
        Offline,
        InstantiationOnline,
        InstantiationOffline,
        AccessOnlineLiveDevice
    }

    /// <summary>
    /// State of a parameter (Normal .. Insecure) or of a parameter set (Unchanged .. Error).
    /// NoChange is another name of Normal.
    /// </summary>
    public enum ParameterState
    {
        Normal,
        NoChange = Normal,
        Modified,
        Invalid,
        Dynamic,
        Insecure,
        Unchanged,
        Changed,
        ChangedInValid,
        ParameterSetValid,
        ParameterSetInvalid,
        Inconsistent,
        ReadOnly,
        Error
    }

    public enum DeviceDiagnosisState
    {
        None,
        Unknown,
        DataNotAvailable
    }

    public enum InstanceDataSetState
    {
        NotModified,
        Modified,
        ProjectDataSetDifferentFromOffline,
        UploadAllowed
    }

    public enum StandardActionButtonId
    {
        Ok,
        Cancel,
        Apply,
        Load,
        Download
    }

    /// <summary>
    /// How a generic application view places its controls: in columns and rows, or at their x/y location.
    /// </summary>
    public enum LayoutManager
    {
        Column,
        Absolute
    }

    /// <summary>
    /// Text ids (UI_TEXT_n) of status area texts.
    /// </summary>
    public enum DtmUiStatusAreaText
    {
        Disconnected = 1,
        Offline = 1,
        Dtm = 8,
        DtmOffline = 8
    }

    /// <summary>
    /// Text ids (UI_TEXT_n) of device diagnosis state texts.
    /// </summary>
    public enum DtmUiDeviceDiagnosisStateText
    {
        Unknown = 18
    }
}
