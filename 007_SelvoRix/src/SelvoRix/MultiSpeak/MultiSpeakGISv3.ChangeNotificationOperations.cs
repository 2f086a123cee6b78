/*
 * Sends MultiSpeak version 3.0 notifications as SOAP calls through the SoapHttpClientProtocol base
 * class. Each call carries one array of changed, added, exchanged, removed or retired records, or
 * one MultiSpeak document for circuit elements, and gets back an errorObject array. From service
 * locations onward, each operation has three forms that share one wire description: a blocking
 * call, a Begin/End pair, and an event-based Async call that reports through a lazily created
 * SendOrPostCallback and a completion handler. Every form names its operation by a string, and the
 * base class uses that name to find the SOAP attributes on the blocking method, so the string and
 * the method name must stay in step. Warning 1591, about missing XML documentation on public
 * members, is turned off for the file and restored at its end.
 */
#pragma warning disable 1591

namespace SelvoRix.MultiSpeak {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Starts a non-blocking CustomerChangedNotification call and returns at once. userState
        /// travels with the call and comes back in the completion arguments, so a caller running
        /// several calls at the same time can tell their results apart.
        /// </summary>
        public void CustomerChangedNotificationAsync(customer[] changedCustomers, object userState) {
            // The callback delegate is built only on the first asynchronous call; every later call
            // reuses the instance stored in the field.
            if ((this.CustomerChangedNotificationOperationCompleted == null)) {
                this.CustomerChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCustomerChangedNotificationOperationCompleted);
            }
            // When the reply or a failure arrives, the base class calls the stored callback with
            // an InvokeCompletedEventArgs. The callback is posted through the synchronization
            // context captured when the call started, so a UI caller gets its completion on the
            // thread that began the call.
            this.InvokeAsync("CustomerChangedNotification", new object[] {
                        changedCustomers}, this.CustomerChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when a customer-change call finishes and turns the base class's generic completion
        /// data into this operation's own event arguments.
        /// </summary>
        private void OnCustomerChangedNotificationOperationCompleted(object arg) {
            // With no handler attached, the outcome, including any error, is dropped without
            // notice; the request itself was still sent.
            if ((this.customerChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed across unchanged. When the
                // call failed or was cancelled, Error or Cancelled reports that in place of a
                // usable result array.
                this.customerChangedNotificationCompleted(this, new CustomerChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The header held in MultiSpeakMsgHeaderValue goes out with the request and, because the
        /// direction is InOut, is overwritten by the header in the reply. The literal, wrapped
        /// binding puts the argument inside one element named after the operation in the version
        /// 3.0 namespace. The Begin and Async forms reach these attributes through the operation
        /// name string.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/ServiceLocationChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] ServiceLocationChangedNotification(serviceLocation[] changedServiceLocations) {
            // Invoke blocks until the reply arrives. It serializes the single argument, posts it,
            // and returns the deserialized values with the return value first. A SOAP fault
            // surfaces here as an exception, not as entries in the returned array.
            object[] results = this.Invoke("ServiceLocationChangedNotification", new object[] {
                        changedServiceLocations});
            // Element 0 is the operation's return value; for a reply listing two problems it is an
            // errorObject array of length two. The cast relies on the reply matching the
            // errorObject[] return type declared on this method.
            return ((errorObject[])(results[0]));
        }
        
        /// <summary>
        /// Splits the same call into the IAsyncResult pattern: the request is sent and control
        /// returns at once, callback runs when the reply is ready, and asyncState is handed back on
        /// the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginServiceLocationChangedNotification(serviceLocation[] changedServiceLocations, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ServiceLocationChangedNotification", new object[] {
                        changedServiceLocations}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call. EndInvoke waits if
        /// the reply has not yet arrived and rethrows any failure from the exchange; after that,
        /// element 0 holds the errorObject array, as in the blocking form.
        /// </summary>
        public errorObject[] EndServiceLocationChangedNotification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState. That suits a caller that runs one call of this kind at a
        /// time and needs no tag on its completion.
        /// </summary>
        public void ServiceLocationChangedNotificationAsync(serviceLocation[] changedServiceLocations) {
            this.ServiceLocationChangedNotificationAsync(changedServiceLocations, null);
        }
        
        public void ServiceLocationChangedNotificationAsync(serviceLocation[] changedServiceLocations, object userState) {
            // The null check means the completion path for service locations is wired once per
            // client instance, not once per call.
            if ((this.ServiceLocationChangedNotificationOperationCompleted == null)) {
                this.ServiceLocationChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnServiceLocationChangedNotificationOperationCompleted);
            }
            // Passes the same operation name as the blocking method, which the base class needs to
            // find the header and binding attributes.
            this.InvokeAsync("ServiceLocationChangedNotification", new object[] {
                        changedServiceLocations}, this.ServiceLocationChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers a finished service-location call to the handler subscribed to its completion,
        /// if there is one.
        /// </summary>
        private void OnServiceLocationChangedNotificationOperationCompleted(object arg) {
            if ((this.serviceLocationChangedNotificationCompleted != null)) {
                // The cast matches what the base class hands to an InvokeAsync callback, the
                // InvokeCompletedEventArgs built for this call.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.serviceLocationChangedNotificationCompleted(this, new ServiceLocationChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses the same header and binding settings as the other notifications; only the action
        /// URI and the operation name differ, and both must name MeterChangedNotification.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/MeterChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] MeterChangedNotification(meter[] changedMeters) {
            // The argument array holds one entry because the operation takes one parameter. The
            // base class pairs values with parameters by position, so the order must match the
            // method's parameter list.
            object[] results = this.Invoke("MeterChangedNotification", new object[] {
                        changedMeters});
            // Returns the server's per-record problems for the submitted meters; a fault never
            // reaches this line because Invoke throws first.
            return ((errorObject[])(results[0]));
        }
        
        /// <summary>
        /// The returned IAsyncResult must later go to EndMeterChangedNotification to collect the
        /// errors and observe any failure.
        /// </summary>
        public System.IAsyncResult BeginMeterChangedNotification(meter[] changedMeters, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("MeterChangedNotification", new object[] {
                        changedMeters}, callback, asyncState);
        }
        
        public errorObject[] EndMeterChangedNotification(System.IAsyncResult asyncResult) {
            // Blocks the caller if the reply is still pending, so calling End right after Begin
            // behaves like the blocking form.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void MeterChangedNotificationAsync(meter[] changedMeters) {
            // Passing null leaves the completion arguments with a null UserState.
            this.MeterChangedNotificationAsync(changedMeters, null);
        }
        
        public void MeterChangedNotificationAsync(meter[] changedMeters, object userState) {
            // Built on first use and kept in the field, so repeated meter notifications share one
            // callback delegate.
            if ((this.MeterChangedNotificationOperationCompleted == null)) {
                this.MeterChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMeterChangedNotificationOperationCompleted);
            }
            this.InvokeAsync("MeterChangedNotification", new object[] {
                        changedMeters}, this.MeterChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the finished meter call into MeterChangedNotificationCompletedEventArgs for
        /// subscribers.
        /// </summary>
        private void OnMeterChangedNotificationOperationCompleted(object arg) {
            if ((this.meterChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passing this as the sender lets one handler serve several client instances and
                // tell them apart.
                this.meterChangedNotificationCompleted(this, new MeterChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header and literal, wrapped binding; the action URI names
        /// TransformerBankChangedNotification, the operation the request is routed to.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/TransformerBankChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] TransformerBankChangedNotification(transformerBank[] changedXfmrBanks) {
            // The changedXfmrBanks array is sent as the one wrapped parameter of the request
            // element.
            object[] results = this.Invoke("TransformerBankChangedNotification", new object[] {
                        changedXfmrBanks});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginTransformerBankChangedNotification(transformerBank[] changedXfmrBanks, System.AsyncCallback callback, object asyncState) {
            // Starts the transformer-bank call without waiting; asyncState comes back unchanged on
            // the IAsyncResult for the callback to use.
            return this.BeginInvoke("TransformerBankChangedNotification", new object[] {
                        changedXfmrBanks}, callback, asyncState);
        }
        
        public errorObject[] EndTransformerBankChangedNotification(System.IAsyncResult asyncResult) {
            // Any transport or SOAP failure from the exchange is raised here, not in the Begin
            // call.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void TransformerBankChangedNotificationAsync(transformerBank[] changedXfmrBanks) {
            // Convenience overload that supplies a null userState.
            this.TransformerBankChangedNotificationAsync(changedXfmrBanks, null);
        }
        
        public void TransformerBankChangedNotificationAsync(transformerBank[] changedXfmrBanks, object userState) {
            // The field persists across calls, so only the first asynchronous transformer-bank
            // call creates the delegate.
            if ((this.TransformerBankChangedNotificationOperationCompleted == null)) {
                this.TransformerBankChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTransformerBankChangedNotificationOperationCompleted);
            }
            this.InvokeAsync("TransformerBankChangedNotification", new object[] {
                        changedXfmrBanks}, this.TransformerBankChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the transformer-bank completion handler when one is attached; with none, the
        /// finished call is ignored.
        /// </summary>
        private void OnTransformerBankChangedNotificationOperationCompleted(object arg) {
            if ((this.transformerBankChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.transformerBankChangedNotificationCompleted(this, new TransformerBankChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action URI and the name string in the calls below must both say
        /// PoleChangedNotification for the request and its attributes to line up.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/PoleChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] PoleChangedNotification(pole[] changedpoles) {
            // Serializes changedpoles as the single wrapped parameter and blocks until the server
            // answers.
            object[] results = this.Invoke("PoleChangedNotification", new object[] {
                        changedpoles});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginPoleChangedNotification(pole[] changedpoles, System.AsyncCallback callback, object asyncState) {
            // Sends the pole notification without waiting for the reply.
            return this.BeginInvoke("PoleChangedNotification", new object[] {
                        changedpoles}, callback, asyncState);
        }
        
        public errorObject[] EndPoleChangedNotification(System.IAsyncResult asyncResult) {
            // Returns the server's errors for the poles once the reply is in, or throws if the
            // exchange failed.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void PoleChangedNotificationAsync(pole[] changedpoles) {
            // Forwards with no user state.
            this.PoleChangedNotificationAsync(changedpoles, null);
        }
        
        public void PoleChangedNotificationAsync(pole[] changedpoles, object userState) {
            // Lazy creation means no delegate is allocated for pole notifications until the first
            // asynchronous call.
            if ((this.PoleChangedNotificationOperationCompleted == null)) {
                this.PoleChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPoleChangedNotificationOperationCompleted);
            }
            this.InvokeAsync("PoleChangedNotification", new object[] {
                        changedpoles}, this.PoleChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the generic completion data in PoleChangedNotificationCompletedEventArgs and
        /// passes it to the subscriber.
        /// </summary>
        private void OnPoleChangedNotificationOperationCompleted(object arg) {
            if ((this.poleChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.poleChangedNotificationCompleted(this, new PoleChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The usage notification uses the same header exchange: the header value is sent with the
        /// request and replaced from the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/UsageChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] UsageChangedNotification(usage[] changedUsages) {
            // Sends changedUsages as the one parameter and waits for the errorObject array in
            // reply.
            object[] results = this.Invoke("UsageChangedNotification", new object[] {
                        changedUsages});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginUsageChangedNotification(usage[] changedUsages, System.AsyncCallback callback, object asyncState) {
            // Begins the usage call; callback may run on a worker thread, as it is not posted
            // through a synchronization context.
            return this.BeginInvoke("UsageChangedNotification", new object[] {
                        changedUsages}, callback, asyncState);
        }
        
        public errorObject[] EndUsageChangedNotification(System.IAsyncResult asyncResult) {
            // Expects the IAsyncResult from BeginUsageChangedNotification; the result is read from
            // element 0, as in the blocking form.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void UsageChangedNotificationAsync(usage[] changedUsages) {
            // Passes null as userState to the full overload.
            this.UsageChangedNotificationAsync(changedUsages, null);
        }
        
        public void UsageChangedNotificationAsync(usage[] changedUsages, object userState) {
            // Created once, then reused by every later asynchronous usage notification.
            if ((this.UsageChangedNotificationOperationCompleted == null)) {
                this.UsageChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUsageChangedNotificationOperationCompleted);
            }
            this.InvokeAsync("UsageChangedNotification", new object[] {
                        changedUsages}, this.UsageChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands a finished usage call to its completion handler, if any.
        /// </summary>
        private void OnUsageChangedNotificationOperationCompleted(object arg) {
            if ((this.usageChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.usageChangedNotificationCompleted(this, new UsageChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same header and binding as the others; the action URI names
        /// CircuitElementChangedNotification.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/CircuitElementChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] CircuitElementChangedNotification(MultiSpeak circuitElements) {
            // The one-element argument array carries the whole MultiSpeak document.
            object[] results = this.Invoke("CircuitElementChangedNotification", new object[] {
                        circuitElements});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginCircuitElementChangedNotification(MultiSpeak circuitElements, System.AsyncCallback callback, object asyncState) {
            // Begins the circuit-element call with the same single document argument.
            return this.BeginInvoke("CircuitElementChangedNotification", new object[] {
                        circuitElements}, callback, asyncState);
        }
        
        public errorObject[] EndCircuitElementChangedNotification(System.IAsyncResult asyncResult) {
            // Waits for and unpacks the circuit-element reply, rethrowing any failure from the
            // exchange.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void CircuitElementChangedNotificationAsync(MultiSpeak circuitElements) {
            // Forwards with a null userState.
            this.CircuitElementChangedNotificationAsync(circuitElements, null);
        }
        
        public void CircuitElementChangedNotificationAsync(MultiSpeak circuitElements, object userState) {
            // The circuit-element callback is created on the first asynchronous call and reused
            // after that.
            if ((this.CircuitElementChangedNotificationOperationCompleted == null)) {
                this.CircuitElementChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCircuitElementChangedNotificationOperationCompleted);
            }
            this.InvokeAsync("CircuitElementChangedNotification", new object[] {
                        circuitElements}, this.CircuitElementChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Builds CircuitElementChangedNotificationCompletedEventArgs from the generic completion
        /// data for the subscriber.
        /// </summary>
        private void OnCircuitElementChangedNotificationOperationCompleted(object arg) {
            if ((this.CircuitElementChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CircuitElementChangedNotificationCompleted(this, new CircuitElementChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action URI names AVLChangedNotification; the header and binding settings match the
        /// other notifications.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/AVLChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] AVLChangedNotification([System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] AVLLocation[] events) {
            // The events array is sent as the single wrapped parameter.
            object[] results = this.Invoke("AVLChangedNotification", new object[] {
                        events});
            return ((errorObject[])(results[0]));
        }
        
        /// <summary>
        /// This parameter carries no XmlArrayItem attribute, but the serialization settings come
        /// from the blocking method's metadata, found by name, so the items are written the same
        /// way as in the blocking call.
        /// </summary>
        public System.IAsyncResult BeginAVLChangedNotification(AVLLocation[] events, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AVLChangedNotification", new object[] {
                        events}, callback, asyncState);
        }
        
        public errorObject[] EndAVLChangedNotification(System.IAsyncResult asyncResult) {
            // Collects the errorObject array for the AVL events, or rethrows the failure from the
            // exchange.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void AVLChangedNotificationAsync(AVLLocation[] events) {
            // Supplies a null userState.
            this.AVLChangedNotificationAsync(events, null);
        }
        
        public void AVLChangedNotificationAsync(AVLLocation[] events, object userState) {
            // Created lazily, one delegate per client instance.
            if ((this.AVLChangedNotificationOperationCompleted == null)) {
                this.AVLChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAVLChangedNotificationOperationCompleted);
            }
            this.InvokeAsync("AVLChangedNotification", new object[] {
                        events}, this.AVLChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the finished AVL call to its handler, if one is attached.
        /// </summary>
        private void OnAVLChangedNotificationOperationCompleted(object arg) {
            if ((this.AVLChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AVLChangedNotificationCompleted(this, new AVLChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Four operations below take a CDDevice array: add, changed, remove and retire. Only the
        /// operation name and action URI tell the server which one is meant, so the type system
        /// cannot catch a call to the wrong one.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/CDDeviceAddNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] CDDeviceAddNotification(CDDevice[] addedCDDs) {
            // Sends addedCDDs and returns the server's errors for the added devices.
            object[] results = this.Invoke("CDDeviceAddNotification", new object[] {
                        addedCDDs});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginCDDeviceAddNotification(CDDevice[] addedCDDs, System.AsyncCallback callback, object asyncState) {
            // Starts the device-add call asynchronously.
            return this.BeginInvoke("CDDeviceAddNotification", new object[] {
                        addedCDDs}, callback, asyncState);
        }
        
        public errorObject[] EndCDDeviceAddNotification(System.IAsyncResult asyncResult) {
            // Must pair with BeginCDDeviceAddNotification; passing an IAsyncResult from another
            // Begin call would unpack the wrong operation's reply.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void CDDeviceAddNotificationAsync(CDDevice[] addedCDDs) {
            // Forwards with a null userState.
            this.CDDeviceAddNotificationAsync(addedCDDs, null);
        }
        
        public void CDDeviceAddNotificationAsync(CDDevice[] addedCDDs, object userState) {
            // Built once on the first asynchronous device-add call.
            if ((this.CDDeviceAddNotificationOperationCompleted == null)) {
                this.CDDeviceAddNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCDDeviceAddNotificationOperationCompleted);
            }
            this.InvokeAsync("CDDeviceAddNotification", new object[] {
                        addedCDDs}, this.CDDeviceAddNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports a finished device-add call through CDDeviceAddNotificationCompletedEventArgs.
        /// </summary>
        private void OnCDDeviceAddNotificationOperationCompleted(object arg) {
            if ((this.CDDeviceAddNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CDDeviceAddNotificationCompleted(this, new CDDeviceAddNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same CDDevice array type as the add operation, but this action URI routes the records to
        /// the change notification.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/CDDeviceChangedNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] CDDeviceChangedNotification(CDDevice[] changedCDDs) {
            // Sends changedCDDs as the single parameter and blocks until the reply arrives.
            object[] results = this.Invoke("CDDeviceChangedNotification", new object[] {
                        changedCDDs});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginCDDeviceChangedNotification(CDDevice[] changedCDDs, System.AsyncCallback callback, object asyncState) {
            // Starts the device-change call; asyncState is returned on the IAsyncResult.
            return this.BeginInvoke("CDDeviceChangedNotification", new object[] {
                        changedCDDs}, callback, asyncState);
        }
        
        public errorObject[] EndCDDeviceChangedNotification(System.IAsyncResult asyncResult) {
            // Reads element 0 as the errorObject array once the device-change reply is in.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void CDDeviceChangedNotificationAsync(CDDevice[] changedCDDs) {
            this.CDDeviceChangedNotificationAsync(changedCDDs, null);
        }
        
        public void CDDeviceChangedNotificationAsync(CDDevice[] changedCDDs, object userState) {
            // The device-change callback field is filled on first use only.
            if ((this.CDDeviceChangedNotificationOperationCompleted == null)) {
                this.CDDeviceChangedNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCDDeviceChangedNotificationOperationCompleted);
            }
            this.InvokeAsync("CDDeviceChangedNotification", new object[] {
                        changedCDDs}, this.CDDeviceChangedNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the device-change completion handler, if any, with the generic results passed
        /// across unchanged.
        /// </summary>
        private void OnCDDeviceChangedNotificationOperationCompleted(object arg) {
            if ((this.CDDeviceChangedNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CDDeviceChangedNotificationCompleted(this, new CDDeviceChangedNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes CDDeviceExchange records instead of CDDevice, so this is the one device operation
        /// that carries a dedicated exchange type.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/CDDeviceExchangeNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] CDDeviceExchangeNotification(CDDeviceExchange[] CDDChangeout) {
            // The CDDChangeout array is sent as the one wrapped parameter.
            object[] results = this.Invoke("CDDeviceExchangeNotification", new object[] {
                        CDDChangeout});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginCDDeviceExchangeNotification(CDDeviceExchange[] CDDChangeout, System.AsyncCallback callback, object asyncState) {
            // Starts the exchange call without waiting for the reply.
            return this.BeginInvoke("CDDeviceExchangeNotification", new object[] {
                        CDDChangeout}, callback, asyncState);
        }
        
        public errorObject[] EndCDDeviceExchangeNotification(System.IAsyncResult asyncResult) {
            // Waits for the exchange reply if needed and returns its errorObject array.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void CDDeviceExchangeNotificationAsync(CDDeviceExchange[] CDDChangeout) {
            // Forwards with a null userState.
            this.CDDeviceExchangeNotificationAsync(CDDChangeout, null);
        }
        
        public void CDDeviceExchangeNotificationAsync(CDDeviceExchange[] CDDChangeout, object userState) {
            // Created on the first asynchronous exchange call and reused after that.
            if ((this.CDDeviceExchangeNotificationOperationCompleted == null)) {
                this.CDDeviceExchangeNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCDDeviceExchangeNotificationOperationCompleted);
            }
            this.InvokeAsync("CDDeviceExchangeNotification", new object[] {
                        CDDChangeout}, this.CDDeviceExchangeNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the finished exchange call to its subscriber through
        /// CDDeviceExchangeNotificationCompletedEventArgs.
        /// </summary>
        private void OnCDDeviceExchangeNotificationOperationCompleted(object arg) {
            if ((this.CDDeviceExchangeNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CDDeviceExchangeNotificationCompleted(this, new CDDeviceExchangeNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The remove operation shares the CDDevice array type with add, changed and retire; only
        /// this action URI and name set it apart.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/CDDeviceRemoveNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] CDDeviceRemoveNotification(CDDevice[] removedCDDs) {
            // Sends removedCDDs and blocks for the server's errors.
            object[] results = this.Invoke("CDDeviceRemoveNotification", new object[] {
                        removedCDDs});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginCDDeviceRemoveNotification(CDDevice[] removedCDDs, System.AsyncCallback callback, object asyncState) {
            // Starts the device-remove call asynchronously.
            return this.BeginInvoke("CDDeviceRemoveNotification", new object[] {
                        removedCDDs}, callback, asyncState);
        }
        
        public errorObject[] EndCDDeviceRemoveNotification(System.IAsyncResult asyncResult) {
            // Collects the device-remove result, or rethrows the failure from the exchange.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void CDDeviceRemoveNotificationAsync(CDDevice[] removedCDDs) {
            this.CDDeviceRemoveNotificationAsync(removedCDDs, null);
        }
        
        public void CDDeviceRemoveNotificationAsync(CDDevice[] removedCDDs, object userState) {
            // Lazily created callback for device removals.
            if ((this.CDDeviceRemoveNotificationOperationCompleted == null)) {
                this.CDDeviceRemoveNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCDDeviceRemoveNotificationOperationCompleted);
            }
            this.InvokeAsync("CDDeviceRemoveNotification", new object[] {
                        removedCDDs}, this.CDDeviceRemoveNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the finished device-remove call to its handler, if one is attached.
        /// </summary>
        private void OnCDDeviceRemoveNotificationOperationCompleted(object arg) {
            if ((this.CDDeviceRemoveNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CDDeviceRemoveNotificationCompleted(this, new CDDeviceRemoveNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Retire is the fourth operation on the CDDevice array type; its action URI keeps it apart
        /// from remove.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/CDDeviceRetireNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] CDDeviceRetireNotification(CDDevice[] retiredCDDs) {
            // Sends retiredCDDs as the one parameter and waits for the reply.
            object[] results = this.Invoke("CDDeviceRetireNotification", new object[] {
                        retiredCDDs});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginCDDeviceRetireNotification(CDDevice[] retiredCDDs, System.AsyncCallback callback, object asyncState) {
            // Starts the device-retire call; callback runs when the reply is ready.
            return this.BeginInvoke("CDDeviceRetireNotification", new object[] {
                        retiredCDDs}, callback, asyncState);
        }
        
        public errorObject[] EndCDDeviceRetireNotification(System.IAsyncResult asyncResult) {
            // Unpacks the device-retire reply the same way as the blocking form.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void CDDeviceRetireNotificationAsync(CDDevice[] retiredCDDs) {
            this.CDDeviceRetireNotificationAsync(retiredCDDs, null);
        }
        
        public void CDDeviceRetireNotificationAsync(CDDevice[] retiredCDDs, object userState) {
            // Created once on the first asynchronous retire call.
            if ((this.CDDeviceRetireNotificationOperationCompleted == null)) {
                this.CDDeviceRetireNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCDDeviceRetireNotificationOperationCompleted);
            }
            this.InvokeAsync("CDDeviceRetireNotification", new object[] {
                        retiredCDDs}, this.CDDeviceRetireNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports a finished retire call through CDDeviceRetireNotificationCompletedEventArgs.
        /// </summary>
        private void OnCDDeviceRetireNotificationOperationCompleted(object arg) {
            if ((this.CDDeviceRetireNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CDDeviceRetireNotificationCompleted(this, new CDDeviceRetireNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends loadManagementDevice records; the header and binding match the other
        /// notifications.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MultiSpeakMsgHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.multispeak.org/Version_3.0/LMDeviceAddNotification", RequestNamespace="http://www.multispeak.org/Version_3.0", ResponseNamespace="http://www.multispeak.org/Version_3.0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public errorObject[] LMDeviceAddNotification(loadManagementDevice[] addedLMDs) {
            // Serializes addedLMDs as the single wrapped parameter and blocks until the reply
            // arrives.
            object[] results = this.Invoke("LMDeviceAddNotification", new object[] {
                        addedLMDs});
            return ((errorObject[])(results[0]));
        }
        
        public System.IAsyncResult BeginLMDeviceAddNotification(loadManagementDevice[] addedLMDs, System.AsyncCallback callback, object asyncState) {
            // Starts the load-management add call asynchronously.
            return this.BeginInvoke("LMDeviceAddNotification", new object[] {
                        addedLMDs}, callback, asyncState);
        }
        
        public errorObject[] EndLMDeviceAddNotification(System.IAsyncResult asyncResult) {
            // Returns the errorObject array for the added load-management devices, or rethrows a
            // failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((errorObject[])(results[0]));
        }
        
        public void LMDeviceAddNotificationAsync(loadManagementDevice[] addedLMDs) {
            // Forwards with a null userState.
            this.LMDeviceAddNotificationAsync(addedLMDs, null);
        }
        
        public void LMDeviceAddNotificationAsync(loadManagementDevice[] addedLMDs, object userState) {
            // The last lazily created callback in this class; the pattern is the same as for every
            // other operation.
            if ((this.LMDeviceAddNotificationOperationCompleted == null)) {
                this.LMDeviceAddNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLMDeviceAddNotificationOperationCompleted);
            }
            this.InvokeAsync("LMDeviceAddNotification", new object[] {
                        addedLMDs}, this.LMDeviceAddNotificationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the load-management add completion handler when one is attached.
        /// </summary>
        private void OnLMDeviceAddNotificationOperationCompleted(object arg) {
            if ((this.LMDeviceAddNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LMDeviceAddNotificationCompleted(this, new LMDeviceAddNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
