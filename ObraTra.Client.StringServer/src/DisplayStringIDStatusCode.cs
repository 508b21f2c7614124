using System;
using System.Collections.Generic;
using System.Linq;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Per-item result for each DisplayStringID, returned alongside the call-level
    /// StringServiceStatusCode.
    /// </summary>
    public enum DisplayStringIDStatusCode
    {
        Success                         = 0,

        /// <summary>
        /// Numeric values may be carried to or from the service, so keep them stable.
        /// </summary>
        DisplayStringIDNotFound         = 1,        // DisplayStringID cannot be found in the strings file.

        Overflow                        = 2,        // The Display String List is too big.

        InvalidDateTimeFormat           = 3,        // The DateTime format is invalid.

        /// <summary>
        /// Codes 4 to 7 concern data taken from the Live Data Pool service.
        /// </summary>
        DataItemNotFound                = 4,        // A data item cannot be found in one of the DisplayStringIDs since
                                                    // it has not been defined in the Live Data Pool service.

        DataItemValueIsInvalidType      = 5,        // A data item's value type cannot be converted to a string from one of
                                                    // the DisplayStringIDs.

        DataItemBadQuality              = 6,        // A data item's value type is BAD in one of the DisplayStringIDs.

        FailedToAddTagsToCollection     = 7,        // Failed to add the tags to the collection in the Live Data Pool service.
    }
}
