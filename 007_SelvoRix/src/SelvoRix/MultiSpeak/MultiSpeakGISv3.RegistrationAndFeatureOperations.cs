/*
 * Client calls for MultiSpeak 3.0 GIS operations, sent as SOAP requests through the
 * SoapHttpClientProtocol base class. Operations are offered as a blocking call, a Begin/End pair,
 * an event-based Async pair, or a subset of these. Each variant passes the same operation name
 * string, which must match the attributed blocking method so the base class can find its SOAP
 * action, namespaces and header binding. Arguments travel in an object array in parameter order,
 * and the first element of the reply array is cast to the declared return type. Event-based calls
 * share one lazily created SendOrPostCallback per operation, and every call reads and rewrites the
 * instance's MultiSpeakMsgHeaderValue member.
 */
namespace SelvoRix.MultiSpeak {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Passes a null userState, so the completion event carries null in UserState and this call
        /// cannot be told apart from other pending calls that also used null.
        /// </summary>
        public void UnregisterForServiceAsync(string registrationID) {
            this.UnregisterForServiceAsync(registrationID, null);
        }
        
        /// <summary>
        /// userState is stored by the base class and handed back unchanged in the completion
        /// arguments; it is also the key that CancelAsync(userState) uses to find the pending call.
        /// </summary>
        public void UnregisterForServiceAsync(string registrationID, object userState) {
            // The callback delegate is built only on the first event-based call and then reused,
            // so repeated calls do not allocate a new delegate each time.
            if ((this.UnregisterForServiceOperationCompleted == null)) {
                this.UnregisterForServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnregisterForServiceOperationCompleted);
            }
            // Returns at once; the base class captures the caller's synchronization context here
            // and later posts the completion callback to it, so a UI caller gets the event back on
            // its own thread.
            this.InvokeAsync("UnregisterForService", new object[] {
                        registrationID}, this.UnregisterForServiceOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the context captured when the call started, with arg holding the result array,
        /// any error, the cancel flag and the caller's userState.
        /// </summary>
        private void OnUnregisterForServiceOperationCompleted(object arg) {
            // With no subscriber attached, the finished result, including any error, is silently
            // dropped.
            if ((this.UnregisterForServiceCompleted != null)) {
                // The base class always posts InvokeCompletedEventArgs to callbacks it registers
                // through InvokeAsync, so this cast matches what arrives.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied into an operation-specific
                // args type so subscribers get the reply through that type.
                this.UnregisterForServiceCompleted(this, new UnregisterForServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action URI becomes the SOAPAction of the request, and literal wrapped style puts
        /// each parameter as a child element of a wrapper element named after the method in the
        /// given namespace. The InOut header binding means the MultiSpeakMsgHeaderValue member is
        /// written into the outgoing envelope and replaced by the header that comes back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetRegistrationInfoByID", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public registrationInfo GetRegistrationInfoByID(string registrationID) {
            // Blocks the calling thread until the reply arrives; SOAP faults and transport
            // failures are thrown here to the caller instead of being returned in the array.
            object[] results = this.Invoke("GetRegistrationInfoByID", new object[] {
                        registrationID});
            // For a wrapped reply, element zero of the result array holds the method's return
            // value, and any out parameters would follow it.
            return ((registrationInfo)(results[0]));
        }
        
        /// <summary>
        /// The callback, if given, runs when the reply arrives on a thread chosen by the base
        /// class, not on the caller's context; the returned IAsyncResult must later be passed to
        /// EndGetRegistrationInfoByID.
        /// </summary>
        public System.IAsyncResult BeginGetRegistrationInfoByID(string registrationID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRegistrationInfoByID", new object[] {
                        registrationID}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call has not finished yet and rethrows any fault or transport
        /// error that the request hit.
        /// </summary>
        public registrationInfo EndGetRegistrationInfoByID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((registrationInfo)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload; the null userState means the completion event cannot be matched to
        /// this particular call by state.
        /// </summary>
        public void GetRegistrationInfoByIDAsync(string registrationID) {
            this.GetRegistrationInfoByIDAsync(registrationID, null);
        }
        
        /// <summary>
        /// Result delivery goes through OnGetRegistrationInfoByIDOperationCompleted, which raises
        /// GetRegistrationInfoByIDCompleted.
        /// </summary>
        public void GetRegistrationInfoByIDAsync(string registrationID, object userState) {
            // Built once per proxy instance and then reused by all later
            // GetRegistrationInfoByIDAsync calls.
            if ((this.GetRegistrationInfoByIDOperationCompleted == null)) {
                this.GetRegistrationInfoByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRegistrationInfoByIDOperationCompleted);
            }
            // The one-element array matches the single registrationID parameter of the attributed
            // method named in the first argument.
            this.InvokeAsync("GetRegistrationInfoByID", new object[] {
                        registrationID}, this.GetRegistrationInfoByIDOperationCompleted, userState);
        }
        
        /// <summary>
        /// The completion args wrap the raw results, so reading the registration info happens in
        /// the subscriber, not here.
        /// </summary>
        private void OnGetRegistrationInfoByIDOperationCompleted(object arg) {
            // If nobody subscribed before the reply arrived, the reply is discarded without being
            // read.
            if ((this.GetRegistrationInfoByIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The sender passed is this proxy, so a handler shared by several proxies can tell
                // which one finished.
                this.GetRegistrationInfoByIDCompleted(this, new GetRegistrationInfoByIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This operation takes no parameters, so the wrapped request element is sent empty apart
        /// from the MultiSpeak header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetPublishMethods", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public string[] GetPublishMethods() {
            // An empty array, not null, is passed because the base class pairs each array slot
            // with a parameter of the attributed method.
            object[] results = this.Invoke("GetPublishMethods", new object[0]);
            // The reply's first element is deserialized as a string array and cast directly, with
            // no copy or filtering.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Only the callback and asyncState are needed because the operation has no input values.
        /// </summary>
        public System.IAsyncResult BeginGetPublishMethods(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPublishMethods", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetPublishMethods; EndInvoke rethrows any
        /// failure of that call.
        /// </summary>
        public string[] EndGetPublishMethods(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetPublishMethodsAsync() {
            this.GetPublishMethodsAsync(null);
        }
        
        /// <summary>
        /// The base class keeps userState with the pending call and hands it back in the completion
        /// args.
        /// </summary>
        public void GetPublishMethodsAsync(object userState) {
            // Lazy creation: the callback field stays null until the first event-based call to
            // this operation.
            if ((this.GetPublishMethodsOperationCompleted == null)) {
                this.GetPublishMethodsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublishMethodsOperationCompleted);
            }
            // The same empty argument array as the blocking call; the shared operation name ties
            // it to the attributed GetPublishMethods.
            this.InvokeAsync("GetPublishMethods", new object[0], this.GetPublishMethodsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Invoked through the delegate created above, on the context captured when
        /// GetPublishMethodsAsync was called.
        /// </summary>
        private void OnGetPublishMethodsOperationCompleted(object arg) {
            // Without a subscriber to GetPublishMethodsCompleted the result is not surfaced
            // anywhere.
            if ((this.GetPublishMethodsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes all four completion fields through so subscribers can check Error and
                // Cancelled before reading the result.
                this.GetPublishMethodsCompleted(this, new GetPublishMethodsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same parameterless shape as GetPublishMethods, but bound to the GetFeatureTypes SOAP
        /// action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetFeatureTypes", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public string[] GetFeatureTypes() {
            // Blocks until the service answers; any fault surfaces as an exception from this call.
            object[] results = this.Invoke("GetFeatureTypes", new object[0]);
            // The string array returned is element zero of the reply, cast to the declared type.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of the pattern; pair it with EndGetFeatureTypes on the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetFeatureTypes(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFeatureTypes", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Waits for completion if needed and rethrows errors raised while the request was in
        /// flight.
        /// </summary>
        public string[] EndGetFeatureTypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void GetFeatureTypesAsync() {
            this.GetFeatureTypesAsync(null);
        }
        
        /// <summary>
        /// Completion is reported through GetFeatureTypesCompleted via the private handler below.
        /// </summary>
        public void GetFeatureTypesAsync(object userState) {
            // Created on the first call only, then shared by every later GetFeatureTypesAsync call
            // on this instance.
            if ((this.GetFeatureTypesOperationCompleted == null)) {
                this.GetFeatureTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFeatureTypesOperationCompleted);
            }
            // Returns immediately; the reply is handed to the callback registered above.
            this.InvokeAsync("GetFeatureTypes", new object[0], this.GetFeatureTypesOperationCompleted, userState);
        }
        
        private void OnGetFeatureTypesOperationCompleted(object arg) {
            // The event is checked before unpacking, so with no subscriber nothing else happens.
            if ((this.GetFeatureTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw reply in GetFeatureTypesCompletedEventArgs for the subscriber.
                this.GetFeatureTypesCompleted(this, new GetFeatureTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two string parameters are sent as child elements in declaration order: previousSessionID
        /// first, then lastReceived.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetModifiedFeatures", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetModifiedFeatures(string previousSessionID, string lastReceived) {
            // Array order must match the attributed method's parameter order; swapping the two
            // entries would send each value under the other element name.
            object[] results = this.Invoke("GetModifiedFeatures", new object[] {
                        previousSessionID,
                        lastReceived});
            // The whole reply is deserialized into one MultiSpeak object and returned as is.
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Same two arguments in the same order as the blocking call, followed by the APM callback
        /// and state.
        /// </summary>
        public System.IAsyncResult BeginGetModifiedFeatures(string previousSessionID, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetModifiedFeatures", new object[] {
                        previousSessionID,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Pair with the IAsyncResult from BeginGetModifiedFeatures; any failure is rethrown here.
        /// </summary>
        public MultiSpeak EndGetModifiedFeatures(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards both values unchanged and adds a null userState.
        /// </summary>
        public void GetModifiedFeaturesAsync(string previousSessionID, string lastReceived) {
            this.GetModifiedFeaturesAsync(previousSessionID, lastReceived, null);
        }
        
        /// <summary>
        /// userState is kept with the pending call and returned unchanged in
        /// GetModifiedFeaturesCompletedEventArgs.
        /// </summary>
        public void GetModifiedFeaturesAsync(string previousSessionID, string lastReceived, object userState) {
            // The shared callback is created the first time this operation is started
            // asynchronously.
            if ((this.GetModifiedFeaturesOperationCompleted == null)) {
                this.GetModifiedFeaturesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetModifiedFeaturesOperationCompleted);
            }
            // The argument order is the same as the blocking call so both variants serialize
            // identically.
            this.InvokeAsync("GetModifiedFeatures", new object[] {
                        previousSessionID,
                        lastReceived}, this.GetModifiedFeaturesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion posted by the base class for GetModifiedFeatures requests.
        /// </summary>
        private void OnGetModifiedFeaturesOperationCompleted(object arg) {
            // No subscriber means the MultiSpeak reply is dropped.
            if ((this.GetModifiedFeaturesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The subscriber reads the result from the args; this handler does not touch the
                // returned object.
                this.GetModifiedFeaturesCompleted(this, new GetModifiedFeaturesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Four single-precision bounds followed by lastReceived form the wrapped request body in
        /// this order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetFeaturesByBounds", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetFeaturesByBounds(float xMin, float xMax, float yMin, float yMax, string lastReceived) {
            // The floats are boxed into the array in order; for xMin 10, xMax 20, yMin 5, yMax 15
            // the array is {10f, 20f, 5f, 15f, lastReceived}. Nothing here checks that a minimum
            // is below its maximum, so the values go out exactly as given.
            object[] results = this.Invoke("GetFeaturesByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived});
            // The reply's MultiSpeak object is cast from element zero.
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Same five arguments in the same order as GetFeaturesByBounds, plus callback and state.
        /// </summary>
        public System.IAsyncResult BeginGetFeaturesByBounds(float xMin, float xMax, float yMin, float yMax, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFeaturesByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the Begin call finishes and rethrows its error, if any.
        /// </summary>
        public MultiSpeak EndGetFeaturesByBounds(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload; the five bounds and lastReceived pass straight through.
        /// </summary>
        public void GetFeaturesByBoundsAsync(float xMin, float xMax, float yMin, float yMax, string lastReceived) {
            this.GetFeaturesByBoundsAsync(xMin, xMax, yMin, yMax, lastReceived, null);
        }
        
        /// <summary>
        /// Completion goes to GetFeaturesByBoundsCompleted through the private handler below.
        /// </summary>
        public void GetFeaturesByBoundsAsync(float xMin, float xMax, float yMin, float yMax, string lastReceived, object userState) {
            // First async call to this operation creates the callback; later calls reuse it.
            if ((this.GetFeaturesByBoundsOperationCompleted == null)) {
                this.GetFeaturesByBoundsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFeaturesByBoundsOperationCompleted);
            }
            // The argument array mirrors the blocking call so the request element order matches
            // the attributed method.
            this.InvokeAsync("GetFeaturesByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived}, this.GetFeaturesByBoundsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the context captured when GetFeaturesByBoundsAsync was called.
        /// </summary>
        private void OnGetFeaturesByBoundsOperationCompleted(object arg) {
            // With no subscriber the bounds query result is dropped.
            if ((this.GetFeaturesByBoundsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes results, error, cancel flag and userState into the operation's own args
                // type.
                this.GetFeaturesByBoundsCompleted(this, new GetFeaturesByBoundsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends featureType and lastReceived as wrapped child elements in that order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetFeaturesByType", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetFeaturesByType(string featureType, string lastReceived) {
            // featureType must be first in the array to line up with the first parameter of the
            // attributed method.
            object[] results = this.Invoke("GetFeaturesByType", new object[] {
                        featureType,
                        lastReceived});
            // Element zero of the reply is the MultiSpeak object, cast without checks.
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Begin variant with the same two leading arguments as the blocking call.
        /// </summary>
        public System.IAsyncResult BeginGetFeaturesByType(string featureType, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFeaturesByType", new object[] {
                        featureType,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call started by BeginGetFeaturesByType; errors are rethrown here.
        /// </summary>
        public MultiSpeak EndGetFeaturesByType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetFeaturesByTypeAsync(string featureType, string lastReceived) {
            this.GetFeaturesByTypeAsync(featureType, lastReceived, null);
        }
        
        /// <summary>
        /// The private handler raises GetFeaturesByTypeCompleted when the reply arrives.
        /// </summary>
        public void GetFeaturesByTypeAsync(string featureType, string lastReceived, object userState) {
            // Lazily builds the callback once per proxy instance.
            if ((this.GetFeaturesByTypeOperationCompleted == null)) {
                this.GetFeaturesByTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFeaturesByTypeOperationCompleted);
            }
            // Starts the request without blocking; order of the two values matches the sync
            // method.
            this.InvokeAsync("GetFeaturesByType", new object[] {
                        featureType,
                        lastReceived}, this.GetFeaturesByTypeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Unpacks the base class completion arguments for GetFeaturesByType.
        /// </summary>
        private void OnGetFeaturesByTypeOperationCompleted(object arg) {
            // Nothing is raised when no handler is attached.
            if ((this.GetFeaturesByTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get the reply wrapped in GetFeaturesByTypeCompletedEventArgs.
                this.GetFeaturesByTypeCompleted(this, new GetFeaturesByTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Combines a feature type with the four bounds; six wrapped child elements are sent in
        /// declaration order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetFeaturesByTypeAndBounds", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetFeaturesByTypeAndBounds(string featureType, float xMin, float xMax, float yMin, float yMax, string lastReceived) {
            // For featureType "pole" with bounds 0, 100, 0, 50 the array is {"pole", 0f, 100f, 0f,
            // 50f, lastReceived}; moving any entry would put a value under the wrong element.
            object[] results = this.Invoke("GetFeaturesByTypeAndBounds", new object[] {
                        featureType,
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived});
            // Cast of the first reply element to MultiSpeak.
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Six operation arguments plus the APM callback and state, in the same order as the
        /// blocking call.
        /// </summary>
        public System.IAsyncResult BeginGetFeaturesByTypeAndBounds(string featureType, float xMin, float xMax, float yMin, float yMax, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFeaturesByTypeAndBounds", new object[] {
                        featureType,
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginGetFeaturesByTypeAndBounds and rethrows any error from that request.
        /// </summary>
        public MultiSpeak EndGetFeaturesByTypeAndBounds(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards all six values and supplies a null userState.
        /// </summary>
        public void GetFeaturesByTypeAndBoundsAsync(string featureType, float xMin, float xMax, float yMin, float yMax, string lastReceived) {
            this.GetFeaturesByTypeAndBoundsAsync(featureType, xMin, xMax, yMin, yMax, lastReceived, null);
        }
        
        /// <summary>
        /// Result delivery goes through GetFeaturesByTypeAndBoundsCompleted.
        /// </summary>
        public void GetFeaturesByTypeAndBoundsAsync(string featureType, float xMin, float xMax, float yMin, float yMax, string lastReceived, object userState) {
            // Callback created on first use and reused afterwards.
            if ((this.GetFeaturesByTypeAndBoundsOperationCompleted == null)) {
                this.GetFeaturesByTypeAndBoundsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFeaturesByTypeAndBoundsOperationCompleted);
            }
            // The array order must match the sync method's parameters, featureType first and
            // lastReceived last.
            this.InvokeAsync("GetFeaturesByTypeAndBounds", new object[] {
                        featureType,
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived}, this.GetFeaturesByTypeAndBoundsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the posted completion for the type-and-bounds query.
        /// </summary>
        private void OnGetFeaturesByTypeAndBoundsOperationCompleted(object arg) {
            // If no handler is attached the reply is ignored.
            if ((this.GetFeaturesByTypeAndBoundsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the four completion fields into
                // GetFeaturesByTypeAndBoundsCompletedEventArgs.
                this.GetFeaturesByTypeAndBoundsCompleted(this, new GetFeaturesByTypeAndBoundsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two strings, featureType then objectID, are sent as the wrapped request body.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetFeatureByTypeAndObjectID", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetFeatureByTypeAndObjectID(string featureType, string objectID) {
            // featureType goes first and objectID second, matching the attributed method's
            // parameters.
            object[] results = this.Invoke("GetFeatureByTypeAndObjectID", new object[] {
                        featureType,
                        objectID});
            // Even a single-object lookup returns the full MultiSpeak container taken from element
            // zero.
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Begin variant; pass the returned IAsyncResult to EndGetFeatureByTypeAndObjectID.
        /// </summary>
        public System.IAsyncResult BeginGetFeatureByTypeAndObjectID(string featureType, string objectID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFeatureByTypeAndObjectID", new object[] {
                        featureType,
                        objectID}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the Begin call to finish and rethrows any fault it raised.
        /// </summary>
        public MultiSpeak EndGetFeatureByTypeAndObjectID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void GetFeatureByTypeAndObjectIDAsync(string featureType, string objectID) {
            this.GetFeatureByTypeAndObjectIDAsync(featureType, objectID, null);
        }
        
        /// <summary>
        /// Completion arrives through GetFeatureByTypeAndObjectIDCompleted via the private handler.
        /// </summary>
        public void GetFeatureByTypeAndObjectIDAsync(string featureType, string objectID, object userState) {
            // The callback is built once, on the first async lookup.
            if ((this.GetFeatureByTypeAndObjectIDOperationCompleted == null)) {
                this.GetFeatureByTypeAndObjectIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFeatureByTypeAndObjectIDOperationCompleted);
            }
            // Same argument order as the blocking call.
            this.InvokeAsync("GetFeatureByTypeAndObjectID", new object[] {
                        featureType,
                        objectID}, this.GetFeatureByTypeAndObjectIDOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the context captured when the async lookup started.
        /// </summary>
        private void OnGetFeatureByTypeAndObjectIDOperationCompleted(object arg) {
            // Without a subscriber the lookup result is dropped.
            if ((this.GetFeatureByTypeAndObjectIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the reply for the subscriber together with error, cancel flag and
                // userState.
                this.GetFeatureByTypeAndObjectIDCompleted(this, new GetFeatureByTypeAndObjectIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// One string parameter, lastReceived, sent as the only child of the wrapped request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetAllBackgroundGraphics", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public backgroundGraphics[] GetAllBackgroundGraphics(string lastReceived) {
            // The single-element array lines up with the lastReceived parameter.
            object[] results = this.Invoke("GetAllBackgroundGraphics", new object[] {
                        lastReceived});
            // The reply's first element is cast to an array of backgroundGraphics.
            return ((backgroundGraphics[])(results[0]));
        }
        
        /// <summary>
        /// Begin variant; callback and state follow lastReceived.
        /// </summary>
        public System.IAsyncResult BeginGetAllBackgroundGraphics(string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllBackgroundGraphics", new object[] {
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the Begin call and rethrows its error, if any.
        /// </summary>
        public backgroundGraphics[] EndGetAllBackgroundGraphics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((backgroundGraphics[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetAllBackgroundGraphicsAsync(string lastReceived) {
            this.GetAllBackgroundGraphicsAsync(lastReceived, null);
        }
        
        /// <summary>
        /// Completion is raised on the getAllBackgroundGraphicsCompleted member by the handler
        /// below.
        /// </summary>
        public void GetAllBackgroundGraphicsAsync(string lastReceived, object userState) {
            // Created lazily on the first async request for this operation.
            if ((this.GetAllBackgroundGraphicsOperationCompleted == null)) {
                this.GetAllBackgroundGraphicsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllBackgroundGraphicsOperationCompleted);
            }
            // Non-blocking; the reply goes to the shared callback.
            this.InvokeAsync("GetAllBackgroundGraphics", new object[] {
                        lastReceived}, this.GetAllBackgroundGraphicsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion for GetAllBackgroundGraphics.
        /// </summary>
        private void OnGetAllBackgroundGraphicsOperationCompleted(object arg) {
            // Tests the lowercase getAllBackgroundGraphicsCompleted member, so subscribers must
            // attach to that member for this result to reach them.
            if ((this.getAllBackgroundGraphicsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises that same lowercase member with the wrapped completion data.
                this.getAllBackgroundGraphicsCompleted(this, new GetAllBackgroundGraphicsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// previousSessionID and lastReceived are sent in that order as the wrapped body.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetModifiedBackgroundGraphics", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public backgroundGraphics[] GetModifiedBackgroundGraphics(string previousSessionID, string lastReceived) {
            // Array order must match the attributed method: previousSessionID first, lastReceived
            // second.
            object[] results = this.Invoke("GetModifiedBackgroundGraphics", new object[] {
                        previousSessionID,
                        lastReceived});
            // Cast of element zero to an array of backgroundGraphics.
            return ((backgroundGraphics[])(results[0]));
        }
        
        /// <summary>
        /// Begin variant with both strings in the same order as the blocking call.
        /// </summary>
        public System.IAsyncResult BeginGetModifiedBackgroundGraphics(string previousSessionID, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetModifiedBackgroundGraphics", new object[] {
                        previousSessionID,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the call from BeginGetModifiedBackgroundGraphics, rethrowing failures.
        /// </summary>
        public backgroundGraphics[] EndGetModifiedBackgroundGraphics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((backgroundGraphics[])(results[0]));
        }
        
        /// <summary>
        /// Forwards both strings with a null userState.
        /// </summary>
        public void GetModifiedBackgroundGraphicsAsync(string previousSessionID, string lastReceived) {
            this.GetModifiedBackgroundGraphicsAsync(previousSessionID, lastReceived, null);
        }
        
        /// <summary>
        /// Completion is raised on getModifiedBackgroundGraphicsCompleted.
        /// </summary>
        public void GetModifiedBackgroundGraphicsAsync(string previousSessionID, string lastReceived, object userState) {
            // First async call creates the callback; later calls reuse it.
            if ((this.GetModifiedBackgroundGraphicsOperationCompleted == null)) {
                this.GetModifiedBackgroundGraphicsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetModifiedBackgroundGraphicsOperationCompleted);
            }
            // Same two values in the same order as the blocking call.
            this.InvokeAsync("GetModifiedBackgroundGraphics", new object[] {
                        previousSessionID,
                        lastReceived}, this.GetModifiedBackgroundGraphicsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the captured context when the reply arrives.
        /// </summary>
        private void OnGetModifiedBackgroundGraphicsOperationCompleted(object arg) {
            // Checks the lowercase getModifiedBackgroundGraphicsCompleted member; a handler on any
            // other member will not receive this result.
            if ((this.getModifiedBackgroundGraphicsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises that member with the operation's own completion args.
                this.getModifiedBackgroundGraphicsCompleted(this, new GetModifiedBackgroundGraphicsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Single lastReceived parameter in the wrapped request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetAllSpatialFeatureGroups", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public spatialFeatureGroup[] GetAllSpatialFeatureGroups(string lastReceived) {
            // One-element argument array matching lastReceived.
            object[] results = this.Invoke("GetAllSpatialFeatureGroups", new object[] {
                        lastReceived});
            // The reply's first element is cast to an array of spatialFeatureGroup.
            return ((spatialFeatureGroup[])(results[0]));
        }
        
        /// <summary>
        /// Begin variant; hand the result to EndGetAllSpatialFeatureGroups.
        /// </summary>
        public System.IAsyncResult BeginGetAllSpatialFeatureGroups(string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllSpatialFeatureGroups", new object[] {
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits if needed and rethrows any error from the request.
        /// </summary>
        public spatialFeatureGroup[] EndGetAllSpatialFeatureGroups(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((spatialFeatureGroup[])(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void GetAllSpatialFeatureGroupsAsync(string lastReceived) {
            this.GetAllSpatialFeatureGroupsAsync(lastReceived, null);
        }
        
        /// <summary>
        /// Results come back through the lowercase getAllSpatialFeatureGroupsCompleted member.
        /// </summary>
        public void GetAllSpatialFeatureGroupsAsync(string lastReceived, object userState) {
            // The callback is created once per proxy instance.
            if ((this.GetAllSpatialFeatureGroupsOperationCompleted == null)) {
                this.GetAllSpatialFeatureGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllSpatialFeatureGroupsOperationCompleted);
            }
            // Starts the request and returns without waiting.
            this.InvokeAsync("GetAllSpatialFeatureGroups", new object[] {
                        lastReceived}, this.GetAllSpatialFeatureGroupsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Unpacks the completion for GetAllSpatialFeatureGroups.
        /// </summary>
        private void OnGetAllSpatialFeatureGroupsOperationCompleted(object arg) {
            // Only the lowercase getAllSpatialFeatureGroupsCompleted member is tested; without a
            // handler there, the reply is dropped.
            if ((this.getAllSpatialFeatureGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises it with the wrapped results, error, cancel flag and userState.
                this.getAllSpatialFeatureGroupsCompleted(this, new GetAllSpatialFeatureGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// previousSessionID then lastReceived form the wrapped body.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetModifiedSpatialFeatureGroups", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public spatialFeatureGroup[] GetModifiedSpatialFeatureGroups(string previousSessionID, string lastReceived) {
            // The two strings keep the parameter order of the attributed method.
            object[] results = this.Invoke("GetModifiedSpatialFeatureGroups", new object[] {
                        previousSessionID,
                        lastReceived});
            // Cast of element zero to an array of spatialFeatureGroup.
            return ((spatialFeatureGroup[])(results[0]));
        }
        
        /// <summary>
        /// Begin variant with the same argument order.
        /// </summary>
        public System.IAsyncResult BeginGetModifiedSpatialFeatureGroups(string previousSessionID, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetModifiedSpatialFeatureGroups", new object[] {
                        previousSessionID,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the Begin call and rethrows its failure, if any.
        /// </summary>
        public spatialFeatureGroup[] EndGetModifiedSpatialFeatureGroups(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((spatialFeatureGroup[])(results[0]));
        }
        
        /// <summary>
        /// Forwards both strings with a null userState.
        /// </summary>
        public void GetModifiedSpatialFeatureGroupsAsync(string previousSessionID, string lastReceived) {
            this.GetModifiedSpatialFeatureGroupsAsync(previousSessionID, lastReceived, null);
        }
        
        /// <summary>
        /// Completion is raised on getModifiedSpatialFeatureGroupsCompleted.
        /// </summary>
        public void GetModifiedSpatialFeatureGroupsAsync(string previousSessionID, string lastReceived, object userState) {
            // Lazily creates the shared callback on first use.
            if ((this.GetModifiedSpatialFeatureGroupsOperationCompleted == null)) {
                this.GetModifiedSpatialFeatureGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetModifiedSpatialFeatureGroupsOperationCompleted);
            }
            // Same argument order as the blocking call.
            this.InvokeAsync("GetModifiedSpatialFeatureGroups", new object[] {
                        previousSessionID,
                        lastReceived}, this.GetModifiedSpatialFeatureGroupsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the context captured at the start of the async call.
        /// </summary>
        private void OnGetModifiedSpatialFeatureGroupsOperationCompleted(object arg) {
            // Tests the lowercase getModifiedSpatialFeatureGroupsCompleted member before
            // unpacking.
            if ((this.getModifiedSpatialFeatureGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises it with the operation's completion args.
                this.getModifiedSpatialFeatureGroupsCompleted(this, new GetModifiedSpatialFeatureGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Four float bounds then lastReceived form the wrapped body, the same shape as
        /// GetFeaturesByBounds but returning background graphics.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetBackgroundGraphicsByBounds", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public backgroundGraphics[] GetBackgroundGraphicsByBounds(float xMin, float xMax, float yMin, float yMax, string lastReceived) {
            // For bounds 1, 2, 3, 4 the array is {1f, 2f, 3f, 4f, lastReceived}; the order follows
            // xMin, xMax, yMin, yMax and is not checked here.
            object[] results = this.Invoke("GetBackgroundGraphicsByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived});
            // Cast of element zero to an array of backgroundGraphics.
            return ((backgroundGraphics[])(results[0]));
        }
        
        /// <summary>
        /// Begin variant; the returned IAsyncResult goes to EndGetBackgroundGraphicsByBounds.
        /// </summary>
        public System.IAsyncResult BeginGetBackgroundGraphicsByBounds(float xMin, float xMax, float yMin, float yMax, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBackgroundGraphicsByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the request started by BeginGetBackgroundGraphicsByBounds to finish.
        /// </summary>
        public backgroundGraphics[] EndGetBackgroundGraphicsByBounds(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any SOAP fault or transport error from the request before a
            // result is read.
            object[] results = this.EndInvoke(asyncResult);
            // The first reply element holds the backgroundGraphics array, cast to the declared
            // type.
            return ((backgroundGraphics[])(results[0]));
        }
    }
}
