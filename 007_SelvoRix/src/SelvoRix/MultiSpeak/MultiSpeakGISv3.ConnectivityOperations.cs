#pragma warning disable 1591

namespace SelvoRix.MultiSpeak {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Overload without userState that forwards null. The completion event then reports null in
        /// UserState, so callers cannot tell apart overlapping calls started this way by that
        /// value.
        /// </summary>
        public void GetBackgroundGraphicsByBoundsAsync(float xMin, float xMax, float yMin, float yMax, string lastReceived) {
            this.GetBackgroundGraphicsByBoundsAsync(xMin, xMax, yMin, yMax, lastReceived, null);
        }
        
        /// <summary>
        /// Returns at once without blocking the caller. The outcome arrives later through the
        /// completion event rather than as a return value, and userState is carried through to that
        /// event unchanged.
        /// </summary>
        public void GetBackgroundGraphicsByBoundsAsync(float xMin, float xMax, float yMin, float yMax, string lastReceived, object userState) {
            // The callback delegate is built on first use and kept in a field, so every later call
            // reuses it instead of allocating a new delegate.
            if ((this.GetBackgroundGraphicsByBoundsOperationCompleted == null)) {
                this.GetBackgroundGraphicsByBoundsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBackgroundGraphicsByBoundsOperationCompleted);
            }
            // InvokeAsync resolves the operation by this name string against the attributed method
            // of the same name in this class, so the two must match exactly. The five values are
            // serialized by position, xMin first and lastReceived last. The completion is posted
            // back through the asynchronous operation captured at start, which returns it to the
            // caller's synchronization context, such as a UI thread, when one exists.
            this.InvokeAsync("GetBackgroundGraphicsByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived}, this.GetBackgroundGraphicsByBoundsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the queued request ends, whether it succeeded, failed or was cancelled. It
        /// turns the untyped completion data into the typed event arguments that subscribers read.
        /// </summary>
        private void OnGetBackgroundGraphicsByBoundsOperationCompleted(object arg) {
            // With no subscriber the completion is dropped, including any Error it carries, and
            // nothing else reports that failure.
            if ((this.getBackgroundGraphicsByBoundsCompleted != null)) {
                // InvokeAsync hands its callback an InvokeCompletedEventArgs, so this cast matches
                // the callback registered above.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array is passed whole rather than indexed here, so this handler
                // never reads a result slot when the call failed or was cancelled.
                this.getBackgroundGraphicsByBoundsCompleted(this, new GetBackgroundGraphicsByBoundsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binds the operation to its SOAPAction URI and to the version 3.0 namespace for both
        /// request and response. Literal use with Wrapped style puts the parameters as child
        /// elements inside one wrapper element named after the operation and reads the return value
        /// from the matching response wrapper. The InOut header attribute sends the
        /// MultiSpeakMsgHeaderValue member with the request and overwrites it with the header that
        /// comes back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetSpatialFeatureGroupsByBounds", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public spatialFeatureGroup[] GetSpatialFeatureGroupsByBounds(float xMin, float xMax, float yMin, float yMax, string lastReceived) {
            // Blocks the calling thread until the response arrives or the request fails. A SOAP
            // fault from the service surfaces as a SoapException rather than as a return value.
            // The array must list the arguments in the same order as this method declares them.
            object[] results = this.Invoke("GetSpatialFeatureGroupsByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived});
            // Element 0 of the results holds the return value, because this method has no out or
            // ref parameters. For example, bounds 0, 100, 0, 50 with lastReceived null are sent as
            // the array {0f, 100f, 0f, 50f, null}, and the deserialized response is cast to
            // spatialFeatureGroup[].
            return ((spatialFeatureGroup[])(results[0]));
        }
        
        /// <summary>
        /// Starts the same request in the Begin/End pattern. The callback runs when the request
        /// finishes, and asyncState comes back through the returned IAsyncResult. Pair each Begin
        /// call with an End call, which is where the result or any error is collected.
        /// </summary>
        public System.IAsyncResult BeginGetSpatialFeatureGroupsByBounds(float xMin, float xMax, float yMin, float yMax, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSpatialFeatureGroupsByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits if the request is still running, then unpacks the array. Errors raised during the
        /// request are thrown here rather than from Begin. Pass the IAsyncResult that
        /// BeginGetSpatialFeatureGroupsByBounds returned.
        /// </summary>
        public spatialFeatureGroup[] EndGetSpatialFeatureGroupsByBounds(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((spatialFeatureGroup[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState, as the shorter overload of the bounds query did above.
        /// </summary>
        public void GetSpatialFeatureGroupsByBoundsAsync(float xMin, float xMax, float yMin, float yMax, string lastReceived) {
            this.GetSpatialFeatureGroupsByBoundsAsync(xMin, xMax, yMin, yMax, lastReceived, null);
        }
        
        /// <summary>
        /// Follows the same steps as the background graphics call: create the shared callback if it
        /// is missing, then queue the request without blocking.
        /// </summary>
        public void GetSpatialFeatureGroupsByBoundsAsync(float xMin, float xMax, float yMin, float yMax, string lastReceived, object userState) {
            // Each operation keeps its own delegate field, so a completion is always routed to the
            // handler that builds that operation's typed event arguments.
            if ((this.GetSpatialFeatureGroupsByBoundsOperationCompleted == null)) {
                this.GetSpatialFeatureGroupsByBoundsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSpatialFeatureGroupsByBoundsOperationCompleted);
            }
            // The name here is the attributed synchronous method above, whose SOAP metadata the
            // queued request reuses. A typo would only show up at run time.
            this.InvokeAsync("GetSpatialFeatureGroupsByBounds", new object[] {
                        xMin,
                        xMax,
                        yMin,
                        yMax,
                        lastReceived}, this.GetSpatialFeatureGroupsByBoundsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the completion to getSpatialFeatureGroupsByBoundsCompleted, wrapping the
        /// result, error, cancel flag and user state.
        /// </summary>
        private void OnGetSpatialFeatureGroupsByBoundsOperationCompleted(object arg) {
            // No subscriber means the result or error is silently discarded.
            if ((this.getSpatialFeatureGroupsByBoundsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSpatialFeatureGroupsByBoundsCompleted(this, new GetSpatialFeatureGroupsByBoundsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same SOAP binding and header exchange as the bounds query, but it fetches one group
        /// chosen by its objectID. The return type is a single spatialFeatureGroup rather than an
        /// array, so the casts below must follow this signature if it ever changes.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetSpatialFeatureGroupByObjectID", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public spatialFeatureGroup GetSpatialFeatureGroupByObjectID(string objectID) {
            // Even a single argument travels inside an object array, here one element long.
            object[] results = this.Invoke("GetSpatialFeatureGroupByObjectID", new object[] {
                        objectID});
            // A single object is cast here, unlike the array casts of the bounds query.
            return ((spatialFeatureGroup)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous Begin form of the objectID lookup. It takes the same single argument,
        /// followed by the callback and the state object.
        /// </summary>
        public System.IAsyncResult BeginGetSpatialFeatureGroupByObjectID(string objectID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSpatialFeatureGroupByObjectID", new object[] {
                        objectID}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any request error and otherwise unpacks the single group from element 0.
        /// </summary>
        public spatialFeatureGroup EndGetSpatialFeatureGroupByObjectID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((spatialFeatureGroup)(results[0]));
        }
        
        /// <summary>
        /// Null userState overload of the event-based objectID lookup.
        /// </summary>
        public void GetSpatialFeatureGroupByObjectIDAsync(string objectID) {
            this.GetSpatialFeatureGroupByObjectIDAsync(objectID, null);
        }
        
        /// <summary>
        /// The lazily created callback is shared by every event-based objectID request on this
        /// proxy instance.
        /// </summary>
        public void GetSpatialFeatureGroupByObjectIDAsync(string objectID, object userState) {
            if ((this.GetSpatialFeatureGroupByObjectIDOperationCompleted == null)) {
                this.GetSpatialFeatureGroupByObjectIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSpatialFeatureGroupByObjectIDOperationCompleted);
            }
            // Queues the request. Its completion is reported through
            // OnGetSpatialFeatureGroupByObjectIDOperationCompleted.
            this.InvokeAsync("GetSpatialFeatureGroupByObjectID", new object[] {
                        objectID}, this.GetSpatialFeatureGroupByObjectIDOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion in GetSpatialFeatureGroupByObjectIDCompletedEventArgs for
        /// subscribers of the matching event.
        /// </summary>
        private void OnGetSpatialFeatureGroupByObjectIDOperationCompleted(object arg) {
            if ((this.getSpatialFeatureGroupByObjectIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSpatialFeatureGroupByObjectIDCompleted(this, new GetSpatialFeatureGroupByObjectIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Operation without parameters. Its request wrapper element has no children, and the
        /// response is read as an array of strings.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetSubstationNames", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public string[] GetSubstationNames() {
            // An empty array stands for the zero parameters of this operation. Its length must
            // equal the parameter count of this method.
            object[] results = this.Invoke("GetSubstationNames", new object[0]);
            // Element 0 is the string array returned by the service.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Begin form with no operation arguments, only the callback and the state object.
        /// </summary>
        public System.IAsyncResult BeginGetSubstationNames(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSubstationNames", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the string array or rethrows the error from the request.
        /// </summary>
        public string[] EndGetSubstationNames(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetSubstationNamesAsync() {
            this.GetSubstationNamesAsync(null);
        }
        
        /// <summary>
        /// Queues the parameterless request, creating the shared callback first if no earlier call
        /// has done so.
        /// </summary>
        public void GetSubstationNamesAsync(object userState) {
            if ((this.GetSubstationNamesOperationCompleted == null)) {
                this.GetSubstationNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSubstationNamesOperationCompleted);
            }
            // An empty argument array is used here as well, matching the synchronous form.
            this.InvokeAsync("GetSubstationNames", new object[0], this.GetSubstationNamesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getSubstationNamesCompleted with typed arguments, or drops the completion when
        /// nothing is subscribed.
        /// </summary>
        private void OnGetSubstationNamesOperationCompleted(object arg) {
            if ((this.getSubstationNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSubstationNamesCompleted(this, new GetSubstationNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a deviceType value and returns an array of strings. The XML serializer writes the
        /// enum as its XML name text, not as its integer value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetElectricalEquipment", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public string[] GetElectricalEquipment(deviceType equipmentType) {
            // The enum is boxed into the argument array, and the serializer reads its declared
            // type from this method's signature.
            object[] results = this.Invoke("GetElectricalEquipment", new object[] {
                        equipmentType});
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Begin form of the equipment query, with the enum argument followed by the callback and
        /// the state object.
        /// </summary>
        public System.IAsyncResult BeginGetElectricalEquipment(deviceType equipmentType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetElectricalEquipment", new object[] {
                        equipmentType}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any request error and otherwise returns the string array from element 0.
        /// </summary>
        public string[] EndGetElectricalEquipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetElectricalEquipmentAsync(deviceType equipmentType) {
            this.GetElectricalEquipmentAsync(equipmentType, null);
        }
        
        /// <summary>
        /// Creates the shared callback on first use, then queues the request without blocking.
        /// </summary>
        public void GetElectricalEquipmentAsync(deviceType equipmentType, object userState) {
            if ((this.GetElectricalEquipmentOperationCompleted == null)) {
                this.GetElectricalEquipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetElectricalEquipmentOperationCompleted);
            }
            // The operation name and the single enum argument match the attributed method above.
            this.InvokeAsync("GetElectricalEquipment", new object[] {
                        equipmentType}, this.GetElectricalEquipmentOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the completion to getElectricalEquipmentCompleted as
        /// GetElectricalEquipmentCompletedEventArgs.
        /// </summary>
        private void OnGetElectricalEquipmentOperationCompleted(object arg) {
            if ((this.getElectricalEquipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getElectricalEquipmentCompleted(this, new GetElectricalEquipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Connectivity query keyed by eaLoc that also sends lastReceived. Like each
        /// ...Connectivity method in this class, it returns one MultiSpeak object rather than an
        /// array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetDownlineConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetDownlineConnectivity(string eaLoc, string lastReceived) {
            // Argument order is eaLoc then lastReceived. Both are strings, so swapping them
            // compiles but sends each value under the wrong element.
            object[] results = this.Invoke("GetDownlineConnectivity", new object[] {
                        eaLoc,
                        lastReceived});
            // Casts the whole response object to MultiSpeak.
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the two strings in the same order as the synchronous call.
        /// </summary>
        public System.IAsyncResult BeginGetDownlineConnectivity(string eaLoc, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDownlineConnectivity", new object[] {
                        eaLoc,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the MultiSpeak result, or throws the error raised by the request.
        /// </summary>
        public MultiSpeak EndGetDownlineConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards both strings with a null userState.
        /// </summary>
        public void GetDownlineConnectivityAsync(string eaLoc, string lastReceived) {
            this.GetDownlineConnectivityAsync(eaLoc, lastReceived, null);
        }
        
        /// <summary>
        /// Lazily creates the callback field for this operation, then queues the request.
        /// </summary>
        public void GetDownlineConnectivityAsync(string eaLoc, string lastReceived, object userState) {
            if ((this.GetDownlineConnectivityOperationCompleted == null)) {
                this.GetDownlineConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDownlineConnectivityOperationCompleted);
            }
            // Same two-element argument array as the blocking form, in the same order.
            this.InvokeAsync("GetDownlineConnectivity", new object[] {
                        eaLoc,
                        lastReceived}, this.GetDownlineConnectivityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports the outcome through getDownlineConnectivityCompleted when a handler is attached.
        /// </summary>
        private void OnGetDownlineConnectivityOperationCompleted(object arg) {
            if ((this.getDownlineConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDownlineConnectivityCompleted(this, new GetDownlineConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the downline query, this one takes only eaLoc and no lastReceived value, so the
        /// argument array has one element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetUplineConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetUplineConnectivity(string eaLoc) {
            // Single-element argument array matching the one parameter.
            object[] results = this.Invoke("GetUplineConnectivity", new object[] {
                        eaLoc});
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Begin form that passes eaLoc only.
        /// </summary>
        public System.IAsyncResult BeginGetUplineConnectivity(string eaLoc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUplineConnectivity", new object[] {
                        eaLoc}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the MultiSpeak result, or rethrows the error.
        /// </summary>
        public MultiSpeak EndGetUplineConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetUplineConnectivityAsync(string eaLoc) {
            this.GetUplineConnectivityAsync(eaLoc, null);
        }
        
        /// <summary>
        /// Creates the callback once per proxy, then queues the request.
        /// </summary>
        public void GetUplineConnectivityAsync(string eaLoc, object userState) {
            if ((this.GetUplineConnectivityOperationCompleted == null)) {
                this.GetUplineConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUplineConnectivityOperationCompleted);
            }
            this.InvokeAsync("GetUplineConnectivity", new object[] {
                        eaLoc}, this.GetUplineConnectivityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getUplineConnectivityCompleted with typed event arguments.
        /// </summary>
        private void OnGetUplineConnectivityOperationCompleted(object arg) {
            if ((this.getUplineConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUplineConnectivityCompleted(this, new GetUplineConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same single eaLoc argument as the upline query and returns a MultiSpeak
        /// object, but names a different operation and SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetChildConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetChildConnectivity(string eaLoc) {
            // The name string selects this operation, and eaLoc is its only argument.
            object[] results = this.Invoke("GetChildConnectivity", new object[] {
                        eaLoc});
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Begin form with eaLoc, the callback and the state object.
        /// </summary>
        public System.IAsyncResult BeginGetChildConnectivity(string eaLoc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetChildConnectivity", new object[] {
                        eaLoc}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the MultiSpeak result from element 0.
        /// </summary>
        public MultiSpeak EndGetChildConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetChildConnectivityAsync(string eaLoc) {
            this.GetChildConnectivityAsync(eaLoc, null);
        }
        
        /// <summary>
        /// Uses its own callback field, separate from the other connectivity queries.
        /// </summary>
        public void GetChildConnectivityAsync(string eaLoc, object userState) {
            if ((this.GetChildConnectivityOperationCompleted == null)) {
                this.GetChildConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetChildConnectivityOperationCompleted);
            }
            this.InvokeAsync("GetChildConnectivity", new object[] {
                        eaLoc}, this.GetChildConnectivityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Builds GetChildConnectivityCompletedEventArgs for any subscriber.
        /// </summary>
        private void OnGetChildConnectivityOperationCompleted(object arg) {
            if ((this.getChildConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getChildConnectivityCompleted(this, new GetChildConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Has the same shape as the child query: one eaLoc argument and a MultiSpeak result under
        /// its own SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetParentConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetParentConnectivity(string eaLoc) {
            // Sends eaLoc as the only element of the argument array.
            object[] results = this.Invoke("GetParentConnectivity", new object[] {
                        eaLoc});
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Begin form of the parent query.
        /// </summary>
        public System.IAsyncResult BeginGetParentConnectivity(string eaLoc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetParentConnectivity", new object[] {
                        eaLoc}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the MultiSpeak result, or the error thrown by the request.
        /// </summary>
        public MultiSpeak EndGetParentConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetParentConnectivityAsync(string eaLoc) {
            this.GetParentConnectivityAsync(eaLoc, null);
        }
        
        /// <summary>
        /// Creates the shared callback if it is missing, then queues the request.
        /// </summary>
        public void GetParentConnectivityAsync(string eaLoc, object userState) {
            if ((this.GetParentConnectivityOperationCompleted == null)) {
                this.GetParentConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParentConnectivityOperationCompleted);
            }
            this.InvokeAsync("GetParentConnectivity", new object[] {
                        eaLoc}, this.GetParentConnectivityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports the completion through getParentConnectivityCompleted.
        /// </summary>
        private void OnGetParentConnectivityOperationCompleted(object arg) {
            if ((this.getParentConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getParentConnectivityCompleted(this, new GetParentConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends only lastReceived, with no eaLoc, and returns a MultiSpeak object.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetAllConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetAllConnectivity(string lastReceived) {
            // The one-element array holds lastReceived exactly as the caller passed it, null
            // included.
            object[] results = this.Invoke("GetAllConnectivity", new object[] {
                        lastReceived});
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Begin form carrying lastReceived alone.
        /// </summary>
        public System.IAsyncResult BeginGetAllConnectivity(string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllConnectivity", new object[] {
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the MultiSpeak result, or rethrows the error.
        /// </summary>
        public MultiSpeak EndGetAllConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetAllConnectivityAsync(string lastReceived) {
            this.GetAllConnectivityAsync(lastReceived, null);
        }
        
        /// <summary>
        /// Creates the callback lazily, then queues the request.
        /// </summary>
        public void GetAllConnectivityAsync(string lastReceived, object userState) {
            if ((this.GetAllConnectivityOperationCompleted == null)) {
                this.GetAllConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllConnectivityOperationCompleted);
            }
            this.InvokeAsync("GetAllConnectivity", new object[] {
                        lastReceived}, this.GetAllConnectivityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getAllConnectivityCompleted with typed arguments.
        /// </summary>
        private void OnGetAllConnectivityOperationCompleted(object arg) {
            if ((this.getAllConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllConnectivityCompleted(this, new GetAllConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends two strings, previousSessionID and then lastReceived, and returns a MultiSpeak
        /// object.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetModifiedConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public MultiSpeak GetModifiedConnectivity(string previousSessionID, string lastReceived) {
            // Order matters: previousSessionID must come first. Both arguments are strings, so a
            // swap compiles and only goes wrong on the wire.
            object[] results = this.Invoke("GetModifiedConnectivity", new object[] {
                        previousSessionID,
                        lastReceived});
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the same two strings in the same order.
        /// </summary>
        public System.IAsyncResult BeginGetModifiedConnectivity(string previousSessionID, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetModifiedConnectivity", new object[] {
                        previousSessionID,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the MultiSpeak result from element 0.
        /// </summary>
        public MultiSpeak EndGetModifiedConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiSpeak)(results[0]));
        }
        
        /// <summary>
        /// Forwards both strings with a null userState.
        /// </summary>
        public void GetModifiedConnectivityAsync(string previousSessionID, string lastReceived) {
            this.GetModifiedConnectivityAsync(previousSessionID, lastReceived, null);
        }
        
        /// <summary>
        /// Creates the shared callback once, then queues the request.
        /// </summary>
        public void GetModifiedConnectivityAsync(string previousSessionID, string lastReceived, object userState) {
            if ((this.GetModifiedConnectivityOperationCompleted == null)) {
                this.GetModifiedConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetModifiedConnectivityOperationCompleted);
            }
            // Two-element argument array, ordered as in the blocking method.
            this.InvokeAsync("GetModifiedConnectivity", new object[] {
                        previousSessionID,
                        lastReceived}, this.GetModifiedConnectivityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers GetModifiedConnectivityCompletedEventArgs to subscribers.
        /// </summary>
        private void OnGetModifiedConnectivityOperationCompleted(object arg) {
            if ((this.getModifiedConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getModifiedConnectivityCompleted(this, new GetModifiedConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same arguments as the downline connectivity query, eaLoc and lastReceived, but
        /// returns a circuitElement array instead of a MultiSpeak object.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetDownlineCircuitElements", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public circuitElement[] GetDownlineCircuitElements(string eaLoc, string lastReceived) {
            // The arguments are ordered eaLoc then lastReceived, matching the parameter list.
            object[] results = this.Invoke("GetDownlineCircuitElements", new object[] {
                        eaLoc,
                        lastReceived});
            // Element 0 is cast to circuitElement[], so the cast must stay in step with the
            // declared return type.
            return ((circuitElement[])(results[0]));
        }
        
        /// <summary>
        /// Begin form with both strings.
        /// </summary>
        public System.IAsyncResult BeginGetDownlineCircuitElements(string eaLoc, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDownlineCircuitElements", new object[] {
                        eaLoc,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the circuit element array, or rethrows the error.
        /// </summary>
        public circuitElement[] EndGetDownlineCircuitElements(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((circuitElement[])(results[0]));
        }
        
        /// <summary>
        /// Forwards both strings with a null userState.
        /// </summary>
        public void GetDownlineCircuitElementsAsync(string eaLoc, string lastReceived) {
            this.GetDownlineCircuitElementsAsync(eaLoc, lastReceived, null);
        }
        
        /// <summary>
        /// Creates the callback for this operation on first use, then queues the request.
        /// </summary>
        public void GetDownlineCircuitElementsAsync(string eaLoc, string lastReceived, object userState) {
            if ((this.GetDownlineCircuitElementsOperationCompleted == null)) {
                this.GetDownlineCircuitElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDownlineCircuitElementsOperationCompleted);
            }
            this.InvokeAsync("GetDownlineCircuitElements", new object[] {
                        eaLoc,
                        lastReceived}, this.GetDownlineCircuitElementsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getDownlineCircuitElementsCompleted with the typed result.
        /// </summary>
        private void OnGetDownlineCircuitElementsOperationCompleted(object arg) {
            if ((this.getDownlineCircuitElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDownlineCircuitElementsCompleted(this, new GetDownlineCircuitElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes eaLoc only and returns a circuitElement array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetUplineCircuitElements", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public circuitElement[] GetUplineCircuitElements(string eaLoc) {
            // One-element argument array holding eaLoc.
            object[] results = this.Invoke("GetUplineCircuitElements", new object[] {
                        eaLoc});
            return ((circuitElement[])(results[0]));
        }
        
        /// <summary>
        /// Begin form with eaLoc, the callback and the state object.
        /// </summary>
        public System.IAsyncResult BeginGetUplineCircuitElements(string eaLoc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUplineCircuitElements", new object[] {
                        eaLoc}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the circuitElement array from element 0.
        /// </summary>
        public circuitElement[] EndGetUplineCircuitElements(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((circuitElement[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetUplineCircuitElementsAsync(string eaLoc) {
            this.GetUplineCircuitElementsAsync(eaLoc, null);
        }
        
        /// <summary>
        /// Creates the shared callback lazily, then queues the request.
        /// </summary>
        public void GetUplineCircuitElementsAsync(string eaLoc, object userState) {
            if ((this.GetUplineCircuitElementsOperationCompleted == null)) {
                this.GetUplineCircuitElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUplineCircuitElementsOperationCompleted);
            }
            this.InvokeAsync("GetUplineCircuitElements", new object[] {
                        eaLoc}, this.GetUplineCircuitElementsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports the completion through getUplineCircuitElementsCompleted.
        /// </summary>
        private void OnGetUplineCircuitElementsOperationCompleted(object arg) {
            if ((this.getUplineCircuitElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUplineCircuitElementsCompleted(this, new GetUplineCircuitElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Has the same shape as the upline circuit element query: one eaLoc argument and a
        /// circuitElement array result under its own SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetChildCircuitElements", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public circuitElement[] GetChildCircuitElements(string eaLoc) {
            // Sends eaLoc as the only argument.
            object[] results = this.Invoke("GetChildCircuitElements", new object[] {
                        eaLoc});
            return ((circuitElement[])(results[0]));
        }
        
        /// <summary>
        /// Begin form of the child circuit element query.
        /// </summary>
        public System.IAsyncResult BeginGetChildCircuitElements(string eaLoc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetChildCircuitElements", new object[] {
                        eaLoc}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the circuitElement array, or rethrows the error from the request.
        /// </summary>
        public circuitElement[] EndGetChildCircuitElements(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((circuitElement[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetChildCircuitElementsAsync(string eaLoc) {
            this.GetChildCircuitElementsAsync(eaLoc, null);
        }
        
        /// <summary>
        /// Creates the callback once per proxy, then queues the request without blocking.
        /// </summary>
        public void GetChildCircuitElementsAsync(string eaLoc, object userState) {
            if ((this.GetChildCircuitElementsOperationCompleted == null)) {
                this.GetChildCircuitElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetChildCircuitElementsOperationCompleted);
            }
            // The name string must match the attributed method above, or the request cannot find
            // its metadata.
            this.InvokeAsync("GetChildCircuitElements", new object[] {
                        eaLoc}, this.GetChildCircuitElementsOperationCompleted, userState);
        }
        
        /// <summary>
        /// The last completion handler follows the same steps as the others: if a subscriber
        /// exists, it wraps the raw completion in typed arguments and raises the event.
        /// </summary>
        private void OnGetChildCircuitElementsOperationCompleted(object arg) {
            if ((this.getChildCircuitElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers read the circuit element array from
                // GetChildCircuitElementsCompletedEventArgs and should check Error and Cancelled
                // first.
                this.getChildCircuitElementsCompleted(this, new GetChildCircuitElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
