using System;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ObraTra.Client.Framework.ObraTraPingService;
using ObraTra.Util;
using ObraTra.Client;

namespace ObraTra.Client.Framework
{
	/// <summary>
	/// Static monitor that polls the ping service on a background thread and acts on the returned
	/// status keys. Start and Stop may be called from any thread; all shared fields are guarded by
	/// g_synchronizationObject.
	/// </summary>
	public static class LicenseUpdateManager
	{
		#region Private Constants

		/// <summary>
		/// Milliseconds. Also used as the seconds-to-milliseconds multiplier for the ping wait, so
		/// changing it changes the poll interval too.
		/// </summary>
		private const int MAXIMUM_THREAD_SHUTDOWN_WAIT_TIMEOUT = 1000;
		/// <summary>
		/// Seconds between pings when the display manager supplies no rate.
		/// </summary>
		private const int DEFAULT_STATUS_CHANGE_CHECK_RATE = 10;

		#endregion

		#region Private Static Data Members

		private static object g_synchronizationObject = new object();
		private static Thread g_UpdateThread = null;
		private static ManualResetEvent g_ThreadStopManualResetEvent = null;
		private static DisplayManager g_DisplayManager = null;
		private static ObraTraAdminPingWebServiceSoapClient g_PingService = null;
		/// <summary>
		/// Set while a GetCurrentStatus call is outstanding so that at most one call is in flight;
		/// cleared only in the completion handler's finally block.
		/// </summary>
		private static bool g_bCurrentlyProcessingGetCurrentStatusAsyncCall = false;

		#endregion

		#region Public Methods

		/// <summary>
		/// A second call while the thread is running is ignored, so the display manager passed on
		/// the first call stays in use.
		/// </summary>
		public static void Start(
			DisplayManager displayManager )
		{
			lock( g_synchronizationObject )
			{
				// Have we already created a background thread to update our "current"
				//  license status?

				if( g_UpdateThread != null )
					return;

				// Nope.  Now create one.

				g_DisplayManager = displayManager;

				// Must exist before the thread starts, since the thread reads it once under the
				// lock at startup.
				g_ThreadStopManualResetEvent = new ManualResetEvent( false );

				g_UpdateThread = new Thread( new ThreadStart( UpdateThreadProc ) );
				g_UpdateThread.Start();
			}
		}

		/// <summary>
		/// The fields are copied under the lock and the wait happens outside it, because the thread
		/// and the completion handler take the same lock and would deadlock against a Join held
		/// inside it.
		/// </summary>
		public static void Stop()
		{
			ManualResetEvent threadStopManualResetEvent = null;
			Thread updateThread = null;

			// Extract the information needed to stop our background thread.

			lock( g_synchronizationObject )
			{
				if( g_UpdateThread == null )
					return;

				updateThread = g_UpdateThread;

				threadStopManualResetEvent = g_ThreadStopManualResetEvent;
			}

			// "Signal" our background thread that we need it shutdown.
			//  And wait [a reasonable amount of] time for it to be shutdown.

			threadStopManualResetEvent.Set();

			// Waits at most one second; if the thread is still running, Stop returns and clears
			// the fields anyway.
			bool bJoined = updateThread.Join( MAXIMUM_THREAD_SHUTDOWN_WAIT_TIMEOUT );

			// Release existing resources.
			//
			//  Note:  Don't dispose of the "thread stop" manual reset event unless
			//       we were able to "join" on our background thread.

			lock( g_synchronizationObject )
			{
				// If the thread did not finish it may still call WaitOne on the event, so
				// disposing it then could fault that thread.
				if( bJoined == true )
				{
					g_ThreadStopManualResetEvent.Dispose();
				}

				g_ThreadStopManualResetEvent = null;

				g_UpdateThread = null;
			}
		}

		#endregion

		#region Private Methods

