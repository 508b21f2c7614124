/*
 * Message shapes for a collection-based data service client: shared data contracts, an unwrapped
 * request and response message for each operation, their bodies, and a completed-event-args class
 * per operation. Some request messages and bodies also take their body or fields in a constructor,
 * so a call can be built in one expression. Outcomes return through the completed args, whose
 * getters rethrow a failed or cancelled call before reading a fixed slot of the results array.
 * Data contract names, Order values and EmitDefaultValue and IsRequired settings decide the XML
 * sent and accepted, so they must stay in step with what the service expects.
 */
namespace ObraTra.Client.Util.LDWebService {
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    #region Data contracts
    /// <summary>
    /// Same wire shape as the historian service's ArrayOfString, but a separate type in this
    /// namespace, so the two cannot be assigned to each other in code.
    /// </summary>
    [CollectionDataContract(Name="ArrayOfString", Namespace="http://tempuri.org/", ItemName="string")]
    public class ArrayOfString : System.Collections.ObjectModel.ObservableCollection<string> {
    }

    /// <summary>
    /// The Name argument pins the XML name to WRI whatever the class is called; ObjectReference,
    /// OperationInstanceID and Value go out in that order, and each is left out when null.
    /// </summary>
    [DataContract(Name="WRI", Namespace="http://tempuri.org/")]
    public class WRI {
        [DataMember(EmitDefaultValue=false, Order=0)] public OR ObjectReference { get; set; }
        [DataMember(EmitDefaultValue=false, Order=1)] public string OperationInstanceID { get; set; }
        /// <summary>
        /// Declared as object, so the runtime type is written with the value and must be one the
        /// serializer knows, otherwise serialization fails with a SerializationException; a null
        /// Value is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public object Value { get; set; }
    }

    [DataContract(Name="OperationResult", Namespace="http://tempuri.org/")]
    public class OperationResult {
        /// <summary>
        /// IsRequired=true makes deserialization throw a SerializationException when hr is absent,
        /// and since EmitDefaultValue stays true, hr is written even when it is 0; the three
        /// strings after it are optional.
        /// </summary>
        [DataMember(IsRequired=true, Order=0)] public int hr { get; set; }
        [DataMember(EmitDefaultValue=false, Order=1)] public string bstrSeverity { get; set; }
        [DataMember(EmitDefaultValue=false, Order=2)] public string bstrStatusMessage { get; set; }
        [DataMember(EmitDefaultValue=false, Order=3)] public string bstrStatusMessageDetails { get; set; }
    }

    [DataContract(Name="WriteValueStatus", Namespace="http://tempuri.org/")]
    public class WriteValueStatus {
        [DataMember(EmitDefaultValue=false, Order=0)] public string bstrOperationInstanceID { get; set; }
        [DataMember(EmitDefaultValue=false, Order=1)] public string bstrDisplayID { get; set; }
        [DataMember(EmitDefaultValue=false, Order=2)] public OR ObjectReference { get; set; }
        /// <summary>
        /// Nests a full OperationResult at Order 3, so each status carries its own hr and messages;
        /// a null writeValueResult is left out.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)] public OperationResult writeValueResult { get; set; }
    }

    /// <summary>
    /// Declares no data members, so it serializes as an empty DataItemDesc element.
    /// </summary>
    [DataContract(Name="DataItemDesc", Namespace="http://tempuri.org/")]
    public class DataItemDesc {
    }

    [DataContract(Name="DataItemDescEx", Namespace="http://tempuri.org/")]
    public class DataItemDescEx {
        /// <summary>
        /// bstrItemId comes first at Order 0, then the nested ClientTagData at Order 1; either is
        /// left out when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string bstrItemId { get; set; }
        [DataMember(EmitDefaultValue=false, Order=1)] public ClientTagData clientData { get; set; }
    }

    [DataContract(Name="ClientTagData", Namespace="http://tempuri.org/")]
    public class ClientTagData {
        /// <summary>
        /// bstrObjectID precedes bstrPropertyName in the XML, following Order 0 and 1.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public string bstrObjectID { get; set; }
        [DataMember(EmitDefaultValue=false, Order=1)] public string bstrPropertyName { get; set; }
    }
    #endregion

