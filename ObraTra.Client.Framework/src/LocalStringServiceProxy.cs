/*
 * Passes string-service requests from displays to one shared string service, and runs each request
 * on a single background worker thread so that callers return at once. Each Async method packs its
 * arguments into a call record and adds it to a static queue while holding the shared lock. The
 * worker takes the records in order and calls the matching handler on the proxy that queued the
 * record. The handler converts the service's results into the web-service types and raises that
 * proxy's completion event on the worker thread. The first instance built creates the service, the
 * queue and the thread, and disposing the last instance queues a Shutdown record and tears them
 * down.
 */
using System.Collections.ObjectModel;
using System.Threading;
using ObraTra.Client.Framework.ObraTraStringService;
using ObraTra.Client.StringServer;
using ObraTra.Util;

namespace ObraTra.Client.Framework
{
	/// <summary>
	/// Every instance shares one static service, queue and worker thread. Each instance keeps its
	/// own completion events, so a result reaches only the subscribers of the proxy that queued the
	/// request.
	/// </summary>
	public class LocalStringServiceProxy : IStringServiceProxy, ILocalStringService, System.IDisposable
	{
		/// <summary>
		/// Multiplied by 1000 in Dispose to give the timeout, in milliseconds, for joining the
		/// worker thread.
		/// </summary>
		private const int MAXIMUM_SHUTDOWN_RETRY_COUNT = 5;
		/// <summary>
		/// These private fields back the public event accessors below. The four events for queued
		/// calls are raised on the worker thread, and the ParseParameter event is raised on the UI
		/// thread.
		/// </summary>
		private event EMV_SubscribeImmediateAsyncCompletedCallback EMV_SubscribeImmediateAsyncCompletedCallbackEvent;
		private event EMV_ParseParameterAsyncCompletedCallback EMV_ParseParameterAsyncCompletedCallbackEvent;
		private event EMV_SubscribeDeferredAsyncCompletedCallback EMV_SubscribeDeferredAsyncCompletedCallbackEvent;
		private event EMV_UpdateAsyncCompletedCallback EMV_UpdateAsyncCompletedCallbackEvent;
		private event GetLocalMessageAsyncCompletedCallback GetLocalMessageAsyncCompletedCallbackEvent;

		/// <summary>
		/// Makes Dispose idempotent, so that one instance lowers the shared count at most once. The
		/// finalizer path sets this flag without changing the count.
		/// </summary>
		private bool m_bDisposed;

		// The following static variables are shared across all LocalStringServiceProxy instances.
		static private object m_synchronizationObject = new object();
		/// <summary>
		/// Counts instances built minus instances disposed through Dispose(). A value of 0 in the
		/// constructor starts initialization, and a value of 1 in Dispose starts teardown.
		/// </summary>
		static private int m_nLocalStringServiceProxyInstances;
		/// <summary>
		/// This field and the next are copied from the first instance's DisplayManager only.
		/// Instances built later do not change them.
		/// </summary>
		static private string m_strObraTraServerComputersHostName;
		static private string m_strObraTraVirtualDirectoryName;
		/// <summary>
		/// Handlers copy this reference into a local while holding the lock, then call the service
		/// outside it. It is set to null only after a shutdown that succeeded.
		/// </summary>
		static private IStringService m_iStringService;
		/// <summary>
		/// The worker captures this reference once at start, so it keeps reading the same queue
		/// after Dispose sets the field to null.
		/// </summary>
		static private OperationQueue<CallInfo> m_operationQueue;
		static private Thread m_operationThread;

