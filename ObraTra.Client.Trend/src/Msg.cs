using System;
using System.Runtime.Serialization;
using System.Windows;

namespace ObraTra.Client.Trend
{
    #region Msg
    /// <summary>
    /// Base Message Data Structure
    /// </summary>
    [DataContract(Name = "msg")]
    public class Msg
    {
        /// <summary>
        /// Unique message identifier
        /// Not required
        /// </summary>
        [DataMember(Name = "_id")]
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Timestamp
        /// Not required
        /// </summary>
        [DataMember(Name = "_t")]
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// Variable to store status of the message.
        /// REQUIRED
        /// </summary>    
        [DataMember(Name = "_s")]
        public MsgStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Used to include a message.
        /// </summary>
        [DataMember(Name = "_msg")]
        public string Message { get; set; }

        /// <summary>
        /// An Id that is never set serializes as "0" rather than null.
        /// </summary>
        private string _Id = "0";
        /// <summary>
        /// The timestamp is taken in UTC when the message is created, not when it is sent.
        /// </summary>
        private DateTime _time = DateTime.Now.ToUniversalTime();
        private MsgStatus _status;
    }

    #endregion Msg
}