		private static void UpdateThreadProc()
		{
			bool bStop = false;

			ManualResetEvent threadStopManualResetEvent = null;
			string sessionID = string.Empty;
			string uniqueID = string.Empty;
			int clientStatusChangeCheckRate = DEFAULT_STATUS_CHANGE_CHECK_RATE;

			// Initialize/extract all of the 'static' information required by our
			//  background thread.

			lock( g_synchronizationObject )
			{
				// Values are copied once, so later changes to the session, client ID or ping rate
				// on the display manager do not affect a running thread.
				threadStopManualResetEvent = g_ThreadStopManualResetEvent;
				sessionID = g_DisplayManager.SessionID;
				uniqueID = g_DisplayManager.ObraTraClientID;

				clientStatusChangeCheckRate = g_DisplayManager.GetCurrentStatusPingRate.HasValue ? g_DisplayManager.GetCurrentStatusPingRate.Value : DEFAULT_STATUS_CHANGE_CHECK_RATE;

				ObraTra.Util.Trace.WriteLine( "LicenseUpdateManager.UpdateThreadProc( ): The GetCurrentStatus( ) call ping rate is: '" + clientStatusChangeCheckRate + "'." );
			}

			// Each pass waits the ping interval, and a stop signal ends the wait early. Example: a
			// rate of 10 waits 10 * 1000 = 10000 ms.
			do
			{
				// Wait until we're supposed to check on the status of the license
				//  returned by the License WCF service.

				bStop = threadStopManualResetEvent.WaitOne( clientStatusChangeCheckRate * MAXIMUM_THREAD_SHUTDOWN_WAIT_TIMEOUT );

				if( bStop == true )
					break;

				// Attempt to get the current status of the client's license.

				ObraTraAdminPingWebServiceSoapClient pingService;

				lock( g_synchronizationObject )
				{
					// Skips this tick while the previous call has not completed; continue re-tests
					// bStop, which is false here, so the loop goes on waiting.
					if( g_bCurrentlyProcessingGetCurrentStatusAsyncCall == true )
						continue;

					g_bCurrentlyProcessingGetCurrentStatusAsyncCall = true;

					// The proxy is created lazily and recreated after a failed call, because the
					// error path sets it to null.
					if( g_PingService == null )
						AcquirePingServiceProxy();

					pingService = g_PingService;
				}

				// Have we been asked to stop before we attempt to initiate the
				//  asynchronous call to GetCurrentStatus( )?

				if( threadStopManualResetEvent.WaitOne( 0 ) == true )
					break;

				// Initiate the asynchronous call to GetCurrentStatus( ).

				pingService.GetCurrentStatusAsync( sessionID, uniqueID );
			}
			while( bStop == false );
		}

		/// <summary>
		/// Callers may already hold the lock; Monitor locks are reentrant, so the nested lock is
		/// allowed.
		/// </summary>
		private static void AcquirePingServiceProxy()
		{
			lock( g_synchronizationObject )
			{
				// Formulate the endpoint address for the ObraTra PING
				//  service.

				EndpointAddress pingServiceEndPointAddress =
					new EndpointAddress(
						string.Format(
							CultureInfo.InvariantCulture,
							"{0}/{1}VPAdminPingServer/Service.asmx",
							g_DisplayManager.ObraTraServerComputersHostName,
							g_DisplayManager.ObraTraVirtualDirectoryName ) );

				BasicHttpBinding pingServiceBinding =
					ObraTraHelperClient.GetBasicHttpBinding(
						g_DisplayManager.UriScheme );

				// Both limits are raised to the maximum so large status responses are not rejected
				// by the binding's default size limits.
				pingServiceBinding.MaxBufferSize = Int32.MaxValue;

				pingServiceBinding.MaxReceivedMessageSize = 2147483647L;

				g_PingService =
					new ObraTra.Client.Framework.ObraTraPingService.ObraTraAdminPingWebServiceSoapClient(
						pingServiceBinding,
						pingServiceEndPointAddress );

				g_PingService.CookieContainer = DisplayManager.Cookies;

				// The handler is attached once per proxy; replacing the proxy drops the old
				// handler with it.
				g_PingService.GetCurrentStatusCompleted += new EventHandler<GetCurrentStatusCompletedEventArgs>(
					PingService_GetCurrentStatusCompleted);
			}
		}

