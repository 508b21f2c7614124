namespace ObraTra.Client.Toolkit.Controls
{
    /// <summary>Specifies the type of message.</summary>
    public enum MessageType
    {
        /// <summary>The message is a question.</summary>
        Question,

        /// <summary>The message is a simple notification.</summary>
        Information,

        /// <summary>The message is an error.</summary>
        Error,
        
        /// <summary>No message.</summary>
        None,

        /// <summary>The message is a warning.</summary>
        Warning,

        /// <summary>The message is a ObraTra Exception.</summary>
        ObraTra,

        /// <summary>The message is an access error.</summary>
        Forbidden
    }
}
