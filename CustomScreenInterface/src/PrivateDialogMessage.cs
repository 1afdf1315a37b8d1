namespace CustomScreenInterface
{
    /// <summary>Icon of a private dialog shown by the DTM.</summary>
    public enum PrivateDialogMessageType
    {
        Information,
        Warning,
        Quest
    }

    /// <summary>Buttons of a private dialog shown by the DTM.</summary>
    public enum PrivateDialogMessageButtons
    {
        OK,
        YesNo,
        YesNoCancel
    }

    /// <summary>The default button of a private dialog.</summary>
    public enum PrivateDialogMessageDefault
    {
        Button1,
        Button2,
        Button3
    }

    /// <summary>Answers of a private dialog, with the values of System.Windows.Forms.DialogResult.</summary>
    public enum PrivateDialogResultMessage
    {
        Yes = 6,
        No = 7
    }
}