		private static void ReleasePingServiceProxy()
		{
			lock( g_synchronizationObject )
			{
				g_PingService = null;
			}
		}

		/// <summary>
		/// Runs on a service callback thread, not the UI thread, so UI work is posted to the
		/// dispatcher. The finally block always clears the in-flight flag, on every return path.
		/// </summary>
		private static void PingService_GetCurrentStatusCompleted(
			object sender,
			GetCurrentStatusCompletedEventArgs args )
		{
			try
			{
				if( args.Cancelled == true )
				{
					ObraTra.Util.Trace.WriteLine( "PingService_GetCurrentStatusCompleted( ): The call to GetCurrentStatus( ) was cancelled." );

					return;
				}

				// Was an error encountered while making the asynchronous call
				//  to GetCurrentStatus( )?

				if( args.Error != null )
				{
					ObraTra.Util.Trace.WriteLine( "PingService_GetCurrentStatusCompleted( ): The call to GetCurrentStatus( ) was cancelled." );

					// Destroy the existing service proxy.
					//
					//  Note: A new one will be created on the next periodic ping.

					lock( g_synchronizationObject )
					{
						// Nulls the proxy so the next tick builds a new one.
						ReleasePingServiceProxy();
					}

					return;
				}

				// Did the asynchonous call to GetCurrentStatus( ) get processed
				//  by the service successfully?

				ConfigServiceStatusCode retCode = args.Result;

				if( retCode != ConfigServiceStatusCode.Success )
				{
					ObraTra.Util.Trace.WriteLine( "PingService_GetCurrentStatusCompleted( ): The call to GetCurrentStatus( ) failed - return code: '" + retCode + "'." );

					return;
				}

				// Just in case we've been asked to stop, before we process the
				//  actual response from our ObraTra Ping WCF service.

				ManualResetEvent stopManualResetEvent = null;

				DisplayManager displayManager = null;

				lock( g_synchronizationObject )
				{
					stopManualResetEvent = g_ThreadStopManualResetEvent;

					displayManager = g_DisplayManager;
				}

				// A null event means Stop has already cleared the fields; a set event means a stop
				// is pending. In both cases the response is dropped.
				if( stopManualResetEvent == null || stopManualResetEvent.WaitOne( 0 ) == true )
					return;

				// Extract the response from our ObraTra Ping WCF service.

				CSR clientStatusResponse = args.resp;

				if( clientStatusResponse == null )
				{
					ObraTra.Util.Trace.WriteLine( "PingService_GetCurrentStatusCompleted( ): The call to GetCurrentStatus( ) returned a 'null' ClientStatusResponse." );

					return;
				}

				ObservableCollection<KeyValuePairOfstringstring> serverStatusKeyValueObservableCollection = clientStatusResponse.S;

				if( serverStatusKeyValueObservableCollection == null )
				{
					ObraTra.Util.Trace.WriteLine( "PingService_GetCurrentStatusCompleted( ): The call to GetCurrentStatus( ) returned a 'null' ClientStatusResponse.Status." );

					return;
				}

				Dictionary<string, string> serverStatus = new Dictionary<string, string>();

				foreach( KeyValuePairOfstringstring keyValuePair in serverStatusKeyValueObservableCollection )
				{
					// Duplicate keys are allowed; the last value wins.
					serverStatus[keyValuePair.key] = keyValuePair.value;
				}

				// Does the information returned by the ObraTra Ping WCF service
				//  indicate that our session has expired?

				if( HasSessionExpired( serverStatus ) == true )
				{
					// The poller is stopped before the UI is told, so no further pings run while
					// the session is shutting down. Stop is called from the callback thread, so it
					// does not join itself.
					Stop();

					// Initiate the process of shutting down our application.

					displayManager.DisplayRoot.Dispatcher.BeginInvoke( new Action(
						() =>
						{
							displayManager.SessionHasExpired();
						} ) );

					return;
				}

				// Does the information returned by the ObraTra Ping WCF service
				//  indicate that our client's displays need to be reloaded?

				if( HaveWeBeenRequestedToReloadCurrentDisplay( serverStatus ) == true )
				{
					// Polling stops here as well; the reload path is expected to call Start again
					// if polling should resume.
					Stop();

					// Initiate the process of reloading our application's current ObraTra display.

					displayManager.DisplayRoot.Dispatcher.BeginInvoke( new Action(
						() =>
						{
							displayManager.ReloadCurrentDisplay();
						} ) );

					return;
				}

				// Adjust the ping/update rate for our license.

				int nClientPollingRate = 250;

				// Falls back to 250 when the key is missing or is not an integer.
				GetClientPollingRate( serverStatus, out nClientPollingRate );

				displayManager.ChangeTimerInterval( nClientPollingRate );

				// Whenever we receive an updated status from the ObraTra Ping WCF
				//  service, we need to "tell" the display system that it is to
				//  reset the operation timeout counter for the current display
				//  state.

				displayManager.UpdateOperationTimeout( false );

				// Determine the current license status for the [ObraTra] [client]
				//  "session.

				bool bLicenseAllocatedEntryFound = false;
				bool bLicenseAllocatedValueValid = false;
				bool bLicenseAllocated = false;

				GetLicenseAllocatedInformation( serverStatus, out bLicenseAllocatedEntryFound, out bLicenseAllocatedValueValid, out bLicenseAllocated );

				// Force any "grace" period changes to be evidenced on the resultant page.

				bool isGraceMode = GetGraceInformation( serverStatus );

				// The grace banner is updated even when the license entry is missing or invalid,
				// because it runs before those checks.
				SetBannerGraceMessage( isGraceMode );

				if( bLicenseAllocatedEntryFound == false )
				{
					ObraTra.Util.Trace.WriteLine( "PingService_GetCurrentStatusCompleted( ): The 'License Allocated' status information was not returned from the ObraTra Ping Service." );

					return;
				}

				if( bLicenseAllocatedValueValid == false )
				{
					ObraTra.Util.Trace.WriteLine( "PingService_GetCurrentStatusCompleted( ): The 'License Allocated' value returned from the ObraTra Ping Service is invalid." );

					return;
				}

				// A license is requested only when the entry is exactly "false"; a missing or
				// unrecognized value only writes a trace line.
				if( bLicenseAllocated == true )
					return;

				// Attempt to acquire a [ObraTra] client license.

				displayManager.TryGetClientLicense();
			}
			finally
			{
				lock( g_synchronizationObject )
				{
					g_bCurrentlyProcessingGetCurrentStatusAsyncCall = false;
				}
			}
		}