		// These variables provide the information necessary to dispatch operation calls to the string server from the OperationThread.
		private enum CallType
		{
			/// <summary>
			/// OperationThreadProc maps every value except Shutdown to one handler. Shutdown ends
			/// the worker loop instead.
			/// </summary>
			EMV_SubscribeImmediate,
			EMV_SubscribeDeferred,
			EMV_Update,
			GetLocalMessage,
			Shutdown
		}
		/// <summary>
		/// A queue record. callInfoData holds the argument class that matches callType, and
		/// stringServiceProxy names the instance whose handler and events are used. Shutdown
		/// records set only callType.
		/// </summary>
		private class CallInfo
		{
			public CallType callType;
			public object callInfoData;
			public LocalStringServiceProxy stringServiceProxy;
		}
		/// <summary>
		/// Argument classes like this one capture the call on the caller's thread so the worker can
		/// make it later. objClientInfo is returned unchanged through the completion event so the
		/// caller can match the result to its request.
		/// </summary>
		private class EMV_SubscribeImmediateAsyncCallInfo
		{
			public string strClientCultureName;
			public long nLocaleID;
			public string strDisplayPath;
			public string strParameters;
			public object objClientInfo;
		}
		private class EMV_SubscribeDeferredAsyncCallInfo
		{
			public string strClientCultureName;
			public long nLocaleID;
			public string strDisplayPath;
			public string strParameters;
			/// <summary>
			/// Only the collection reference is stored. Its items are read when the worker runs the
			/// handler, not when the call is queued.
			/// </summary>
			public ObservableCollection<SID> displayStringIDs;
			public object objClientInfo;
		}
		private class EMV_UpdateAsyncCallInfo
		{
			public string strClientCultureName;
			public long nLocaleID;
			public string strDisplayPath;
			public string strParameters;
			public System.DateTime currentClientDateTime;
			public object objClientInfo;
		}
		private class GetLocalMessageAsyncCallInfo
		{
			public string strClientCultureName;
			public long nLocaleID;
			public string strDisplayPath;
			public string strDisplayID;
			public string strObjectName;
			public string strLocalMessagesFileRelativePath;
			public int nTrigger;
			public object objClientInfo;
		}

		/// <summary>
		/// The whole setup runs inside the shared lock, so two instances built at once cannot both
		/// see a count of 0.
		/// </summary>
		public LocalStringServiceProxy(DisplayManager displayManager)
		{
			lock (m_synchronizationObject)
			{
				if (m_nLocalStringServiceProxyInstances == 0)
				{
					// Setup the static variables when the first LocalStringServiceProxy instance is constructed
					m_strObraTraServerComputersHostName = displayManager.ObraTraServerComputersHostName;
					m_strObraTraVirtualDirectoryName = displayManager.ObraTraVirtualDirectoryName;
					m_iStringService = new StringWindowsService(m_strObraTraServerComputersHostName, m_strObraTraVirtualDirectoryName);
					m_operationQueue = new OperationQueue<CallInfo>();
					// The worker's first step takes the same lock, so it cannot read
					// m_operationQueue until this constructor releases the lock.
					m_operationThread = new Thread(OperationThreadProc);
					m_operationThread.Name = "Strings Server Operation Thread";
					m_operationThread.Start();
				}

				// Incremented for every instance, including the first one, which did the setup
				// above.
				m_nLocalStringServiceProxyInstances++;
			}
		}

		/// <summary>
		/// Dispose(false) only marks this instance as disposed. Shared teardown happens only
		/// through Dispose().
		/// </summary>
		~LocalStringServiceProxy()
		{
			// Finalizer calls Dispose(false)
			Dispose(false);
		}

