/*
 * Small data types for the display manager. An exception records whether its inner exception's
 * message should be shown, and event-args classes carry errors and licence status codes. Two
 * holders are used when live data is fanned out and when write results are matched back to their
 * requests.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.Util.LDWebService;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    #region DisplayManagerException
    /// <summary>
    /// Every constructor sets DisplayExtendedInformation to true, so LicenseException shows the
    /// inner exception's message whenever one exists.
    /// </summary>
    public class DisplayManagerException : Exception
    {
        private bool _displayExtendedInformation;

        public DisplayManagerException()
        {
            DisplayExtendedInformation = true;
        }
        public DisplayManagerException(string message)
            : base(message)
        {
            DisplayExtendedInformation = true;
        }
        /// <summary>
        /// Passes a null message, so the base Exception supplies its default message text.
        /// </summary>
        public DisplayManagerException(Exception innerException)
            : base(null, innerException)
        {
            DisplayExtendedInformation = true;
        }
        public DisplayManagerException(string message, Exception innerException)
            : base(message, innerException)
        {
            DisplayExtendedInformation = true;
        }

        /// <summary>
        /// Turned off for the too-many-connections message, so that its own text is shown.
        /// </summary>
        public bool DisplayExtendedInformation
        {
            get { return _displayExtendedInformation; }
            set { _displayExtendedInformation = value; }
        }
    }

    /// <summary>
    /// Carries the exception that OnException shows; only its Message is used there.
    /// </summary>
    public class DisplayManagerEventArgs : EventArgs
    {
        private Exception _exception;

        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        public DisplayManagerEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }
    /// <summary>
    /// StatusCode is the raw integer from the licence reply: a parsed status code, 0 when nothing
    /// was parsed, or -1 when the handler could not be reached.
    /// </summary>
    public class TryGetClientLicenseEventArgs : EventArgs
    {
        private int _statusCode;

        public TryGetClientLicenseEventArgs(int statusCode)
        {
            StatusCode = statusCode;
        }

        public int StatusCode
        {
            get { return _statusCode; }
            set { _statusCode = value; }
        }
    }
    #endregion
    #region ItemNameValue
    /// <summary>
    /// Per-IID entry built by PopulateItemNameTable: the first live item seen for the IID and every
    /// data item for its object references.
    /// </summary>
    internal class ItemNameValue
    {
        private LDIEx _liveDataItem;
        private List<ObraTraDataItem> _listOfObraTraDataItems;

        /// <summary>
        /// Passed to TagSubscriber.AddTagSubscriber when no subscriber exists for the IID.
        /// </summary>
        public LDIEx LiveDataItem
        {
            get { return _liveDataItem; }
            set { _liveDataItem = value; }
        }
        public List<ObraTraDataItem> ListOfObraTraDataItems
        {
            get
            {
                return _listOfObraTraDataItems;
            }
            set
            {
                _listOfObraTraDataItems = value;
            }
        }

    }
    #endregion
    /// <summary>
    /// User state of a WriteValues call: the display plus two arrays parallel to the request list,
    /// so result i of the reply is matched to ObjectReferences[i] and OperationInstanceIDs[i].
    /// </summary>
    internal class WriteValuesClientData
    {
        private Display _Display;
        private OR[] _ObjectReferences;
        private string[] _OperationInstanceIDs;

        public Display Display
        {
            get
            {
                return _Display;
            }
            set
            {
                _Display = value;
            }
        }
        /// <summary>
        /// Copies made in CreateWriteValueClientData, not the request's own references.
        /// </summary>
        public OR[] ObjectReferences
        {
            get
            {
                return _ObjectReferences;
            }
            set
            {
                _ObjectReferences = value;
            }
        }


        /// <summary>
        /// Become the keys of the pending-write table for results that succeed.
        /// </summary>
        public string[] OperationInstanceIDs
        {
            get
            {
                return _OperationInstanceIDs;
            }
            set
            {
                _OperationInstanceIDs = value;
            }
        }

    }
}