		/// <summary>
		/// True only for the exact, case-sensitive value "true"; a missing key or any other value
		/// returns false.
		/// </summary>
		private static bool HaveWeBeenRequestedToReloadCurrentDisplay( Dictionary<string, string> serverStatus )
		{
			bool bReloadCurrentDisplay = false;

			string reloadCurrentDisplayValue;

			if( serverStatus.TryGetValue( "Reload Current Display", out reloadCurrentDisplayValue ) == true )
			{
				if( string.CompareOrdinal( reloadCurrentDisplayValue, "true" ) == 0 )
				{
					bReloadCurrentDisplay = true;
				}
				else
				{
					bReloadCurrentDisplay = false;
				}
			}
			else
			{
				bReloadCurrentDisplay = false;
			}

			return bReloadCurrentDisplay;
		}

		/// <summary>
		/// Same rule as the reload check: only the ordinal value "true" counts as expired.
		/// </summary>
		private static bool HasSessionExpired( Dictionary<string, string> serverStatus )
		{
			bool bSessionExpired = false;

			string sessionExpiredValue;

			if( serverStatus.TryGetValue( "Session Expired", out sessionExpiredValue ) == true )
			{
				if( string.CompareOrdinal( sessionExpiredValue, "true" ) == 0 )
				{
					bSessionExpired = true;
				}
				else
				{
					bSessionExpired = false;
				}
			}
			else
			{
				bSessionExpired = false;
			}

			return bSessionExpired;
		}