		public void Dispose()
		{
			// Dispose() calls Dispose(true)
			Dispose(true);
			// Take this object off of the finalization queue
			// so that finalization code will not be called on this object.
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only a call with bDisposing true touches the shared state. The count is checked before
		/// it is lowered, so a count of 1 means this is the last live instance.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if (m_bDisposed)
				return;

			if (bDisposing)
			{
				// Dispose managed resources
				lock (m_synchronizationObject)
				{
					if (m_nLocalStringServiceProxyInstances == 1)
					{
						// Shutdown the operation queue when the last LocalStringServiceProxy instance is disposed
						CallInfo callInfo = new CallInfo();
						callInfo.callType = CallType.Shutdown;
						// Records queued before this one are still handled first, and the worker
						// leaves its loop when it reaches this record.
						m_operationQueue.AddShutdownOperation(callInfo);
						// Waits up to 5 * 1000 = 5000 ms for the worker to reach the Shutdown
						// entry. The thread and queue below are cleared even if the worker is still
						// running a call.
						bool bShutdownSucceeded = m_operationThread.Join(MAXIMUM_SHUTDOWN_RETRY_COUNT * 1000);

						// The service is disposed and cleared once the worker has stopped using it;
						// this stops its live-data polling and local message loading. A worker still
						// running keeps it for the calls queued ahead of its Shutdown entry.
						if (bShutdownSucceeded)
						{
							((System.IDisposable)m_iStringService).Dispose();
							m_iStringService = null;
						}

						// Destroy the static variables when the last LocalStringServiceProxy instance is disposed
						m_operationThread = null;
						m_operationQueue = null;
					}

					// Once teardown brings the count to 0, the next constructor sees 0 and builds
					// a new service, queue and thread.
					m_nLocalStringServiceProxyInstances--;
				}
			}

			// Set on both paths, so a later Dispose() call or the finalizer returns at once.
			m_bDisposed = true;
		}

		/// <summary>
		/// The worker body. It handles one record at a time in queue order, so no two service calls
		/// overlap. It exits on the first Shutdown record, and records after that one are not
		/// handled.
		/// </summary>
		static private void OperationThreadProc()
		{
			OperationQueue<CallInfo> operationQueue;
			lock (m_synchronizationObject)
			{
				operationQueue = m_operationQueue;
			}

			bool bShutdownThread = false;
			while (!bShutdownThread)
			{
				CallInfo operation = operationQueue.GetNextOperation();
				switch (operation.callType)
				{
				case CallType.Shutdown:
					bShutdownThread = true;
					break;

				case CallType.EMV_SubscribeImmediate:
					// The "as" cast gives null if callInfoData does not match callType, so each
					// Async method must pair the type with the right argument class.
					operation.stringServiceProxy.EMV_SubscribeImmediateCallHandler(operation.callInfoData as EMV_SubscribeImmediateAsyncCallInfo);
					break;

				case CallType.EMV_SubscribeDeferred:
					operation.stringServiceProxy.EMV_SubscribeDeferredCallHandler(operation.callInfoData as EMV_SubscribeDeferredAsyncCallInfo);
					break;

				case CallType.EMV_Update:
					operation.stringServiceProxy.EMV_UpdateCallHandler(operation.callInfoData as EMV_UpdateAsyncCallInfo);
					break;

				case CallType.GetLocalMessage:
					operation.stringServiceProxy.GetLocalMessageCallHandler(operation.callInfoData as GetLocalMessageAsyncCallInfo);
					break;
				};
			}
		}

		#region IStringServiceProxy Members

		/// <summary>
		/// Returns as soon as the request is queued. The status code arrives later through
		/// EMV_SubscribeImmediateAsyncCompletedEvent on the worker thread.
		/// </summary>
		public void EMV_SubscribeImmediateAsync(
			string strClientCultureName,
			long nLocaleID,
			string strDisplayPath,
			string strParameters,
			object objClientInfo)
		{
			EMV_SubscribeImmediateAsyncCallInfo emvSubscribeImmediateAsyncCallInfo = new EMV_SubscribeImmediateAsyncCallInfo();
			emvSubscribeImmediateAsyncCallInfo.strClientCultureName = strClientCultureName;
			emvSubscribeImmediateAsyncCallInfo.nLocaleID = nLocaleID;
			emvSubscribeImmediateAsyncCallInfo.strDisplayPath = strDisplayPath;
			emvSubscribeImmediateAsyncCallInfo.strParameters = strParameters;
			emvSubscribeImmediateAsyncCallInfo.objClientInfo = objClientInfo;

