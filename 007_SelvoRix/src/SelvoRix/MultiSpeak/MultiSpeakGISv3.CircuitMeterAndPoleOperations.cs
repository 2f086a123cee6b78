namespace SelvoRix.MultiSpeak {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    
    
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Document/literal wrapped binding. Each C# parameter name becomes a child element name
        /// inside a wrapper element named after the operation in the version 3.0 namespace.
        /// Renaming eaLoc, or any parameter in this class, therefore changes the XML the server
        /// receives. The action string is sent as the SOAPAction header and has to match what the
        /// service expects.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetParentCircuitElements", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public circuitElement[] GetParentCircuitElements(string eaLoc) {
            // Invoke finds this method's serialization metadata through the C# method name given
            // as its first argument, so that string must stay equal to the method name. The
            // argument array must list values in the same order as the parameters. Because of the
            // InOut header, MultiSpeakMsgHeaderValue goes out with the request and is also read
            // back from the response into that same member.
            object[] results = this.Invoke("GetParentCircuitElements", new object[] {
                        eaLoc});
            // Element 0 of the result array holds the return value. If the response carries no
            // value, the cast passes null through instead of throwing, so callers can get null
            // rather than an empty array.
            return ((circuitElement[])(results[0]));
        }
        
        /// <summary>
        /// Returns without waiting for the response. The callback runs on whichever thread
        /// completes the request, not on the caller's synchronization context. The returned
        /// IAsyncResult must later be handed to EndGetParentCircuitElements to obtain the result.
        /// </summary>
        public System.IAsyncResult BeginGetParentCircuitElements(string eaLoc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetParentCircuitElements", new object[] {
                        eaLoc}, callback, asyncState);
        }
        
        public circuitElement[] EndGetParentCircuitElements(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any SOAP fault or transport error from the request, so failures
            // surface here rather than at Begin.
            object[] results = this.EndInvoke(asyncResult);
            return ((circuitElement[])(results[0]));
        }
        
        public void GetParentCircuitElementsAsync(string eaLoc) {
            // Passes null as user state. The completed event still fires, but nothing
            // distinguishes this call from other pending ones or lets it be cancelled
            // individually.
            this.GetParentCircuitElementsAsync(eaLoc, null);
        }
        
        public void GetParentCircuitElementsAsync(string eaLoc, object userState) {
            // The completion delegate is built on first use and then reused for every later
            // asynchronous call of this operation.
            if ((this.GetParentCircuitElementsOperationCompleted == null)) {
                this.GetParentCircuitElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParentCircuitElementsOperationCompleted);
            }
            // InvokeAsync captures the current synchronization context. In a UI application the
            // completed event is therefore raised back on the thread that started the call. The
            // userState can be passed to CancelAsync to cancel this call.
            this.InvokeAsync("GetParentCircuitElements", new object[] {
                        eaLoc}, this.GetParentCircuitElementsOperationCompleted, userState);
        }
        
        /// <summary>
        /// arg is the InvokeCompletedEventArgs that InvokeAsync hands to the delegate registered
        /// above.
        /// </summary>
        private void OnGetParentCircuitElementsOperationCompleted(object arg) {
            // If nothing is subscribed, the result and any error are discarded without notice.
            if ((this.getParentCircuitElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are forwarded unchanged, and UserState lets a handler match
                // this event to the call that started it.
                this.getParentCircuitElementsCompleted(this, new GetParentCircuitElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetAllCircuitElements", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public circuitElement[] GetAllCircuitElements(string lastReceived) {
            // Same contract as GetParentCircuitElements, with lastReceived as the only wrapped
            // element.
            object[] results = this.Invoke("GetAllCircuitElements", new object[] {
                        lastReceived});
            // null, not an empty array, when the response holds no elements.
            return ((circuitElement[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllCircuitElements(string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllCircuitElements", new object[] {
                        lastReceived}, callback, asyncState);
        }
        
        public circuitElement[] EndGetAllCircuitElements(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((circuitElement[])(results[0]));
        }
        
        public void GetAllCircuitElementsAsync(string lastReceived) {
            this.GetAllCircuitElementsAsync(lastReceived, null);
        }
        
        public void GetAllCircuitElementsAsync(string lastReceived, object userState) {
            // Lazily created and shared by all later GetAllCircuitElementsAsync calls on this
            // instance.
            if ((this.GetAllCircuitElementsOperationCompleted == null)) {
                this.GetAllCircuitElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllCircuitElementsOperationCompleted);
            }
            this.InvokeAsync("GetAllCircuitElements", new object[] {
                        lastReceived}, this.GetAllCircuitElementsOperationCompleted, userState);
        }
        
        private void OnGetAllCircuitElementsOperationCompleted(object arg) {
            // No subscriber means the outcome of the call is lost, errors included.
            if ((this.getAllCircuitElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllCircuitElementsCompleted(this, new GetAllCircuitElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetModifiedCircuitElements", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public circuitElement[] GetModifiedCircuitElements(string previousSessionID, string lastReceived) {
            // The order previousSessionID then lastReceived must match the parameter order of this
            // method. Swapping them would send each value under the other element name.
            object[] results = this.Invoke("GetModifiedCircuitElements", new object[] {
                        previousSessionID,
                        lastReceived});
            return ((circuitElement[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetModifiedCircuitElements(string previousSessionID, string lastReceived, System.AsyncCallback callback, object asyncState) {
            // Same two values in the same order as the synchronous call, so both paths produce
            // identical requests.
            return this.BeginInvoke("GetModifiedCircuitElements", new object[] {
                        previousSessionID,
                        lastReceived}, callback, asyncState);
        }
        
        public circuitElement[] EndGetModifiedCircuitElements(System.IAsyncResult asyncResult) {
            // Faults from the server are thrown here, not from BeginGetModifiedCircuitElements.
            object[] results = this.EndInvoke(asyncResult);
            return ((circuitElement[])(results[0]));
        }
        
        public void GetModifiedCircuitElementsAsync(string previousSessionID, string lastReceived) {
            this.GetModifiedCircuitElementsAsync(previousSessionID, lastReceived, null);
        }
        
        public void GetModifiedCircuitElementsAsync(string previousSessionID, string lastReceived, object userState) {
            // The delegate is created once per instance and reused for every later call.
            if ((this.GetModifiedCircuitElementsOperationCompleted == null)) {
                this.GetModifiedCircuitElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetModifiedCircuitElementsOperationCompleted);
            }
            // Both strings are sent as given; a null value is passed straight to the serializer
            // with no check in this method.
            this.InvokeAsync("GetModifiedCircuitElements", new object[] {
                        previousSessionID,
                        lastReceived}, this.GetModifiedCircuitElementsOperationCompleted, userState);
        }
        
        private void OnGetModifiedCircuitElementsOperationCompleted(object arg) {
            // Without a subscriber the response is silently dropped.
            if ((this.getModifiedCircuitElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getModifiedCircuitElementsCompleted(this, new GetModifiedCircuitElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetDownlineMeterConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public meterConnectivity[] GetDownlineMeterConnectivity(string meterNo) {
            // Returns meterConnectivity records instead of circuit elements. The cast below fails
            // with an InvalidCastException if the operation's return type and this cast ever
            // disagree.
            object[] results = this.Invoke("GetDownlineMeterConnectivity", new object[] {
                        meterNo});
            return ((meterConnectivity[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetDownlineMeterConnectivity(string meterNo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDownlineMeterConnectivity", new object[] {
                        meterNo}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetDownlineMeterConnectivity; errors from the
        /// request are rethrown here.
        /// </summary>
        public meterConnectivity[] EndGetDownlineMeterConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((meterConnectivity[])(results[0]));
        }
        
        public void GetDownlineMeterConnectivityAsync(string meterNo) {
            this.GetDownlineMeterConnectivityAsync(meterNo, null);
        }
        
        public void GetDownlineMeterConnectivityAsync(string meterNo, object userState) {
            // Created on first use and kept for the life of this client instance.
            if ((this.GetDownlineMeterConnectivityOperationCompleted == null)) {
                this.GetDownlineMeterConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDownlineMeterConnectivityOperationCompleted);
            }
            this.InvokeAsync("GetDownlineMeterConnectivity", new object[] {
                        meterNo}, this.GetDownlineMeterConnectivityOperationCompleted, userState);
        }
        
        private void OnGetDownlineMeterConnectivityOperationCompleted(object arg) {
            if ((this.getDownlineMeterConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDownlineMeterConnectivityCompleted(this, new GetDownlineMeterConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetUplineMeterConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public meterConnectivity[] GetUplineMeterConnectivity(string meterNo) {
            // Same request shape as GetDownlineMeterConnectivity; only the operation name differs,
            // and it selects the metadata and SOAP action.
            object[] results = this.Invoke("GetUplineMeterConnectivity", new object[] {
                        meterNo});
            return ((meterConnectivity[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetUplineMeterConnectivity(string meterNo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUplineMeterConnectivity", new object[] {
                        meterNo}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be paired with BeginGetUplineMeterConnectivity on the same client instance.
        /// </summary>
        public meterConnectivity[] EndGetUplineMeterConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((meterConnectivity[])(results[0]));
        }
        
        public void GetUplineMeterConnectivityAsync(string meterNo) {
            this.GetUplineMeterConnectivityAsync(meterNo, null);
        }
        
        public void GetUplineMeterConnectivityAsync(string meterNo, object userState) {
            // Lazily initialised and reused by every later asynchronous upline request.
            if ((this.GetUplineMeterConnectivityOperationCompleted == null)) {
                this.GetUplineMeterConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUplineMeterConnectivityOperationCompleted);
            }
            this.InvokeAsync("GetUplineMeterConnectivity", new object[] {
                        meterNo}, this.GetUplineMeterConnectivityOperationCompleted, userState);
        }
        
        private void OnGetUplineMeterConnectivityOperationCompleted(object arg) {
            if ((this.getUplineMeterConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUplineMeterConnectivityCompleted(this, new GetUplineMeterConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetSiblingMeterConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public meterConnectivity[] GetSiblingMeterConnectivity(string meterNo) {
            // Single meterNo element; the operation name alone decides which relationship the
            // server reports.
            object[] results = this.Invoke("GetSiblingMeterConnectivity", new object[] {
                        meterNo});
            return ((meterConnectivity[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSiblingMeterConnectivity(string meterNo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSiblingMeterConnectivity", new object[] {
                        meterNo}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any failure of the request begun by BeginGetSiblingMeterConnectivity.
        /// </summary>
        public meterConnectivity[] EndGetSiblingMeterConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((meterConnectivity[])(results[0]));
        }
        
        public void GetSiblingMeterConnectivityAsync(string meterNo) {
            this.GetSiblingMeterConnectivityAsync(meterNo, null);
        }
        
        public void GetSiblingMeterConnectivityAsync(string meterNo, object userState) {
            // Created once, then shared by all later GetSiblingMeterConnectivityAsync calls.
            if ((this.GetSiblingMeterConnectivityOperationCompleted == null)) {
                this.GetSiblingMeterConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSiblingMeterConnectivityOperationCompleted);
            }
            this.InvokeAsync("GetSiblingMeterConnectivity", new object[] {
                        meterNo}, this.GetSiblingMeterConnectivityOperationCompleted, userState);
        }
        
        private void OnGetSiblingMeterConnectivityOperationCompleted(object arg) {
            if ((this.getSiblingMeterConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSiblingMeterConnectivityCompleted(this, new GetSiblingMeterConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetDeviceTreeConnectivity", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public circuitElement[] GetDeviceTreeConnectivity(string name, string noun) {
            // name comes first and noun second, matching the parameter order. Both are sent as
            // separate wrapped elements.
            object[] results = this.Invoke("GetDeviceTreeConnectivity", new object[] {
                        name,
                        noun});
            return ((circuitElement[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetDeviceTreeConnectivity(string name, string noun, System.AsyncCallback callback, object asyncState) {
            // Argument order must stay the same as in the synchronous call.
            return this.BeginInvoke("GetDeviceTreeConnectivity", new object[] {
                        name,
                        noun}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns circuitElement[], like the circuit element queries, not meter connectivity.
        /// </summary>
        public circuitElement[] EndGetDeviceTreeConnectivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((circuitElement[])(results[0]));
        }
        
        public void GetDeviceTreeConnectivityAsync(string name, string noun) {
            this.GetDeviceTreeConnectivityAsync(name, noun, null);
        }
        
        public void GetDeviceTreeConnectivityAsync(string name, string noun, object userState) {
            // Built on first use and reused afterwards.
            if ((this.GetDeviceTreeConnectivityOperationCompleted == null)) {
                this.GetDeviceTreeConnectivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDeviceTreeConnectivityOperationCompleted);
            }
            // name and noun keep the order of the method's parameters in the array.
            this.InvokeAsync("GetDeviceTreeConnectivity", new object[] {
                        name,
                        noun}, this.GetDeviceTreeConnectivityOperationCompleted, userState);
        }
        
        private void OnGetDeviceTreeConnectivityOperationCompleted(object arg) {
            // Outcome is discarded when nothing is subscribed.
            if ((this.getDeviceTreeConnectivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDeviceTreeConnectivityCompleted(this, new GetDeviceTreeConnectivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetMeterConnectivityBySubstation", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public meterConnectivity[] GetMeterConnectivityBySubstation(string substationName) {
            // substationName is the only request element. The response may hold many meter
            // records, and all of them arrive in one reply.
            object[] results = this.Invoke("GetMeterConnectivityBySubstation", new object[] {
                        substationName});
            return ((meterConnectivity[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetMeterConnectivityBySubstation(string substationName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMeterConnectivityBySubstation", new object[] {
                        substationName}, callback, asyncState);
        }
        
        /// <summary>
        /// Errors from BeginGetMeterConnectivityBySubstation are rethrown here.
        /// </summary>
        public meterConnectivity[] EndGetMeterConnectivityBySubstation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((meterConnectivity[])(results[0]));
        }
        
        public void GetMeterConnectivityBySubstationAsync(string substationName) {
            this.GetMeterConnectivityBySubstationAsync(substationName, null);
        }
        
        public void GetMeterConnectivityBySubstationAsync(string substationName, object userState) {
            // Created once per client instance, then reused.
            if ((this.GetMeterConnectivityBySubstationOperationCompleted == null)) {
                this.GetMeterConnectivityBySubstationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMeterConnectivityBySubstationOperationCompleted);
            }
            this.InvokeAsync("GetMeterConnectivityBySubstation", new object[] {
                        substationName}, this.GetMeterConnectivityBySubstationOperationCompleted, userState);
        }
        
        private void OnGetMeterConnectivityBySubstationOperationCompleted(object arg) {
            if ((this.getMeterConnectivityBySubstationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMeterConnectivityBySubstationCompleted(this, new GetMeterConnectivityBySubstationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetAllPoles", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public pole[] GetAllPoles(string lastReceived) {
            // Returns pole records; lastReceived is sent unchanged as the single request element.
            object[] results = this.Invoke("GetAllPoles", new object[] {
                        lastReceived});
            return ((pole[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllPoles(string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllPoles", new object[] {
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult returned by BeginGetAllPoles.
        /// </summary>
        public pole[] EndGetAllPoles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((pole[])(results[0]));
        }
        
        public void GetAllPolesAsync(string lastReceived) {
            this.GetAllPolesAsync(lastReceived, null);
        }
        
        public void GetAllPolesAsync(string lastReceived, object userState) {
            // Lazily created delegate shared by all later GetAllPolesAsync calls.
            if ((this.GetAllPolesOperationCompleted == null)) {
                this.GetAllPolesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllPolesOperationCompleted);
            }
            this.InvokeAsync("GetAllPoles", new object[] {
                        lastReceived}, this.GetAllPolesOperationCompleted, userState);
        }
        
        private void OnGetAllPolesOperationCompleted(object arg) {
            // With no handler attached, the poles returned and any error are lost.
            if ((this.getAllPolesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllPolesCompleted(this, new GetAllPolesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetModifiedPoles", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public pole[] GetModifiedPoles(string previousSessionID, string lastReceived) {
            // previousSessionID must stay first and lastReceived second, as in the parameter list.
            object[] results = this.Invoke("GetModifiedPoles", new object[] {
                        previousSessionID,
                        lastReceived});
            return ((pole[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetModifiedPoles(string previousSessionID, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetModifiedPoles", new object[] {
                        previousSessionID,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows failures from the request begun by BeginGetModifiedPoles.
        /// </summary>
        public pole[] EndGetModifiedPoles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((pole[])(results[0]));
        }
        
        public void GetModifiedPolesAsync(string previousSessionID, string lastReceived) {
            this.GetModifiedPolesAsync(previousSessionID, lastReceived, null);
        }
        
        public void GetModifiedPolesAsync(string previousSessionID, string lastReceived, object userState) {
            // Created on first use and reused for later calls.
            if ((this.GetModifiedPolesOperationCompleted == null)) {
                this.GetModifiedPolesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetModifiedPolesOperationCompleted);
            }
            this.InvokeAsync("GetModifiedPoles", new object[] {
                        previousSessionID,
                        lastReceived}, this.GetModifiedPolesOperationCompleted, userState);
        }
        
        private void OnGetModifiedPolesOperationCompleted(object arg) {
            if ((this.getModifiedPolesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getModifiedPolesCompleted(this, new GetModifiedPolesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetPoleByPoleNumber", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public pole GetPoleByPoleNumber(string poleNumber) {
            // Returns a single pole rather than an array.
            object[] results = this.Invoke("GetPoleByPoleNumber", new object[] {
                        poleNumber});
            // If the response holds no pole, the cast yields null, so callers must check for null
            // rather than expect an exception.
            return ((pole)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPoleByPoleNumber(string poleNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPoleByPoleNumber", new object[] {
                        poleNumber}, callback, asyncState);
        }
        
        /// <summary>
        /// Same single-pole contract: a missing pole comes back as null.
        /// </summary>
        public pole EndGetPoleByPoleNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((pole)(results[0]));
        }
        
        public void GetPoleByPoleNumberAsync(string poleNumber) {
            this.GetPoleByPoleNumberAsync(poleNumber, null);
        }
        
        public void GetPoleByPoleNumberAsync(string poleNumber, object userState) {
            // Built once and reused for every later pole lookup.
            if ((this.GetPoleByPoleNumberOperationCompleted == null)) {
                this.GetPoleByPoleNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPoleByPoleNumberOperationCompleted);
            }
            this.InvokeAsync("GetPoleByPoleNumber", new object[] {
                        poleNumber}, this.GetPoleByPoleNumberOperationCompleted, userState);
        }
        
        private void OnGetPoleByPoleNumberOperationCompleted(object arg) {
            // Without a subscriber, the pole or error from the lookup is discarded.
            if ((this.getPoleByPoleNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPoleByPoleNumberCompleted(this, new GetPoleByPoleNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetAllServiceLocationNetwork", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public serviceLocation[] GetAllServiceLocationNetwork(string lastReceived) {
            // Returns serviceLocation records; lastReceived is the only request element.
            object[] results = this.Invoke("GetAllServiceLocationNetwork", new object[] {
                        lastReceived});
            return ((serviceLocation[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllServiceLocationNetwork(string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllServiceLocationNetwork", new object[] {
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Errors from BeginGetAllServiceLocationNetwork are rethrown here.
        /// </summary>
        public serviceLocation[] EndGetAllServiceLocationNetwork(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((serviceLocation[])(results[0]));
        }
        
        public void GetAllServiceLocationNetworkAsync(string lastReceived) {
            this.GetAllServiceLocationNetworkAsync(lastReceived, null);
        }
        
        public void GetAllServiceLocationNetworkAsync(string lastReceived, object userState) {
            // Lazily created and reused for the life of this instance.
            if ((this.GetAllServiceLocationNetworkOperationCompleted == null)) {
                this.GetAllServiceLocationNetworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllServiceLocationNetworkOperationCompleted);
            }
            this.InvokeAsync("GetAllServiceLocationNetwork", new object[] {
                        lastReceived}, this.GetAllServiceLocationNetworkOperationCompleted, userState);
        }
        
        private void OnGetAllServiceLocationNetworkOperationCompleted(object arg) {
            if ((this.getAllServiceLocationNetworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllServiceLocationNetworkCompleted(this, new GetAllServiceLocationNetworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetModifiedServiceLocationNetwork", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public serviceLocation[] GetModifiedServiceLocationNetwork(string previousSessionID, string lastReceived) {
            // previousSessionID then lastReceived, in parameter order, as in the other
            // modified-record queries.
            object[] results = this.Invoke("GetModifiedServiceLocationNetwork", new object[] {
                        previousSessionID,
                        lastReceived});
            return ((serviceLocation[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetModifiedServiceLocationNetwork(string previousSessionID, string lastReceived, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetModifiedServiceLocationNetwork", new object[] {
                        previousSessionID,
                        lastReceived}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetModifiedServiceLocationNetwork.
        /// </summary>
        public serviceLocation[] EndGetModifiedServiceLocationNetwork(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((serviceLocation[])(results[0]));
        }
        
        public void GetModifiedServiceLocationNetworkAsync(string previousSessionID, string lastReceived) {
            this.GetModifiedServiceLocationNetworkAsync(previousSessionID, lastReceived, null);
        }
        
        public void GetModifiedServiceLocationNetworkAsync(string previousSessionID, string lastReceived, object userState) {
            // Created once, then shared by later asynchronous calls.
            if ((this.GetModifiedServiceLocationNetworkOperationCompleted == null)) {
                this.GetModifiedServiceLocationNetworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetModifiedServiceLocationNetworkOperationCompleted);
            }
            this.InvokeAsync("GetModifiedServiceLocationNetwork", new object[] {
                        previousSessionID,
                        lastReceived}, this.GetModifiedServiceLocationNetworkOperationCompleted, userState);
        }
        
        private void OnGetModifiedServiceLocationNetworkOperationCompleted(object arg) {
            // Outcome is dropped silently when no handler is attached.
            if ((this.getModifiedServiceLocationNetworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getModifiedServiceLocationNetworkCompleted(this, new GetModifiedServiceLocationNetworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetServiceLocationNetworkByServLoc", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        public serviceLocation GetServiceLocationNetworkByServLoc(string servLoc) {
            // Returns one serviceLocation for the given servLoc rather than an array.
            object[] results = this.Invoke("GetServiceLocationNetworkByServLoc", new object[] {
                        servLoc});
            // A response without a service location yields null instead of throwing.
            return ((serviceLocation)(results[0]));
        }
        
        public System.IAsyncResult BeginGetServiceLocationNetworkByServLoc(string servLoc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetServiceLocationNetworkByServLoc", new object[] {
                        servLoc}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any fault from the request and otherwise returns a single serviceLocation,
        /// which may be null.
        /// </summary>
        public serviceLocation EndGetServiceLocationNetworkByServLoc(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((serviceLocation)(results[0]));
        }
    }
}