    #region Messages
    [MessageContract(IsWrapped=false)]
    public partial class DefineCollectionRequest {
        [MessageBodyMember(Name="DefineCollection", Namespace="http://tempuri.org/", Order=0)] public DefineCollectionRequestBody Body;
        /// <summary>
        /// Declaring the Body constructor removes the implicit parameterless one, so this one keeps
        /// new DefineCollectionRequest() valid, leaving Body null until it is set.
        /// </summary>
        public DefineCollectionRequest() { }
        /// <summary>
        /// Stores the caller's body object itself, not a copy, so changes made to it before the
        /// call is sent are carried along.
        /// </summary>
        public DefineCollectionRequest(DefineCollectionRequestBody Body) { this.Body = Body; }
    }
    [MessageContract(IsWrapped=false)]
    public partial class DefineCollectionResponse {
        /// <summary>
        /// Body is matched on receipt by the DefineCollectionResponse element name and namespace.
        /// </summary>
        [MessageBodyMember(Name="DefineCollectionResponse", Namespace="http://tempuri.org/", Order=0)] public DefineCollectionResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class StartCollectionRequest {
        [MessageBodyMember(Name="StartCollection", Namespace="http://tempuri.org/", Order=0)] public StartCollectionRequestBody Body;
        /// <summary>
        /// Kept for the same reason as in DefineCollectionRequest: the body-taking constructor
        /// would otherwise remove the parameterless one.
        /// </summary>
        public StartCollectionRequest() { }
        public StartCollectionRequest(StartCollectionRequestBody Body) { this.Body = Body; }
    }
    [MessageContract(IsWrapped=false)]
    public partial class StartCollectionResponse {
        [MessageBodyMember(Name="StartCollectionResponse", Namespace="http://tempuri.org/", Order=0)] public StartCollectionResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class StopCollectionRequest {
        /// <summary>
        /// The request element is StopCollection; its body carries the collection description and
        /// the bRemove flag.
        /// </summary>
        [MessageBodyMember(Name="StopCollection", Namespace="http://tempuri.org/", Order=0)] public StopCollectionRequestBody Body;
        public StopCollectionRequest() { }
        public StopCollectionRequest(StopCollectionRequestBody Body) { this.Body = Body; }
    }
    [MessageContract(IsWrapped=false)]
    public partial class StopCollectionResponse {
        [MessageBodyMember(Name="StopCollectionResponse", Namespace="http://tempuri.org/", Order=0)] public StopCollectionResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDataRequest {
        [MessageBodyMember(Name="GetData", Namespace="http://tempuri.org/", Order=0)] public GetDataRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDataResponse {
        [MessageBodyMember(Name="GetDataResponse", Namespace="http://tempuri.org/", Order=0)] public GetDataResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDataExRequest {
        /// <summary>
        /// The request element is GetDataEx, and its reply arrives as GetDataExResponse.
        /// </summary>
        [MessageBodyMember(Name="GetDataEx", Namespace="http://tempuri.org/", Order=0)] public GetDataExRequestBody Body;
        public GetDataExRequest() { }
        public GetDataExRequest(GetDataExRequestBody Body) { this.Body = Body; }
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDataExResponse {
        [MessageBodyMember(Name="GetDataExResponse", Namespace="http://tempuri.org/", Order=0)] public GetDataExResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class AddDataItemsToCollectionRequest {
        [MessageBodyMember(Name="AddDataItemsToCollection", Namespace="http://tempuri.org/", Order=0)] public AddDataItemsToCollectionRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class AddDataItemsToCollectionResponse {
        [MessageBodyMember(Name="AddDataItemsToCollectionResponse", Namespace="http://tempuri.org/", Order=0)] public AddDataItemsToCollectionResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class AddDataItemsToCollectionExRequest {
        /// <summary>
        /// The request element is AddDataItemsToCollectionEx; the constructor below only stores the
        /// given body.
        /// </summary>
        [MessageBodyMember(Name="AddDataItemsToCollectionEx", Namespace="http://tempuri.org/", Order=0)] public AddDataItemsToCollectionExRequestBody Body;
        public AddDataItemsToCollectionExRequest() { }
        public AddDataItemsToCollectionExRequest(AddDataItemsToCollectionExRequestBody Body) { this.Body = Body; }
    }
    [MessageContract(IsWrapped=false)]
    public partial class AddDataItemsToCollectionExResponse {
        [MessageBodyMember(Name="AddDataItemsToCollectionExResponse", Namespace="http://tempuri.org/", Order=0)] public AddDataItemsToCollectionExResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class WriteValuesRequest {
        /// <summary>
        /// The request element is WriteValues; the reply's list of OperationResult reaches the
        /// caller through WriteValuesCompletedEventArgs.
        /// </summary>
        [MessageBodyMember(Name="WriteValues", Namespace="http://tempuri.org/", Order=0)] public WriteValuesRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class WriteValuesResponse {
        [MessageBodyMember(Name="WriteValuesResponse", Namespace="http://tempuri.org/", Order=0)] public WriteValuesResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetWriteCompletionStatusRequest {
        /// <summary>
        /// The reply's WriteValueStatus entries reach the caller through
        /// GetWriteCompletionStatusCompletedEventArgs.
        /// </summary>
        [MessageBodyMember(Name="GetWriteCompletionStatus", Namespace="http://tempuri.org/", Order=0)] public GetWriteCompletionStatusRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetWriteCompletionStatusResponse {
        [MessageBodyMember(Name="GetWriteCompletionStatusResponse", Namespace="http://tempuri.org/", Order=0)] public GetWriteCompletionStatusResponseBody Body;
    }
    #endregion

    #region Bodies
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class DefineCollectionRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public CollectionDesc collectionDesc;
        /// <summary>
        /// contents is typed object, so whatever is passed is written with its runtime type; a null
        /// collectionDesc or contents is left out of the XML.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public object contents;
        public DefineCollectionRequestBody() { }
        /// <summary>
        /// Stores both arguments as given; the parameterless constructor above stays available for
        /// setting the fields one by one.
        /// </summary>
        public DefineCollectionRequestBody(CollectionDesc collectionDesc, object contents) { this.collectionDesc = collectionDesc; this.contents = contents; }
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class DefineCollectionResponseBody {
        /// <summary>
        /// EmitDefaultValue stays true for this uint, so a result of 0 is still written.
        /// </summary>
        [DataMember(Order=0)] public uint DefineCollectionResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StartCollectionRequestBody {
        /// <summary>
        /// The only field; a null collectionDesc sends an empty StartCollection element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public CollectionDesc collectionDesc;
        public StartCollectionRequestBody() { }
        public StartCollectionRequestBody(CollectionDesc collectionDesc) { this.collectionDesc = collectionDesc; }
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StartCollectionResponseBody {
        [DataMember(Order=0)] public uint StartCollectionResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StopCollectionRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public CollectionDesc collectionDesc;
        /// <summary>
        /// A bool without EmitDefaultValue=false, so false is always sent rather than omitted.
        /// </summary>
        [DataMember(Order=1)] public bool bRemove;
        public StopCollectionRequestBody() { }
        public StopCollectionRequestBody(CollectionDesc collectionDesc, bool bRemove) { this.collectionDesc = collectionDesc; this.bRemove = bRemove; }
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StopCollectionResponseBody {
        /// <summary>
        /// Like the other uint results, it is always present in the reply.
        /// </summary>
        [DataMember(Order=0)] public uint StopCollectionResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetDataResponseBody {
        /// <summary>
        /// A null GetDataResult is left out, and a reply without the element reads back as null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public LiveData GetDataResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetDataExResponseBody {
        /// <summary>
        /// Same rule as GetDataResult: omitted when null and null when absent.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public LiveDataEx GetDataExResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class AddDataItemsToCollectionExResponseBody {
        /// <summary>
        /// The uint result is written even when it is 0.
        /// </summary>
        [DataMember(Order=0)] public uint AddDataItemsToCollectionExResult;
    }
    #endregion

    #region Completed event args
    public partial class DefineCollectionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public DefineCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The uint result sits alone at index 0; the slot must hold a boxed uint, since unboxing
        /// does not convert from int or any other boxed type.
        /// </summary>
        public uint Result { get { base.RaiseExceptionIfNecessary(); return ((uint)(this.results[0])); } }
    }
    public partial class StartCollectionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public StartCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public uint Result { get { base.RaiseExceptionIfNecessary(); return ((uint)(this.results[0])); } }
    }
    public partial class StopCollectionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public StopCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Read only after RaiseExceptionIfNecessary has passed, so a cancelled or failed
        /// StopCollection throws here instead of returning a value.
        /// </summary>
        public uint Result { get { base.RaiseExceptionIfNecessary(); return ((uint)(this.results[0])); } }
    }
    public partial class GetDataCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetData's only slot is the LiveData result at index 0.
        /// </summary>
        public LiveData Result { get { base.RaiseExceptionIfNecessary(); return ((LiveData)(this.results[0])); } }
    }
    public partial class GetDataExCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetDataExCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetDataEx's only slot is the LiveDataEx result at index 0.
        /// </summary>
        public LiveDataEx Result { get { base.RaiseExceptionIfNecessary(); return ((LiveDataEx)(this.results[0])); } }
    }
    public partial class AddDataItemsToCollectionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public AddDataItemsToCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// bCollectionDefined sits at index 0 ahead of the uint result at index 1; each must be
        /// boxed exactly as bool and uint, since unboxing does not convert.
        /// </summary>
        public bool bCollectionDefined { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
        public uint Result { get { base.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }
    public partial class AddDataItemsToCollectionExCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public AddDataItemsToCollectionExCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unlike the non-Ex add, only a uint result comes back, at index 0.
        /// </summary>
        public uint Result { get { base.RaiseExceptionIfNecessary(); return ((uint)(this.results[0])); } }
    }
    public partial class WriteValuesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public WriteValuesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The cast needs an ObservableCollection&lt;OperationResult&gt; or a type derived from it
        /// in slot 0; a plain array or List there throws InvalidCastException.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OperationResult> Result { get { base.RaiseExceptionIfNecessary(); return ((System.Collections.ObjectModel.ObservableCollection<OperationResult>)(this.results[0])); } }
    }
    public partial class GetWriteCompletionStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetWriteCompletionStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Each WriteValueStatus in the list carries its own OperationResult in writeValueResult,
        /// alongside the operation instance and display IDs.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<WriteValueStatus> Result { get { base.RaiseExceptionIfNecessary(); return ((System.Collections.ObjectModel.ObservableCollection<WriteValueStatus>)(this.results[0])); } }
    }
    #endregion
}