			CallInfo callInfo = new CallInfo();
			callInfo.callType = CallType.EMV_SubscribeImmediate;
			callInfo.callInfoData = emvSubscribeImmediateAsyncCallInfo;
			callInfo.stringServiceProxy = this;

			// The lock keeps the static queue reference from changing while Dispose tears it down
			// on another thread.
			lock (m_synchronizationObject)
			{
				m_operationQueue.AddOperation(callInfo);
			}
		}
	
		/// <summary>
		/// The accessors forward to the private per-instance field, which the handler checks for
		/// subscribers before raising it.
		/// </summary>
		public event EMV_SubscribeImmediateAsyncCompletedCallback EMV_SubscribeImmediateAsyncCompletedEvent
		{
			add { EMV_SubscribeImmediateAsyncCompletedCallbackEvent += value; }
			remove { EMV_SubscribeImmediateAsyncCompletedCallbackEvent -= value; }
		}

		/// <summary>
		/// Panel view has no string server to parse the parameters, so the answer comes from the
		/// display's own parameter table: the /T list, or the /P file, downloaded first when it is
		/// not loaded yet. Like the web service's answer, it is raised on the UI thread.
		/// </summary>
		public void ParseParameter(
			long nLocaleID,
			string strDisplayPath,
			string strParameters,
			Display display)
		{
			// If the display has a parameter file but no table yet, the file is processed first.
			// The error delegate passes its exception on, and the success delegate passes null.
			// Otherwise the current table, which may be null, is reported at once.
			if (display.ParameterTable == null && !string.IsNullOrEmpty(display.ParameterFileName))
			{
				new ParameterFileProcessor(display,
					delegate(System.Exception ex) { ParseParameterCompleted(display, ex); },
					delegate() { ParseParameterCompleted(display, null); }).StartDownload();
			}
			else
			{
				ParseParameterCompleted(display, null);
			}
		}

		private void ParseParameterCompleted(Display display, System.Exception error)
		{
			// Calls from another thread, such as the download callbacks, are posted again to the
			// UI dispatcher with the same arguments. The posted call then passes this check and
			// goes on.
			if (!DisplayManager.IsUIThread)
			{
				DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new System.Action<Display, System.Exception>(ParseParameterCompleted), display, error);
				return;
			}

			// The two lists are filled in parallel in the table's order. For example, a table
			// {1:"TagA", 2:"TagB"} gives [1, 2] and ["TagA", "TagB"]. A null table gives two empty
			// lists.
			ArrayOfInt nIndexs = new ArrayOfInt();
			ArrayOfString strTagNames = new ArrayOfString();
			if (display.ParameterTable != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, string> parameter in display.ParameterTable)
				{
					nIndexs.Add(parameter.Key);
					strTagNames.Add(parameter.Value);
				}
			}

			// The status stays null on success. On failure it carries the exception.
			CallStatus callStatus = null;
			if (error != null)
			{
				callStatus = new CallStatus();
				callStatus.Error = error;
			}

