/*
 * Declares the message and data contracts of two SOAP operations, GetCurrentStatus and
 * ResetSessionTimeout, and the event args that hand over their asynchronous results. Each request
 * and response class wraps one body class. With IsWrapped=false, that body becomes the single
 * element directly inside the SOAP body, named by MessageBodyMember's Name. Both request bodies
 * carry a session id and a client id. GetCurrentStatus answers with a status code and a CSR
 * holding key/value string pairs, while ResetSessionTimeout answers with a status code only. The
 * completed event args read their values from an object array that the caller packs in a fixed
 * slot order.
 */
namespace ObraTra.Client.Framework.ObraTraPingService {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CSR", Namespace="http://tempuri.org/")]
    public class CSR {
        
        /// <summary>
        /// EmitDefaultValue=false leaves a null collection out of the message. When the element is
        /// missing on receipt, S stays null, because the data contract serializer runs no
        /// constructor, so readers must check for null before enumerating.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraPingService.KeyValuePairOfstringstring> S { get; set; }
    }
    
    /// <summary>
    /// One string pair, written as a key element and then a value element.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="KeyValuePairOfstringstring", Namespace="http://tempuri.org/")]
    public class KeyValuePairOfstringstring {
        
        /// <summary>
        /// Order 0 puts key before value. A null key is left out of the message entirely.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string key { get; set; }
        
        /// <summary>
        /// A null value is omitted as well, so an empty string and a null value reach the other
        /// side differently.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string value { get; set; }
    }

    /// <summary>
    /// Request message of GetCurrentStatus, carrying only its body.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetCurrentStatusRequest {
        
        /// <summary>
        /// The element name GetCurrentStatus marks the operation, and the fields of the body class
        /// become its children.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="GetCurrentStatus", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraPingService.GetCurrentStatusRequestBody Body;
        
        public GetCurrentStatusRequest() {
        }
        
