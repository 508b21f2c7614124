using System;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.Util;
using ObraTra.Client.Util.HistorianWebService;

namespace ObraTra.Client.Trend
{
    public class CommonConstants
    {
        /// <summary>
        /// The mouse wheel time span for silderbar drag
        /// </summary>
        public const int MOUSE_WHEEL_FREE_TIME_MILSECOND_FOR_SILDERBAR_DRAG = 350;
        /// <summary>
        /// the timer handle time span function call and interval pull function call adduptimespan
        /// </summary>
        public const int GET_HISTORICAL_DATA_TIMEER_ADD_UP = 350;
        /// <summary>
        /// Minimum historian request send interval.
        /// </summary>
        public const int GET_HISTORICAL_DATA_TIMEER_INTERVAL_LIMIT = 1000;
        /// <summary>
        /// Interval historical data request send interval.
        /// </summary>
        public const int POLL_HISTORICAL_DATA_TIMEER_INTERVAL = 1100;
        /// <summary>
        /// the resource usage percentage limit for IsoltedStorage
        /// </summary>
        public const double ISOLATED_SROEAGE_USE_LIMIT = 0.9;

        public const string TIME_SPAN_MIN_LIMIT_MESSAGE ="Time span must greater than the refresh rate";

        public const string START_TIME_LESS_THAN_END_TIME_MESSAGE = "Can not set the Start Time is less than Historical End Time";

        public const string END_TIME_MAX_LIMIT_MESSAGE = "The select time span would create a viewer endtime later than 12/31/2037";

        /// <summary>
        /// Turns a historian code into text and appends additionalmessage with no separator. Codes
        /// not listed give only the additional text. A null additionalmessage leaves just the
        /// detail text.
        /// </summary>
        public static string HistorianServiceResultCodeCovert(HistorianServiceResultCode errorcode, string additionalmessage)
        {
            //Details description:
            //Historian and repository connection error :FTObraTra: Failed to connect Historian service or runtime Repository server service failed
            //No current running RNA on server: FTObraTra: Failed to get RNA running on FTObraTra server
            //RNA not consistent with repository server configured RNA:FTObraTra: Current running RNA on FTObraTra server is not identical with Client's

            string detailmessage = string.Empty;
            switch (errorcode)
            {
                case HistorianServiceResultCode.ConnectionNotExist:
                    detailmessage = "Failed to connect FTObraTra Historian service.";
                    break;
                case HistorianServiceResultCode.Execption:
                    detailmessage = "Failed to connect FTObraTra Historian service with execption.";
                    break;
                case HistorianServiceResultCode.WindowsServiceNotAvailable:
                    detailmessage = "FTObraTra Historian service is not ready.";
                    break;
                case HistorianServiceResultCode.InvalidDisplayID:
                    detailmessage = "The running application is changed or republished,please close all browser instance and reopen browser.";
                    break;
                case HistorianServiceResultCode.InvalidParametersList:
                    detailmessage = "Invalid parameters list.";
                    break;
                case HistorianServiceResultCode.NoRunningViewApplication: //"Connect to server successfully. there is no RNA running"
                    detailmessage = "No running application on FTObraTra server.";
                    break;
                case HistorianServiceResultCode.RetrieveReaderInstanceFailed:
                    detailmessage = "Failed to get reader on FTObraTra Historian service.";
                    break;
                case HistorianServiceResultCode.AreaPathNotValid:
                    detailmessage = "RNA path is not valid.";
                    break;
                case HistorianServiceResultCode.DataRetrievalInternalTimeoutExceeded:
                    detailmessage = "Data retrieval internal timeout .";
                    break;
            }

            // Case-insensitive ordinal match; only this exact tag is replaced by readable text.
            if (string.Compare(additionalmessage, "GetTotalTimeSpan", StringComparison.OrdinalIgnoreCase) == 0)
            {
                additionalmessage = "When get the oldest time ticks from server.";
            }

            // Joined directly, so the detail text's trailing period and space come before the
            // added text.
            detailmessage += additionalmessage;
            return detailmessage;
        }

        /// <summary>
        /// get the obratra dijts.framwork banner height
        /// </summary>
        /// <returns></returns>
        public static double GetBannerHeight()
        {
            // Stays 0 when there is no root visual, no "_vpBanner" UserControl, or layout has not
            // run yet (ActualHeight is 0 before layout).
            double bannerHeight = 0;
                        FrameworkElement rootVisual = System.Windows.Application.Current.RootVisual as FrameworkElement;
            if (rootVisual != null)
            {
                UserControl _vpTopBanner = rootVisual.FindName("_vpBanner") as UserControl;
                if (_vpTopBanner != null)
                {
                    bannerHeight = _vpTopBanner.ActualHeight;
                }
            }

            	
		return bannerHeight;
        }
    }
}