			if (EMV_ParseParameterAsyncCompletedCallbackEvent != null)
			{
				// The second argument is SSSC.Success on success and null on error. The result
				// array always holds SSSC.Success as its third item, while the event args also
				// carry the error and the display as user state.
				EMV_ParseParameterAsyncCompletedCallbackEvent(
					callStatus,
					error == null ? SSSC.Success : (SSSC?)null,
					new EMV_ParseParameterCompletedEventArgs(new object[] { nIndexs, strTagNames, SSSC.Success }, error, false, display));
			}
		}

		public event EMV_ParseParameterAsyncCompletedCallback EMV_ParseParameterAsyncCompletedEvent
		{
			add { EMV_ParseParameterAsyncCompletedCallbackEvent += value; }
			remove { EMV_ParseParameterAsyncCompletedCallbackEvent -= value; }
		}

		/// <summary>
		/// Queued like the other Async methods. The per-ID status codes arrive later through
		/// EMV_SubscribeDeferredAsyncCompletedEvent.
		/// </summary>
		public void EMV_SubscribeDeferredAsync(
			string strClientCultureName,
			long nLocaleID,
			string strDisplayPath,
			string strParameters,
			ObservableCollection<SID> displayStringIDs,
			object objClientInfo)
		{
			EMV_SubscribeDeferredAsyncCallInfo emvSubscribeDeferredAsyncCallInfo = new EMV_SubscribeDeferredAsyncCallInfo();
			emvSubscribeDeferredAsyncCallInfo.strClientCultureName = strClientCultureName;
			emvSubscribeDeferredAsyncCallInfo.nLocaleID = nLocaleID;
			emvSubscribeDeferredAsyncCallInfo.strDisplayPath = strDisplayPath;
			emvSubscribeDeferredAsyncCallInfo.strParameters = strParameters;
			emvSubscribeDeferredAsyncCallInfo.displayStringIDs = displayStringIDs;
			emvSubscribeDeferredAsyncCallInfo.objClientInfo = objClientInfo;

			CallInfo callInfo = new CallInfo();
			callInfo.callType = CallType.EMV_SubscribeDeferred;
			callInfo.callInfoData = emvSubscribeDeferredAsyncCallInfo;
			callInfo.stringServiceProxy = this;

			lock (m_synchronizationObject)
			{
				m_operationQueue.AddOperation(callInfo);
			}
		}

		public event EMV_SubscribeDeferredAsyncCompletedCallback EMV_SubscribeDeferredAsyncCompletedEvent
		{
			add { EMV_SubscribeDeferredAsyncCompletedCallbackEvent += value; }
			remove { EMV_SubscribeDeferredAsyncCompletedCallbackEvent -= value; }
		}

		/// <summary>
		/// The client time is stored with the other arguments and passed to EMV_Update when the
		/// worker runs the call.
		/// </summary>
		public void EMV_UpdateAsync(
			string strClientCultureName,
			long nLocaleID,
			string strDisplayPath,
			string strParameters,
			System.DateTime currentClientDateTime,
			object objClientInfo
			)
		{
			EMV_UpdateAsyncCallInfo emvUpdateAsyncCallInfo = new EMV_UpdateAsyncCallInfo();
			emvUpdateAsyncCallInfo.strClientCultureName = strClientCultureName;
			emvUpdateAsyncCallInfo.nLocaleID = nLocaleID;
			emvUpdateAsyncCallInfo.strDisplayPath = strDisplayPath;
			emvUpdateAsyncCallInfo.strParameters = strParameters;
			emvUpdateAsyncCallInfo.currentClientDateTime = currentClientDateTime;
			emvUpdateAsyncCallInfo.objClientInfo = objClientInfo;

			CallInfo callInfo = new CallInfo();
			callInfo.callType = CallType.EMV_Update;
			callInfo.callInfoData = emvUpdateAsyncCallInfo;
			callInfo.stringServiceProxy = this;

			lock (m_synchronizationObject)
			{
				m_operationQueue.AddOperation(callInfo);
			}
		}

		public event EMV_UpdateAsyncCompletedCallback EMV_UpdateAsyncCompletedEvent
		{
			add { EMV_UpdateAsyncCompletedCallbackEvent += value; }
			remove { EMV_UpdateAsyncCompletedCallbackEvent -= value; }
		}

		#endregion

		#region ILocalStringService Members

		/// <summary>
		/// Runs on the worker thread. The first callback argument is always null here, and the
		/// integer result is cast to SSSC.
		/// </summary>
		private void EMV_SubscribeImmediateCallHandler(EMV_SubscribeImmediateAsyncCallInfo emvSubscribeImmediateAsyncCallInfo)
		{
			IStringService iStringService = null;
			lock (m_synchronizationObject)
			{
				iStringService = m_iStringService;
			}

			SSSC stringServiceStatusCode = (SSSC)iStringService.EMV_SubscribeImmediate(
				emvSubscribeImmediateAsyncCallInfo.strClientCultureName,
				emvSubscribeImmediateAsyncCallInfo.nLocaleID,
				emvSubscribeImmediateAsyncCallInfo.strDisplayPath,
			    emvSubscribeImmediateAsyncCallInfo.strParameters);

			if (EMV_SubscribeImmediateAsyncCompletedCallbackEvent != null)
			{
				EMV_SubscribeImmediateAsyncCompletedCallbackEvent(
					null,
					stringServiceStatusCode,
					emvSubscribeImmediateAsyncCallInfo.objClientInfo);
			}
		}

		private void EMV_SubscribeDeferredCallHandler(EMV_SubscribeDeferredAsyncCallInfo emvSubscribeDeferredAsyncCallInfo)
		{
			// Converts each SID into the service's DisplayStringID, passing IsMulti, ON, PN and S
			// in that order. The result array has the same length and order as the collection.
			DisplayStringID[] displayStringIDs = new DisplayStringID[emvSubscribeDeferredAsyncCallInfo.displayStringIDs.Count];
			for (int i = 0; i < emvSubscribeDeferredAsyncCallInfo.displayStringIDs.Count; i++)
			{
				SID obraTraStringServiceSID = emvSubscribeDeferredAsyncCallInfo.displayStringIDs[i];
				displayStringIDs[i] = new DisplayStringID(obraTraStringServiceSID.IsMulti, obraTraStringServiceSID.ON, obraTraStringServiceSID.PN, obraTraStringServiceSID.S);
			}
		
			IStringService iStringService = null;
			lock (m_synchronizationObject)
			{
				iStringService = m_iStringService;
			}

			// The out array is mapped back to the web-service SC type further down.
			Client.StringServer.DisplayStringIDStatusCode[] displayStringIDStatusCodes = null;
			SSSC stringServiceStatusCode = (SSSC)iStringService.EMV_SubscribeDeferred(
				out displayStringIDStatusCodes,
				emvSubscribeDeferredAsyncCallInfo.strClientCultureName,
				emvSubscribeDeferredAsyncCallInfo.nLocaleID,
				emvSubscribeDeferredAsyncCallInfo.strDisplayPath,
				emvSubscribeDeferredAsyncCallInfo.strParameters,
				displayStringIDs);
			// An empty collection, rather than null, is passed to subscribers when the service
			// returns no per-ID status codes, so the overall status code still reaches them.
			ObservableCollection<Framework.ObraTraStringService.SC> obraTraStringServiceDisplayStringIDStatusCodes = new ObservableCollection<Framework.ObraTraStringService.SC>();
			foreach (Client.StringServer.DisplayStringIDStatusCode displayStringIDStatusCode in displayStringIDStatusCodes ?? new Client.StringServer.DisplayStringIDStatusCode[0])
			{
				obraTraStringServiceDisplayStringIDStatusCodes.Add((Framework.ObraTraStringService.SC)displayStringIDStatusCode);
			}

			if (EMV_SubscribeDeferredAsyncCompletedCallbackEvent != null)
			{
				EMV_SubscribeDeferredAsyncCompletedCallbackEvent(
					null,
					stringServiceStatusCode,
					emvSubscribeDeferredAsyncCallInfo.objClientInfo,
					obraTraStringServiceDisplayStringIDStatusCodes);
			}
		}

		private void EMV_UpdateCallHandler(EMV_UpdateAsyncCallInfo emvUpdateAsyncCallInfo)
		{
			IStringService iStringService = null;
			lock (m_synchronizationObject)
			{
				iStringService = m_iStringService;
			}

			Client.StringServer.DisplayStringIDResult[] displayStringIDResults = null;
			SSSC stringServiceStatusCode = (SSSC)iStringService.EMV_Update(
				out displayStringIDResults,
				emvUpdateAsyncCallInfo.strClientCultureName,
				emvUpdateAsyncCallInfo.nLocaleID,
				emvUpdateAsyncCallInfo.strDisplayPath,
				emvUpdateAsyncCallInfo.strParameters,
				emvUpdateAsyncCallInfo.currentClientDateTime);

			// Subscribers always receive a collection. It is empty when the service returns no
			// results.
			ObservableCollection<Framework.ObraTraStringService.SIDR> obraTraStringServiceDisplayStringIDResults = new ObservableCollection<Framework.ObraTraStringService.SIDR>();
			if (displayStringIDResults != null)
			{
				foreach (Client.StringServer.DisplayStringIDResult displayStringIDResult in displayStringIDResults)
				{
					// Maps each result field by field. The ID fields go back into a new SID, and
					// the status codes, quality values and variable values are copied in order
					// into their own collections.
					Framework.ObraTraStringService.SIDR obraTraStringServiceDisplayStringIDResult = new Framework.ObraTraStringService.SIDR();
					obraTraStringServiceDisplayStringIDResult.SID = new Framework.ObraTraStringService.SID();
					obraTraStringServiceDisplayStringIDResult.SID.IsMulti = displayStringIDResult.displayStringID.bIsMultiState;
					obraTraStringServiceDisplayStringIDResult.SID.ON = displayStringIDResult.displayStringID.strObjectName;
					obraTraStringServiceDisplayStringIDResult.SID.PN = displayStringIDResult.displayStringID.strPropertyName;
					obraTraStringServiceDisplayStringIDResult.SID.S = displayStringIDResult.displayStringID.nState;

					obraTraStringServiceDisplayStringIDResult.SC = new ObservableCollection<Framework.ObraTraStringService.SC>();
					foreach(Client.StringServer.DisplayStringIDStatusCode displayStringIDStatusCode in displayStringIDResult.statusCodes)
					{
						obraTraStringServiceDisplayStringIDResult.SC.Add((Framework.ObraTraStringService.SC)displayStringIDStatusCode);
					}

					obraTraStringServiceDisplayStringIDResult.Q = new ArrayOfShort();
					foreach (short s in displayStringIDResult.opcQualityValues)
					{
						obraTraStringServiceDisplayStringIDResult.Q.Add(s);
					}

					obraTraStringServiceDisplayStringIDResult.V = new ArrayOfString();
					foreach (string s in displayStringIDResult.strEmbeddedVariableStringValues)
					{
						obraTraStringServiceDisplayStringIDResult.V.Add(s);
					}

					obraTraStringServiceDisplayStringIDResults.Add(obraTraStringServiceDisplayStringIDResult);
				}
			}

			// Raised on the worker thread, like the other queued completions. Any subscriber that
			// updates the UI must marshal the call itself.
			if (EMV_UpdateAsyncCompletedCallbackEvent != null)
			{
				EMV_UpdateAsyncCompletedCallbackEvent(
					null,
					stringServiceStatusCode,
					emvUpdateAsyncCallInfo.objClientInfo,
					obraTraStringServiceDisplayStringIDResults);
			}
		}

		/// <summary>
		/// Queued like the other Async methods. The message text and trigger arrive later through
		/// GetLocalMessageAsyncCompletedEvent.
		/// </summary>
		public void GetLocalMessageAsync(
			string strClientCultureName,
			long nLocaleID,
			string strDisplayPath,
			string strDisplayID,
			string strObjectName,
			string strLocalMessagesFileRelativePath,
			int nTrigger,
			object objClientInfo)
		{
			GetLocalMessageAsyncCallInfo getLocalMessageAsyncCallInfo = new GetLocalMessageAsyncCallInfo();
			getLocalMessageAsyncCallInfo.strClientCultureName = strClientCultureName;
			getLocalMessageAsyncCallInfo.nLocaleID = nLocaleID;
			getLocalMessageAsyncCallInfo.strDisplayPath = strDisplayPath;
			getLocalMessageAsyncCallInfo.strDisplayID = strDisplayID;
			getLocalMessageAsyncCallInfo.strObjectName = strObjectName;
			getLocalMessageAsyncCallInfo.strLocalMessagesFileRelativePath = strLocalMessagesFileRelativePath;
			getLocalMessageAsyncCallInfo.nTrigger = nTrigger;
			getLocalMessageAsyncCallInfo.objClientInfo = objClientInfo;

			CallInfo callInfo = new CallInfo();
			callInfo.callType = CallType.GetLocalMessage;
			callInfo.callInfoData = getLocalMessageAsyncCallInfo;
			callInfo.stringServiceProxy = this;

			lock (m_synchronizationObject)
			{
				m_operationQueue.AddOperation(callInfo);
			}
		}

		private void GetLocalMessageCallHandler(GetLocalMessageAsyncCallInfo getLocalMessageAsyncCallInfo)
		{
			IStringService iStringService = null;
			lock (m_synchronizationObject)
			{
				iStringService = m_iStringService;
			}

			string strLocalMessageText = null;
			int nTriggerReturned = 0;
			// The text and trigger come back as out values and are passed to subscribers
			// unchanged, next to the status code.
			SSSC stringServiceStatusCode = (SSSC)iStringService.GetLocalMessage(
				out strLocalMessageText,
				out nTriggerReturned,
				getLocalMessageAsyncCallInfo.strClientCultureName,
				getLocalMessageAsyncCallInfo.nLocaleID,
				getLocalMessageAsyncCallInfo.strDisplayPath,
				getLocalMessageAsyncCallInfo.strDisplayID,
				getLocalMessageAsyncCallInfo.strObjectName,
				getLocalMessageAsyncCallInfo.strLocalMessagesFileRelativePath,
				getLocalMessageAsyncCallInfo.nTrigger);

			if (GetLocalMessageAsyncCompletedCallbackEvent != null)
			{
				GetLocalMessageAsyncCompletedCallbackEvent(
					null,
					stringServiceStatusCode,
					getLocalMessageAsyncCallInfo.objClientInfo,
					strLocalMessageText,
					nTriggerReturned);
			}
		}

		#endregion

		#region ILocalStringServiceProxy Members

		/// <summary>
		/// Runs at once on the caller's thread, not through the queue. It can therefore overlap a
		/// call the worker is running on the same service.
		/// </summary>
		public void SetDisplayInformation(
			string strDisplayPath,
			string strStringsFileContents,
			string strBaseURLToFTVP)
		{
			ILocalStringService iLocalStringService = null;
			lock (m_synchronizationObject)
			{
				iLocalStringService = m_iStringService as ILocalStringService;
			}

			iLocalStringService.SetDisplayInformation(strDisplayPath, strStringsFileContents, strBaseURLToFTVP);
		}

		public void SetClientPollingRate(int nClientPollingRate)
		{
			// Reads the shared field without the lock. The setting is dropped silently when the
			// service is null or is not an ILocalStringService.
			ILocalStringService iLocalStringService = m_iStringService as ILocalStringService;
			if (iLocalStringService != null)
			{
				iLocalStringService.SetClientPollingRate(nClientPollingRate);
			}
		}

		/// <summary>
		/// Same pattern as SetClientPollingRate. The timeout is forwarded only when a service that
		/// supports ILocalStringService is present.
		/// </summary>
		public void SetWebRequestCommandTimeout(int nWebRequestCommandTimeout)
		{
			ILocalStringService iLocalStringService = m_iStringService as ILocalStringService;
			if (iLocalStringService != null)
			{
				iLocalStringService.SetWebRequestCommandTimeout(nWebRequestCommandTimeout);
			}
		}

		/// <summary>
		/// Subscribers receive the status code, the client info, the message text and the trigger
		/// returned by the service.
		/// </summary>
		public event GetLocalMessageAsyncCompletedCallback GetLocalMessageAsyncCompletedEvent
		{
			add { GetLocalMessageAsyncCompletedCallbackEvent += value; }
			remove { GetLocalMessageAsyncCompletedCallbackEvent -= value; }
		}

		#endregion
	}
}