		private static void SetBannerGraceMessage( bool bIsGraceMode )
		{
			DisplayManager displayManager = null;

			lock( g_synchronizationObject )
			{
				displayManager = g_DisplayManager;
			}

			displayManager.DisplayRoot.Dispatcher.BeginInvoke(
				new Action( () =>
				{
					// Runs on the UI thread. It assumes the root visual is a UserControl that
					// contains "_layoutRoot"; otherwise FindName is called on null.
					UserControl rootVisual = Application.Current.RootVisual as UserControl;

					Panel layoutRoot = rootVisual.FindName( "_layoutRoot" ) as Panel;

					IGracePeriod banner = layoutRoot.FindName( "_vpBanner" ) as IGracePeriod;

					if( banner != null )
						banner.SetGracePeriod( bIsGraceMode );
				} ) );
		}

		private static void GetClientPollingRate( Dictionary<string, string> serverStatus, out int nClientPollingRate )
		{
			// Assign the default client polling rate - in the event we can't actually
			//  obtain the value returned by the service.

			nClientPollingRate = 250;

			// Get the "override" client license polling rate, if any.

			string clientPollingRate;

			int tempValue = 0;

			if( serverStatus.TryGetValue( "ClientPollingRate", out clientPollingRate ) &&
				Int32.TryParse( clientPollingRate, out tempValue ) )
			{
				nClientPollingRate = tempValue;
			}
		}

		private static bool GetGraceInformation( Dictionary<string, string> serverStatus )
		{
			bool isGraceMode = false;

			string graceMode;

			if( serverStatus.TryGetValue( "Grace Mode", out graceMode ) && ! string.IsNullOrEmpty( graceMode ) )
			{
				if( string.CompareOrdinal( graceMode, "true" ) == 0 )
				{
					isGraceMode = true;
				}
			}

			return isGraceMode;
		}

		/// <summary>
		/// Found = the value is non-empty. Valid = it is exactly "true" or "false". An empty value
		/// leaves Found false, so it is treated the same as a missing key.
		/// </summary>
		private static void GetLicenseAllocatedInformation( Dictionary<string, string> serverStatus, out bool bLicenseAllocatedEntryFound, out bool bLicenseAllocatedValueValid, out bool bLicenseAllocated )
		{
			bLicenseAllocatedEntryFound = false;

			bLicenseAllocatedValueValid = false;

			bLicenseAllocated = false;

			string licenseAllocated;

			serverStatus.TryGetValue( "License Allocated", out licenseAllocated );

			if( string.IsNullOrEmpty( licenseAllocated ) == false )
			{
				if( string.CompareOrdinal( licenseAllocated, "true" ) == 0 )
				{
					bLicenseAllocatedEntryFound = true;

					bLicenseAllocatedValueValid = true;

					bLicenseAllocated = true;
				}
				else if( string.CompareOrdinal( licenseAllocated, "false" ) == 0 )
				{
					bLicenseAllocatedEntryFound = true;

					bLicenseAllocatedValueValid = true;

					bLicenseAllocated = false;
				}
				else
				{
					bLicenseAllocatedEntryFound = true;

					bLicenseAllocatedValueValid = false;
				}
			}
		}

		#endregion
	}
}
