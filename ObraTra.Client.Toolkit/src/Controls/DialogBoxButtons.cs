namespace ObraTra.Client.Toolkit.Controls
{
    /// <summary>Identifies the buttons that will appear on a message box.</summary>
    public enum DialogBoxButtons
    {
        /// <summary>The message box will have an OK button.</summary>
        Ok,

        /// <summary>The message box will have Yes and No buttons.</summary>
        YesNo,

        /// <summary>The message box will have Yes, No and Cancel buttons.</summary>
        YesNoCancel,

        /// <summary>The message box will have OK and Cancel buttons.</summary>
        OkCancel
    }
}
