/*
 * Message shapes for the historian web service client: each operation has an unwrapped request
 * message, an unwrapped response message and a completed-event-args class that hands the
 * asynchronous outcome back. A call's fields travel in the SOAP body element named after the
 * operation, and the reply comes back in the element named after the operation plus Response. The
 * completed args keep the returned values in an object array with any other returned values first
 * and the result code last, and every getter first rethrows a failure or cancellation of the call.
 * Element names, namespaces, Order and EmitDefaultValue settings decide the XML on the wire, so
 * changing any of them changes what the service receives or what the client accepts.
 */
namespace ObraTra.Client.Util.HistorianWebService {
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    #region Data contracts
    /// <summary>
    /// Serialized as an element named ArrayOfString holding one child element named string per
    /// item; as an ObservableCollection, a received list raises CollectionChanged when edited, so
    /// it can be bound to directly.
    /// </summary>
    [CollectionDataContract(Name="ArrayOfString", Namespace="http://tempuri.org/", ItemName="string")]
    public class ArrayOfString : System.Collections.ObjectModel.ObservableCollection<string> {
    }
    #endregion

    #region Messages
    [MessageContract(IsWrapped=false)]
    public partial class TestHistorianWebServiceRequest {
        /// <summary>
        /// IsWrapped=false puts Body straight into the SOAP body, so the request shows up there as
        /// the TestHistorianWebService element; its body type has no data members, so that element
        /// is empty.
        /// </summary>
        [MessageBodyMember(Name="TestHistorianWebService", Namespace="http://tempuri.org/", Order=0)] public TestHistorianWebServiceRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class TestHistorianWebServiceResponse {
        /// <summary>
        /// Body is matched by this element name and namespace, so both must agree with the element
        /// the service replies with.
        /// </summary>
        [MessageBodyMember(Name="TestHistorianWebServiceResponse", Namespace="http://tempuri.org/", Order=0)] public TestHistorianWebServiceResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class UnInitializeRequestRequest {
        /// <summary>
        /// The operation name itself ends in Request, which is why the class name doubles the word;
        /// only the element name given here goes on the wire.
        /// </summary>
        [MessageBodyMember(Name="UnInitializeRequest", Namespace="http://tempuri.org/", Order=0)] public UnInitializeRequestRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class UnInitializeRequestResponse {
        [MessageBodyMember(Name="UnInitializeRequestResponse", Namespace="http://tempuri.org/", Order=0)] public UnInitializeRequestResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetModelsRequest {
        [MessageBodyMember(Name="GetModels", Namespace="http://tempuri.org/", Order=0)] public GetModelsRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetModelsResponse {
        [MessageBodyMember(Name="GetModelsResponse", Namespace="http://tempuri.org/", Order=0)] public GetModelsResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetTagsInModelRequest {
        [MessageBodyMember(Name="GetTagsInModel", Namespace="http://tempuri.org/", Order=0)] public GetTagsInModelRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetTagsInModelResponse {
        [MessageBodyMember(Name="GetTagsInModelResponse", Namespace="http://tempuri.org/", Order=0)] public GetTagsInModelResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetTotalHistoricalTimeSpanRequest {
        /// <summary>
        /// The request element is GetTotalHistoricalTimeSpan; its body holds just the client ID.
        /// </summary>
        [MessageBodyMember(Name="GetTotalHistoricalTimeSpan", Namespace="http://tempuri.org/", Order=0)] public GetTotalHistoricalTimeSpanRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetTotalHistoricalTimeSpanResponse {
        [MessageBodyMember(Name="GetTotalHistoricalTimeSpanResponse", Namespace="http://tempuri.org/", Order=0)] public GetTotalHistoricalTimeSpanResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class HistoricalRequestRequest {
        /// <summary>
        /// As with UnInitializeRequest, the operation name already ends in Request, and the wire
        /// name comes from this attribute rather than from the class name.
        /// </summary>
        [MessageBodyMember(Name="HistoricalRequest", Namespace="http://tempuri.org/", Order=0)] public HistoricalRequestRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class HistoricalRequestResponse {
        [MessageBodyMember(Name="HistoricalRequestResponse", Namespace="http://tempuri.org/", Order=0)] public HistoricalRequestResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetHistoricalDataRequest {
        [MessageBodyMember(Name="GetHistoricalData", Namespace="http://tempuri.org/", Order=0)] public GetHistoricalDataRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetHistoricalDataResponse {
        [MessageBodyMember(Name="GetHistoricalDataResponse", Namespace="http://tempuri.org/", Order=0)] public GetHistoricalDataResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetRealTimeDataRequest {
        [MessageBodyMember(Name="GetRealTimeData", Namespace="http://tempuri.org/", Order=0)] public GetRealTimeDataRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetRealTimeDataResponse {
        [MessageBodyMember(Name="GetRealTimeDataResponse", Namespace="http://tempuri.org/", Order=0)] public GetRealTimeDataResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetRunningViewApplicationRequest {
        /// <summary>
        /// Its body type declares no data members, so this request sends an empty
        /// GetRunningViewApplication element.
        /// </summary>
        [MessageBodyMember(Name="GetRunningViewApplication", Namespace="http://tempuri.org/", Order=0)] public GetRunningViewApplicationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetRunningViewApplicationResponse {
        [MessageBodyMember(Name="GetRunningViewApplicationResponse", Namespace="http://tempuri.org/", Order=0)] public GetRunningViewApplicationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetViewApplicationStatusRequest {
        [MessageBodyMember(Name="GetViewApplicationStatus", Namespace="http://tempuri.org/", Order=0)] public GetViewApplicationStatusRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetViewApplicationStatusResponse {
        [MessageBodyMember(Name="GetViewApplicationStatusResponse", Namespace="http://tempuri.org/", Order=0)] public GetViewApplicationStatusResponseBody Body;
    }
    #endregion

    #region Bodies
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class TestHistorianWebServiceRequestBody {
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class TestHistorianWebServiceResponseBody {
        /// <summary>
        /// EmitDefaultValue=false leaves the element out when the string is null, so on receipt a
        /// missing element and a null result read back the same.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string TestHistorianWebServiceResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class UnInitializeRequestRequestBody {
        /// <summary>
        /// Each request body here that has fields starts with strClientID at Order 0; like the
        /// other strings, it is left out of the XML when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string strClientID;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class UnInitializeRequestResponseBody {
        /// <summary>
        /// EmitDefaultValue keeps its default of true here, so the result code is written even when
        /// it holds its type's default value.
        /// </summary>
        [DataMember(Order=0)] public HistorianServiceResultCode UnInitializeRequestResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetModelsRequestBody {
        /// <summary>
        /// Order fixes the element sequence: strClientID goes out first, then strServerName;
        /// swapping the two Order values swaps their elements in the XML.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string strClientID;
        [DataMember(EmitDefaultValue=false, Order=1)] public string strServerName;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetModelsResponseBody {
        /// <summary>
        /// The result code at Order 0 is always written, while straModels at Order 1 is left out
        /// when null, so a reply without a list deserializes with straModels null.
        /// </summary>
        [DataMember(Order=0)] public HistorianServiceResultCode GetModelsResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public ArrayOfString straModels;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetTagsInModelRequestBody {
        /// <summary>
        /// The element sequence is strClientID, strServerName and then strModelName, following
        /// Order 0, 1 and 2.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string strClientID;
        [DataMember(EmitDefaultValue=false, Order=1)] public string strServerName;
        [DataMember(EmitDefaultValue=false, Order=2)] public string strModelName;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetTagsInModelResponseBody {
        /// <summary>
        /// Same layout as GetModelsResponseBody: the code is always present and the tag list at
        /// Order 1 is sent only when it is not null.
        /// </summary>
        [DataMember(Order=0)] public HistorianServiceResultCode GetTagsInModelResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public ArrayOfString straTagsInModel;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetTotalHistoricalTimeSpanRequestBody {
        /// <summary>
        /// The only field, so a null client ID turns the request into an empty
        /// GetTotalHistoricalTimeSpan element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string strClientID;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetRunningViewApplicationRequestBody {
    }
    #endregion

    #region Completed event args
    public partial class TestHistorianWebServiceCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the values returned by the call in a fixed order; the getters below read it by
        /// index.
        /// </summary>
        private object[] results;
        /// <summary>
        /// exception, cancelled and userState go to AsyncCompletedEventArgs, which exposes them as
        /// Error, Cancelled and UserState; results keeps the caller's array itself, not a copy.
        /// </summary>
        public TestHistorianWebServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary throws InvalidOperationException when the call was cancelled
        /// and a TargetInvocationException wrapping Error when it failed, so a value is only read
        /// for a completed call.
        /// </summary>
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    public partial class UnInitializeRequestCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public UnInitializeRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// With nothing else returned, the result code sits alone at index 0; the cast throws
        /// InvalidCastException if the slot holds any other type.
        /// </summary>
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[0])); } }
    }
    public partial class GetModelsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetModelsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The list comes first at index 0 and the result code last at index 1, the layout the
        /// results array passed to the constructor has to follow.
        /// </summary>
        public ArrayOfString straModels { get { base.RaiseExceptionIfNecessary(); return ((ArrayOfString)(this.results[0])); } }
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[1])); } }
    }
    public partial class GetTagsInModelCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetTagsInModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Index 0 is the tag list and index 1 the result code, the same two-slot layout as
        /// GetModels.
        /// </summary>
        public ArrayOfString straTagsInModel { get { base.RaiseExceptionIfNecessary(); return ((ArrayOfString)(this.results[0])); } }
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[1])); } }
    }
    public partial class GetTotalHistoricalTimeSpanCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetTotalHistoricalTimeSpanCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Five slots: startTime, startTimeMS, endTime and endTimeMS at indexes 0 to 3, then the
        /// result at 4; each time slot must hold a boxed ulong, since unboxing to ulong throws
        /// InvalidCastException for any other boxed type, even a long or a uint.
        /// </summary>
        public ulong startTime { get { base.RaiseExceptionIfNecessary(); return ((ulong)(this.results[0])); } }
        public ulong startTimeMS { get { base.RaiseExceptionIfNecessary(); return ((ulong)(this.results[1])); } }
        public ulong endTime { get { base.RaiseExceptionIfNecessary(); return ((ulong)(this.results[2])); } }
        public ulong endTimeMS { get { base.RaiseExceptionIfNecessary(); return ((ulong)(this.results[3])); } }
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[4])); } }
    }
    public partial class HistoricalRequestCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public HistoricalRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Besides its result code at index 1, this operation returns a strClientID at index 0.
        /// </summary>
        public string strClientID { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[1])); } }
    }
    public partial class GetHistoricalDataCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetHistoricalDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The datasets come back as one string at index 0, with the result code at index 1; the
        /// string is handed out as received.
        /// </summary>
        public string strDatasets { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[1])); } }
    }
    public partial class GetRealTimeDataCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetRealTimeDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same two-slot layout: strOutputData at index 0, the result code at index 1.
        /// </summary>
        public string strOutputData { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[1])); } }
    }
    public partial class GetRunningViewApplicationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetRunningViewApplicationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// strRNAApplicationURL is read from index 0 and the result code from index 1.
        /// </summary>
        public string strRNAApplicationURL { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[1])); } }
    }
    public partial class GetViewApplicationStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetViewApplicationStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Like UnInitializeRequest, only a result code comes back, at index 0.
        /// </summary>
        public HistorianServiceResultCode Result { get { base.RaiseExceptionIfNecessary(); return ((HistorianServiceResultCode)(this.results[0])); } }
    }
    #endregion
}