        /// <summary>
        /// Sets Body only, so the caller must fill in the ids inside the body.
        /// </summary>
        public GetCurrentStatusRequest(ObraTra.Client.Framework.ObraTraPingService.GetCurrentStatusRequestBody Body) {
            this.Body = Body;
        }
    }

    /// <summary>
    /// Parameters of GetCurrentStatus, in the order the element sequence needs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetCurrentStatusRequestBody {
        
        /// <summary>
        /// A null sessionID is omitted. An empty string is not a default value, so it is still
        /// sent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string sessionID;
        
        /// <summary>
        /// Order 1 places clientID after sessionID in the message.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string clientID;
        
        public GetCurrentStatusRequestBody() {
        }
        
        /// <summary>
        /// Both arguments are strings, so passing them in swapped order compiles and is only
        /// noticed by the service.
        /// </summary>
        public GetCurrentStatusRequestBody(string sessionID, string clientID) {
            this.sessionID = sessionID;
            this.clientID = clientID;
        }
    }

    /// <summary>
    /// Response message of GetCurrentStatus.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetCurrentStatusResponse {
        
        /// <summary>
        /// The body is read from the GetCurrentStatusResponse element, so a reply under any other
        /// name leaves Body null.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="GetCurrentStatusResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraPingService.GetCurrentStatusResponseBody Body;
        
        public GetCurrentStatusResponse() {
        }
        
        public GetCurrentStatusResponse(ObraTra.Client.Framework.ObraTraPingService.GetCurrentStatusResponseBody Body) {
            this.Body = Body;
        }
    }

    /// <summary>
    /// Return value and output of GetCurrentStatus, in that element order.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetCurrentStatusResponseBody {
        
        /// <summary>
        /// Unlike the other members, this one has no EmitDefaultValue=false, so the status code is
        /// always written, even at its default value.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Framework.ObraTraPingService.ConfigServiceStatusCode GetCurrentStatusResult;
        
        /// <summary>
        /// resp is omitted when null and may arrive null, which makes the status code the only
        /// value that is always present.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ObraTra.Client.Framework.ObraTraPingService.CSR resp;
        
        public GetCurrentStatusResponseBody() {
        }
        
        /// <summary>
        /// Sets both parts at once, status code first.
        /// </summary>
        public GetCurrentStatusResponseBody(ObraTra.Client.Framework.ObraTraPingService.ConfigServiceStatusCode GetCurrentStatusResult, ObraTra.Client.Framework.ObraTraPingService.CSR resp) {
            this.GetCurrentStatusResult = GetCurrentStatusResult;
            this.resp = resp;
        }
    }

    /// <summary>
    /// Request message of ResetSessionTimeout, shaped like the GetCurrentStatus request.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ResetSessionTimeoutRequest {
        
        /// <summary>
        /// The element name ResetSessionTimeout selects the operation, because the two requests
        /// carry identical bodies.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="ResetSessionTimeout", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraPingService.ResetSessionTimeoutRequestBody Body;
        
        public ResetSessionTimeoutRequest() {
        }
        
        public ResetSessionTimeoutRequest(ObraTra.Client.Framework.ObraTraPingService.ResetSessionTimeoutRequestBody Body) {
            this.Body = Body;
        }
    }

    /// <summary>
    /// Same two ids as GetCurrentStatusRequestBody, with the same null-omission and element order.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class ResetSessionTimeoutRequestBody {
        
        /// <summary>
        /// A null sessionID is omitted from the message.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string sessionID;
        
        /// <summary>
        /// clientID follows sessionID in the message.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string clientID;
        
        public ResetSessionTimeoutRequestBody() {
        }
        
        /// <summary>
        /// The argument order matches the element order, sessionID first.
        /// </summary>
        public ResetSessionTimeoutRequestBody(string sessionID, string clientID) {
            this.sessionID = sessionID;
            this.clientID = clientID;
        }
    }

    /// <summary>
    /// Response message of ResetSessionTimeout.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ResetSessionTimeoutResponse {
        
        /// <summary>
        /// The body is read from the ResetSessionTimeoutResponse element.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="ResetSessionTimeoutResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraPingService.ResetSessionTimeoutResponseBody Body;
        
        public ResetSessionTimeoutResponse() {
        }
        
        public ResetSessionTimeoutResponse(ObraTra.Client.Framework.ObraTraPingService.ResetSessionTimeoutResponseBody Body) {
            this.Body = Body;
        }
    }

    /// <summary>
    /// Holds only the status code, since this operation has no output parameter.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class ResetSessionTimeoutResponseBody {
        
        /// <summary>
        /// Always written, even at its default value, for the same reason as
        /// GetCurrentStatusResult.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Framework.ObraTraPingService.ConfigServiceStatusCode ResetSessionTimeoutResult;
        
        public ResetSessionTimeoutResponseBody() {
        }
        
        /// <summary>
        /// Sets the status code.
        /// </summary>
        public ResetSessionTimeoutResponseBody(ObraTra.Client.Framework.ObraTraPingService.ConfigServiceStatusCode ResetSessionTimeoutResult) {
            this.ResetSessionTimeoutResult = ResetSessionTimeoutResult;
        }
    }

    /// <summary>
    /// Result of an asynchronous GetCurrentStatus call, as handed to its completion event.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GetCurrentStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Slot 0 holds resp and slot 1 the status code. The status code comes second even though
        /// it is the operation's return value.
        /// </summary>
        private object[] results;
        
        public GetCurrentStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// RaiseExceptionIfNecessary throws if the call failed or was cancelled, so check Error and
        /// Cancelled before reading this property.
        /// </summary>
        public ObraTra.Client.Framework.ObraTraPingService.CSR resp {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraPingService.CSR)(this.results[0]));
            }
        }
        
        /// <summary>
        /// Read from slot 1. Swapping the slots when packing the array makes this cast throw.
        /// </summary>
        public ObraTra.Client.Framework.ObraTraPingService.ConfigServiceStatusCode Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraPingService.ConfigServiceStatusCode)(this.results[1]));
            }
        }
    }

    /// <summary>
    /// Result of an asynchronous ResetSessionTimeout call.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ResetSessionTimeoutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds a single slot, because the operation returns only its status code.
        /// </summary>
        private object[] results;
        
        public ResetSessionTimeoutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws on failure or cancellation, just as the GetCurrentStatus args do.
        /// </summary>
        public ObraTra.Client.Framework.ObraTraPingService.ConfigServiceStatusCode Result {
            get {
                base.RaiseExceptionIfNecessary();
                // Here the status code sits in slot 0, unlike in
                // GetCurrentStatusCompletedEventArgs.
                return ((ObraTra.Client.Framework.ObraTraPingService.ConfigServiceStatusCode)(this.results[0]));
            }
        }
    }
}
