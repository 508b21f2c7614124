/*
 * Lists the outcome codes that string service methods return, with zero for success and a fixed
 * integer for each failure, covering strings file loading, locale and path lookup, parameters,
 * service availability and the Live Data Pool collection steps.
 */
namespace ObraTra.Client.StringServer
{
    public enum StringServiceStatusCode
    {
        /// <summary>
        /// Each member has an explicit value, so reordering the members leaves the numbers that
        /// callers see unchanged.
        /// </summary>
        Success                                 = 0,
        LocalMessageNotFound                    = 1,
        LocalMessagesFileCurrentlyBeingLoaded   = 2,
        StringsFileNotFound                     = 3,
        StringsFileAccessDenied                 = 4,
        StringsFileInvalidContent               = 5,
        AreaPathNotFoundInStringsFile           = 6,
        DefaultLocaleIDNotFoundInStringsFile    = 7,
        LocaleIDNotFoundInStringsFile           = 8,
        StringInformationNotFound               = 9,
        InvalidParametersList                   = 10,
        InvalidParametersFile                   = 11,
        ParametersFileCannotBeRead              = 12,
        WindowsServiceNotAvailable              = 13,
        WebServiceNotAvailable                  = 14,
        StringsConnectionFileCannotBeProcessed  = 15,
        FailedToConnectToLiveDataPoolService    = 16,
        LiveDataPoolDefineCollectionFailed      = 17,
        LiveDataPoolStartCollectionFailed       = 18,
        LiveDataPoolStopCollectionFailed        = 19,
        LiveDataPoolAddDataItemsToCollectionFailed = 20,
        LiveDataPoolGetDataFailed               = 21,
    }
}
