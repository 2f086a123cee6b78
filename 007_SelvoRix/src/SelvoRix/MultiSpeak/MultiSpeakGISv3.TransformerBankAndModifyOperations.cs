namespace SelvoRix.MultiSpeak {
    [System.SerializableAttribute()]
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// This overload passes a null userState, so the completion cannot be told apart from other
        /// calls by its state.
        /// </summary>
        public void GetServiceLocationNetworkByServLocAsync(string servLoc) {
            this.GetServiceLocationNetworkByServLocAsync(servLoc, null);
        }
        
        public void GetServiceLocationNetworkByServLocAsync(string servLoc, object userState) {
            // The callback delegate is built on first use and then reused by every later call on
            // this instance. It is raised through the synchronization context captured when
            // InvokeAsync starts, so handlers run on that context, for example the UI thread.
            if ((this.GetServiceLocationNetworkByServLocOperationCompleted == null)) {
                this.GetServiceLocationNetworkByServLocOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServiceLocationNetworkByServLocOperationCompleted);
            }
            // The operation name passed here must match the synchronous method name, because
            // InvokeAsync uses it for the same metadata lookup as Invoke.
            this.InvokeAsync("GetServiceLocationNetworkByServLoc", new object[] {
                        servLoc}, this.GetServiceLocationNetworkByServLocOperationCompleted, userState);
        }
        
        private void OnGetServiceLocationNetworkByServLocOperationCompleted(object arg) {
            // With no handler attached, the completion is dropped, and that includes any Error. A
            // failed call started through the Async overload then goes unnoticed.
            if ((this.getServiceLocationNetworkByServLocCompleted != null)) {
                // This cast holds because InvokeAsync always hands this callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getServiceLocationNetworkByServLocCompleted(this, new GetServiceLocationNetworkByServLocCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The InOut header direction makes each call send the current MultiSpeakMsgHeaderValue as
        /// the SOAP header, then overwrite that member with the header the service returns. Calls
        /// made concurrently on one instance share that member, so a reply can replace the header
        /// another call is about to send.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetServiceLocationNetworkByAccountNumber" +
            "", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public serviceLocation[] GetServiceLocationNetworkByAccountNumber(string accountNumber) {
            // Invoke finds the SOAP metadata by this string, so it must equal the C# method name
            // exactly. Renaming one without the other fails only at run time. The array order must
            // also follow the parameter order, because the Wrapped style serializes the arguments
            // in sequence.
            object[] results = this.Invoke("GetServiceLocationNetworkByAccountNumber", new object[] {
            accountNumber});
            // Slot 0 of the results holds the return value. When the reply carries no element for
            // it, the slot is null, and the cast then yields a null array rather than an empty
            // one.
            return ((serviceLocation[])(results[0]));
        }

        public System.IAsyncResult BeginGetServiceLocationNetworkByAccountNumber(string accountNumber, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke takes the same name and argument array as Invoke, so the name must match
            // this class's method here too.
            return this.BeginInvoke("GetServiceLocationNetworkByAccountNumber", new object[] {
            accountNumber}, callback, asyncState);
        }

        public serviceLocation[] EndGetServiceLocationNetworkByAccountNumber(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows whatever the call failed with, such as a SOAP fault or a
            // transport error. It must receive the IAsyncResult from the matching Begin method.
            object[] results = this.EndInvoke(asyncResult);
            return ((serviceLocation[])(results[0]));
        }
        
        /// <summary>
        /// This overload passes a null userState. Supply one through the other overload when
        /// several calls run at once and their completions must be matched.
        /// </summary>
        public void GetServiceLocationNetworkByAccountNumberAsync(string accountNumber) {
            this.GetServiceLocationNetworkByAccountNumberAsync(accountNumber, null);
        }

        /// <summary>
        /// The completed event reports the result of this call only. Its Result is cast from the
        /// same slot 0 as in the synchronous method.
        /// </summary>
        public void GetServiceLocationNetworkByAccountNumberAsync(string accountNumber, object userState) {
            if ((this.GetServiceLocationNetworkByAccountNumberOperationCompleted == null)) {
                this.GetServiceLocationNetworkByAccountNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServiceLocationNetworkByAccountNumberOperationCompleted);
            }
            this.InvokeAsync("GetServiceLocationNetworkByAccountNumber", new object[] {
                        accountNumber}, this.GetServiceLocationNetworkByAccountNumberOperationCompleted, userState);
        }
        
        private void OnGetServiceLocationNetworkByAccountNumberOperationCompleted(object arg) {
            // As elsewhere, nothing is raised and any error is discarded when no handler is
            // attached.
            if ((this.getServiceLocationNetworkByAccountNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getServiceLocationNetworkByAccountNumberCompleted(this, new GetServiceLocationNetworkByAccountNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetAllTransformerBanks", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public transformerBank[] GetAllTransformerBanks(string lastReceived) {
            object[] results = this.Invoke("GetAllTransformerBanks", new object[] {
            lastReceived});
            // Slot 0 may be null when the reply omits the array, as with the service location
            // lookups.
            return ((transformerBank[])(results[0]));
        }

        public System.IAsyncResult BeginGetAllTransformerBanks(string lastReceived, System.AsyncCallback callback, object asyncState) {
            // The name string must equal the synchronous method name for the metadata lookup.
            return this.BeginInvoke("GetAllTransformerBanks", new object[] {
            lastReceived}, callback, asyncState);
        }

        public transformerBank[] EndGetAllTransformerBanks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((transformerBank[])(results[0]));
        }
        
        public void GetAllTransformerBanksAsync(string lastReceived) {
            this.GetAllTransformerBanksAsync(lastReceived, null);
        }

        public void GetAllTransformerBanksAsync(string lastReceived, object userState) {
            // The delegate is created once per instance and shared by every call of this
            // operation.
            if ((this.GetAllTransformerBanksOperationCompleted == null)) {
                this.GetAllTransformerBanksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllTransformerBanksOperationCompleted);
            }
            this.InvokeAsync("GetAllTransformerBanks", new object[] {
                        lastReceived}, this.GetAllTransformerBanksOperationCompleted, userState);
        }
        
        private void OnGetAllTransformerBanksOperationCompleted(object arg) {
            // A missing handler silently drops both the result and any Error.
            if ((this.getAllTransformerBanksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllTransformerBanksCompleted(this, new GetAllTransformerBanksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetModifiedTransformerBanks", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public transformerBank[] GetModifiedTransformerBanks(string previousSessionID, string lastReceived) {
            // The Wrapped style sends the values as child elements in this order,
            // previousSessionID then lastReceived. Swapping them would still compile, but each
            // value would be sent under the other element.
            object[] results = this.Invoke("GetModifiedTransformerBanks", new object[] {
            previousSessionID,
            lastReceived});
            return ((transformerBank[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetModifiedTransformerBanks(string previousSessionID, string lastReceived, System.AsyncCallback callback, object asyncState) {
            // This keeps the same argument order as the synchronous call. A mismatch between the
            // two would send different requests for the same operation.
            return this.BeginInvoke("GetModifiedTransformerBanks", new object[] {
            previousSessionID,
            lastReceived}, callback, asyncState);
        }
        
        public transformerBank[] EndGetModifiedTransformerBanks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((transformerBank[])(results[0]));
        }
        
        public void GetModifiedTransformerBanksAsync(string previousSessionID, string lastReceived) {
            this.GetModifiedTransformerBanksAsync(previousSessionID, lastReceived, null);
        }

        public void GetModifiedTransformerBanksAsync(string previousSessionID, string lastReceived, object userState) {
            if ((this.GetModifiedTransformerBanksOperationCompleted == null)) {
                this.GetModifiedTransformerBanksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetModifiedTransformerBanksOperationCompleted);
            }
            // The asynchronous path uses the same order as well, so previousSessionID stays first
            // here too.
            this.InvokeAsync("GetModifiedTransformerBanks", new object[] {
                        previousSessionID,
                        lastReceived}, this.GetModifiedTransformerBanksOperationCompleted, userState);
        }
        
        private void OnGetModifiedTransformerBanksOperationCompleted(object arg) {
            if ((this.getModifiedTransformerBanksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getModifiedTransformerBanksCompleted(this, new GetModifiedTransformerBanksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetTransformerBankByBankID", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public transformerBank GetTransformerBankByBankID(string bankID) {
            object[] results = this.Invoke("GetTransformerBankByBankID", new object[] {
            bankID});
            // This lookup returns a single bank rather than an array. A reply without a body
            // element gives null, so callers must check for null before using the result.
            return ((transformerBank)(results[0]));
        }

        public System.IAsyncResult BeginGetTransformerBankByBankID(string bankID, System.AsyncCallback callback, object asyncState) {
            // Same name rule as the synchronous call: the string must equal the method name.
            return this.BeginInvoke("GetTransformerBankByBankID", new object[] {
            bankID}, callback, asyncState);
        }

        public transformerBank EndGetTransformerBankByBankID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((transformerBank)(results[0]));
        }
        
        public void GetTransformerBankByBankIDAsync(string bankID) {
            this.GetTransformerBankByBankIDAsync(bankID, null);
        }

        public void GetTransformerBankByBankIDAsync(string bankID, object userState) {
            // Created lazily, then reused for every bank ID lookup on this instance.
            if ((this.GetTransformerBankByBankIDOperationCompleted == null)) {
                this.GetTransformerBankByBankIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTransformerBankByBankIDOperationCompleted);
            }
            this.InvokeAsync("GetTransformerBankByBankID", new object[] {
                        bankID}, this.GetTransformerBankByBankIDOperationCompleted, userState);
        }
        
        private void OnGetTransformerBankByBankIDOperationCompleted(object arg) {
            if ((this.getTransformerBankByBankIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTransformerBankByBankIDCompleted(this, new GetTransformerBankByBankIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/GetTransformerBankByUnitId", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public transformerBank GetTransformerBankByUnitId(string unitId) {
            object[] results = this.Invoke("GetTransformerBankByUnitId", new object[] {
            unitId});
            // This is the single-object form, as in the bank ID lookup. A null is possible when
            // the reply carries no element.
            return ((transformerBank)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTransformerBankByUnitId(string unitId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransformerBankByUnitId", new object[] {
            unitId}, callback, asyncState);
        }
        
        public transformerBank EndGetTransformerBankByUnitId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((transformerBank)(results[0]));
        }
        
        public void GetTransformerBankByUnitIdAsync(string unitId) {
            this.GetTransformerBankByUnitIdAsync(unitId, null);
        }
        
        public void GetTransformerBankByUnitIdAsync(string unitId, object userState) {
            // Created lazily, then reused for every unit ID lookup on this instance.
            if ((this.GetTransformerBankByUnitIdOperationCompleted == null)) {
                this.GetTransformerBankByUnitIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTransformerBankByUnitIdOperationCompleted);
            }
            this.InvokeAsync("GetTransformerBankByUnitId", new object[] {
                        unitId}, this.GetTransformerBankByUnitIdOperationCompleted, userState);
        }
        
        private void OnGetTransformerBankByUnitIdOperationCompleted(object arg) {
            if ((this.getTransformerBankByUnitIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTransformerBankByUnitIdCompleted(this, new GetTransformerBankByUnitIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/ModifyGISFeatureData", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] ModifyGISFeatureData(MultiSpeak changedFeatures) {
            // The whole MultiSpeak object is serialized as the one wrapped parameter. Errors
            // reported inside the returned errorObject array do not raise an exception; only a
            // SOAP fault or a transport failure does, so the caller has to inspect the array.
            object[] results = this.Invoke("ModifyGISFeatureData", new object[] {
            changedFeatures});
            // A null here and an empty array can both come back. Callers should treat the two
            // alike when deciding whether any errors were reported.
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginModifyGISFeatureData(MultiSpeak changedFeatures, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ModifyGISFeatureData", new object[] {
            changedFeatures}, callback, asyncState);
        }
        
        public errorObject[] EndModifyGISFeatureData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void ModifyGISFeatureDataAsync(MultiSpeak changedFeatures) {
            this.ModifyGISFeatureDataAsync(changedFeatures, null);
        }
        
        public void ModifyGISFeatureDataAsync(MultiSpeak changedFeatures, object userState) {
            // Created lazily and reused. The handler receives the errorObject array, or the Error
            // when the call failed.
            if ((this.ModifyGISFeatureDataOperationCompleted == null)) {
                this.ModifyGISFeatureDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnModifyGISFeatureDataOperationCompleted);
            }
            this.InvokeAsync("ModifyGISFeatureData", new object[] {
                        changedFeatures}, this.ModifyGISFeatureDataOperationCompleted, userState);
        }
        
        private void OnModifyGISFeatureDataOperationCompleted(object arg) {
            // With no handler attached, any errorObject array the service returned is lost as
            // well.
            if ((this.modifyGISFeatureDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifyGISFeatureDataCompleted(this, new ModifyGISFeatureDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/ModifyGISDataForTransformerBank", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] ModifyGISDataForTransformerBank(transformerBank[] xfmrBankData) {
            // The array is sent as-is. A null array is serialized as an absent element, not as an
            // empty list.
            object[] results = this.Invoke("ModifyGISDataForTransformerBank", new object[] {
            xfmrBankData});
            // Per-item problems come back in this array rather than as exceptions, as with
            // ModifyGISFeatureData.
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginModifyGISDataForTransformerBank(transformerBank[] xfmrBankData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ModifyGISDataForTransformerBank", new object[] {
            xfmrBankData}, callback, asyncState);
        }
        
        public errorObject[] EndModifyGISDataForTransformerBank(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void ModifyGISDataForTransformerBankAsync(transformerBank[] xfmrBankData) {
            this.ModifyGISDataForTransformerBankAsync(xfmrBankData, null);
        }
        
        public void ModifyGISDataForTransformerBankAsync(transformerBank[] xfmrBankData, object userState) {
            // Created lazily and reused for each transformer bank update.
            if ((this.ModifyGISDataForTransformerBankOperationCompleted == null)) {
                this.ModifyGISDataForTransformerBankOperationCompleted = new System.Threading.SendOrPostCallback(this.OnModifyGISDataForTransformerBankOperationCompleted);
            }
            this.InvokeAsync("ModifyGISDataForTransformerBank", new object[] {
                        xfmrBankData}, this.ModifyGISDataForTransformerBankOperationCompleted, userState);
        }
        
        private void OnModifyGISDataForTransformerBankOperationCompleted(object arg) {
            // With no handler attached, the reported per-item errors are discarded.
            if ((this.modifyGISDataForTransformerBankCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifyGISDataForTransformerBankCompleted(this, new ModifyGISDataForTransformerBankCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/ModifyGISDataForServiceLocation", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] ModifyGISDataForServiceLocation(serviceLocation[] serviceLocationData) {
            // Same contract as the transformer bank update: a normal return does not by itself
            // mean that every location was accepted.
            object[] results = this.Invoke("ModifyGISDataForServiceLocation", new object[] {
            serviceLocationData});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginModifyGISDataForServiceLocation(serviceLocation[] serviceLocationData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ModifyGISDataForServiceLocation", new object[] {
            serviceLocationData}, callback, asyncState);
        }
        
        public errorObject[] EndModifyGISDataForServiceLocation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void ModifyGISDataForServiceLocationAsync(serviceLocation[] serviceLocationData) {
            this.ModifyGISDataForServiceLocationAsync(serviceLocationData, null);
        }
        
        public void ModifyGISDataForServiceLocationAsync(serviceLocation[] serviceLocationData, object userState) {
            // Created lazily and reused for each service location update.
            if ((this.ModifyGISDataForServiceLocationOperationCompleted == null)) {
                this.ModifyGISDataForServiceLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnModifyGISDataForServiceLocationOperationCompleted);
            }
            this.InvokeAsync("ModifyGISDataForServiceLocation", new object[] {
                        serviceLocationData}, this.ModifyGISDataForServiceLocationOperationCompleted, userState);
        }
        
        private void OnModifyGISDataForServiceLocationOperationCompleted(object arg) {
            // With no handler attached, the reported per-item errors are discarded.
            if ((this.modifyGISDataForServiceLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifyGISDataForServiceLocationCompleted(this, new ModifyGISDataForServiceLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/ModifyGISDataForPole", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] ModifyGISDataForPole(pole[] poleData) {
            // Same contract as the other Modify operations: inspect the returned errorObject array
            // for per-item problems.
            object[] results = this.Invoke("ModifyGISDataForPole", new object[] {
            poleData});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginModifyGISDataForPole(pole[] poleData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ModifyGISDataForPole", new object[] {
            poleData}, callback, asyncState);
        }
        
        public errorObject[] EndModifyGISDataForPole(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void ModifyGISDataForPoleAsync(pole[] poleData) {
            this.ModifyGISDataForPoleAsync(poleData, null);
        }
        
        public void ModifyGISDataForPoleAsync(pole[] poleData, object userState) {
            // Created lazily and reused for each pole update.
            if ((this.ModifyGISDataForPoleOperationCompleted == null)) {
                this.ModifyGISDataForPoleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnModifyGISDataForPoleOperationCompleted);
            }
            this.InvokeAsync("ModifyGISDataForPole", new object[] {
                        poleData}, this.ModifyGISDataForPoleOperationCompleted, userState);
        }
        
        private void OnModifyGISDataForPoleOperationCompleted(object arg) {
            // With no handler attached, the reported per-item errors are discarded.
            if ((this.modifyGISDataForPoleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifyGISDataForPoleCompleted(this, new ModifyGISDataForPoleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/LoadManagementDeviceChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] LoadManagementDeviceChangedNotification(loadManagementDevice[] changedLMDevices) {
            // Notification operations return errors in the same way as the Modify operations, so a
            // normal return still needs its array checked.
            object[] results = this.Invoke("LoadManagementDeviceChangedNotification", new object[] {
            changedLMDevices});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginLoadManagementDeviceChangedNotification(loadManagementDevice[] changedLMDevices, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadManagementDeviceChangedNotification", new object[] {
            changedLMDevices}, callback, asyncState);
        }
        
        public errorObject[] EndLoadManagementDeviceChangedNotification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void LoadManagementDeviceChangedNotificationAsync(loadManagementDevice[] changedLMDevices) {
            this.LoadManagementDeviceChangedNotificationAsync(changedLMDevices, null);
        }
        
        public void LoadManagementDeviceChangedNotificationAsync(loadManagementDevice[] changedLMDevices, object userState) {
            // Created lazily and reused for each device notification.
            if ((this.LoadManagementDeviceChangedNotificationOperationCompleted == null)) {
                this.LoadManagementDeviceChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadManagementDeviceChangedNotificationOperationCompleted);
            }
            this.InvokeAsync("LoadManagementDeviceChangedNotification", new object[] {
                        changedLMDevices}, this.LoadManagementDeviceChangedNotificationOperationCompleted, userState);
        }
        
        private void OnLoadManagementDeviceChangedNotificationOperationCompleted(object arg) {
            // With no handler attached, the reported per-item errors are discarded.
            if ((this.loadManagementDeviceChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loadManagementDeviceChangedNotificationCompleted(this, new LoadManagementDeviceChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/WorkOrderChangedNotificationToGIS", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] WorkOrderChangedNotificationToGIS(workOrder[] changedWOs) {
            // The string must keep the "ToGIS" suffix because it has to match this method's name.
            // The SOAP action in the attribute carries the same suffix.
            object[] results = this.Invoke("WorkOrderChangedNotificationToGIS", new object[] {
            changedWOs});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginWorkOrderChangedNotificationToGIS(workOrder[] changedWOs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("WorkOrderChangedNotificationToGIS", new object[] {
            changedWOs}, callback, asyncState);
        }
        
        public errorObject[] EndWorkOrderChangedNotificationToGIS(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void WorkOrderChangedNotificationToGISAsync(workOrder[] changedWOs) {
            this.WorkOrderChangedNotificationToGISAsync(changedWOs, null);
        }
        
        public void WorkOrderChangedNotificationToGISAsync(workOrder[] changedWOs, object userState) {
            // Created lazily and reused for each work order notification.
            if ((this.WorkOrderChangedNotificationToGISOperationCompleted == null)) {
                this.WorkOrderChangedNotificationToGISOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkOrderChangedNotificationToGISOperationCompleted);
            }
            this.InvokeAsync("WorkOrderChangedNotificationToGIS", new object[] {
                        changedWOs}, this.WorkOrderChangedNotificationToGISOperationCompleted, userState);
        }
        
        private void OnWorkOrderChangedNotificationToGISOperationCompleted(object arg) {
            // With no handler attached, the reported per-item errors are discarded.
            if ((this.workOrderChangedNotificationToGISCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.workOrderChangedNotificationToGISCompleted(this, new WorkOrderChangedNotificationToGISCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/MaterialManagementAssemblyNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] MaterialManagementAssemblyNotification(materialManagementAssembly[] changedMMAssemblies) {
            // Same contract as the other notifications: errors come back in the result array.
            object[] results = this.Invoke("MaterialManagementAssemblyNotification", new object[] {
            changedMMAssemblies});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginMaterialManagementAssemblyNotification(materialManagementAssembly[] changedMMAssemblies, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("MaterialManagementAssemblyNotification", new object[] {
            changedMMAssemblies}, callback, asyncState);
        }
        
        public errorObject[] EndMaterialManagementAssemblyNotification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void MaterialManagementAssemblyNotificationAsync(materialManagementAssembly[] changedMMAssemblies) {
            this.MaterialManagementAssemblyNotificationAsync(changedMMAssemblies, null);
        }
        
        public void MaterialManagementAssemblyNotificationAsync(materialManagementAssembly[] changedMMAssemblies, object userState) {
            // Created lazily and reused for each assembly notification.
            if ((this.MaterialManagementAssemblyNotificationOperationCompleted == null)) {
                this.MaterialManagementAssemblyNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMaterialManagementAssemblyNotificationOperationCompleted);
            }
            this.InvokeAsync("MaterialManagementAssemblyNotification", new object[] {
                        changedMMAssemblies}, this.MaterialManagementAssemblyNotificationOperationCompleted, userState);
        }
        
        private void OnMaterialManagementAssemblyNotificationOperationCompleted(object arg) {
            // With no handler attached, the reported per-item errors are discarded.
            if ((this.materialManagementAssemblyNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.materialManagementAssemblyNotificationCompleted(this, new MaterialManagementAssemblyNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/CustomerChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] CustomerChangedNotification(customer[] changedCustomers) {
            // Same contract as the other notifications: errors come back in the result array.
            object[] results = this.Invoke("CustomerChangedNotification", new object[] {
            changedCustomers});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginCustomerChangedNotification(customer[] changedCustomers, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CustomerChangedNotification", new object[] {
            changedCustomers}, callback, asyncState);
        }
        
        public errorObject[] EndCustomerChangedNotification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        /// <summary>
        /// This overload passes a null userState to the overload that takes one.
        /// </summary>
        public void CustomerChangedNotificationAsync(customer[] changedCustomers) {
            this.CustomerChangedNotificationAsync(changedCustomers, null);
        }
    }
}
