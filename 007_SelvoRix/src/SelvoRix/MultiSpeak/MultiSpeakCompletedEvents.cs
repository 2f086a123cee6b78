/*
 * Delivers the outcome of asynchronous MultiSpeak operations to their completion handlers. Each
 * typed operation pairs a delegate taking (object sender, args) with a one-line args class whose
 * only job is to fix the result type by closing the shared generic base over it. The base keeps
 * the reply's object array exactly as handed in, and on every read of Result it first lets
 * AsyncCompletedEventArgs throw for a failed or cancelled call, then casts element 0 of that
 * array. Operations declared with plain AsyncCompletedEventArgs give their handlers only Error,
 * Cancelled and UserState, with no result to read.
 */
namespace SelvoRix.MultiSpeak {
    using System;
    using System.ComponentModel;
    
    
    // The completion pattern every *Async operation shares: Result is results[0] of the reply, and reading it
    // rethrows the call's error (or throws when the call was cancelled).
    public abstract class MultiSpeakCompletedEventArgs<T> : AsyncCompletedEventArgs {
        /// <summary>
        /// Nothing here checks this array's length or element types; only element 0 is ever read,
        /// so an array of the wrong shape goes unnoticed until a handler reads Result.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Protected, so only the derived args classes reach it; exception, cancelled and userState
        /// go straight to AsyncCompletedEventArgs, which exposes them as Error, Cancelled and
        /// UserState, while only results stays in this class.
        /// </summary>
        protected MultiSpeakCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            // Keeps the array reference itself rather than a copy, and accepts null; a null array
            // only matters on a Result read that gets past the error and cancellation check.
            this.results = results;
        }
        
        /// <summary>
        /// Computed anew on every get with no cached value: each read repeats the error check and
        /// the cast, so a handler using the value several times can read it once into a local.
        /// </summary>
        public T Result {
            get {
                // Has to run before the indexing: with Error set, AsyncCompletedEventArgs throws a
                // TargetInvocationException whose InnerException is that Error, and with Cancelled
                // set it throws InvalidOperationException, so a failed call never reaches
                // results[0], even when results is null.
                this.RaiseExceptionIfNecessary();
                // Example outcomes: results = new object[] { null } returns null for these
                // reference-type results; new object[0] throws IndexOutOfRangeException; null
                // throws NullReferenceException; new object[] { "a" } with T = string[] throws
                // InvalidCastException.
                return ((T)(this.results[0]));
            }
        }
    }
    
    // Events that no operation of the proxy raises get the plain AsyncCompletedEventArgs.
    public delegate void PingURLCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// A handler of this delegate gets AsyncCompletedEventArgs, which has no Result property, so
    /// there is nothing typed to read; only Error, Cancelled and UserState are available.
    /// </summary>
    public delegate void GetMethodsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// Reading Error or Cancelled on AsyncCompletedEventArgs never throws, and nothing here calls
    /// RaiseExceptionIfNecessary, so a failure is visible only if the handler tests e.Error itself.
    /// </summary>
    public delegate void GetDomainNamesCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void GetDomainMembersCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// Because no result is read through these args, the throw-on-read behaviour of the generic
    /// base does not apply; a handler that ignores Error sees a failed call exactly like a
    /// successful one.
    /// </summary>
    public delegate void RequestRegistrationIDCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// Moving one of these plain delegates to a typed args class changes the handler signature, so
    /// every subscribed method would need its second parameter type changed to match.
    /// </summary>
    public delegate void RegisterForServiceCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    
    // The proxy has no UnregisterForService method to read its result type from; errorObject is assumed.
    public delegate void UnregisterForServiceCompletedEventHandler(object sender, UnregisterForServiceCompletedEventArgs e);
    /// <summary>
    /// Here T is a single errorObject, unlike the notification args further down whose T is
    /// errorObject[]; a handler written for one shape cannot read the other without a different
    /// cast.
    /// </summary>
    public class UnregisterForServiceCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject> { internal UnregisterForServiceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetRegistrationInfoByIDCompletedEventHandler(object sender, GetRegistrationInfoByIDCompletedEventArgs e);
    /// <summary>
    /// Result is one registrationInfo cast from element 0; if that element is null, Result returns
    /// null without throwing, so a handler has to test for null before using its members.
    /// </summary>
    public class GetRegistrationInfoByIDCompletedEventArgs : MultiSpeakCompletedEventArgs<registrationInfo> { internal GetRegistrationInfoByIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    /// <summary>
    /// The delegate names the concrete args class, yet through delegate parameter contravariance a
    /// method whose parameter is any base type, such as AsyncCompletedEventArgs, can still be
    /// attached.
    /// </summary>
    public delegate void GetPublishMethodsCompletedEventHandler(object sender, GetPublishMethodsCompletedEventArgs e);
    /// <summary>
    /// Result hands back the string[] stored in element 0 itself, since the cast makes no copy;
    /// changing the returned array changes what later reads of Result return.
    /// </summary>
    public class GetPublishMethodsCompletedEventArgs : MultiSpeakCompletedEventArgs<string[]> { internal GetPublishMethodsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetFeatureTypesCompletedEventHandler(object sender, GetFeatureTypesCompletedEventArgs e);
    /// <summary>
    /// These args classes add nothing beyond their base, so a method taking
    /// MultiSpeakCompletedEventArgs&lt;string[]&gt; can serve as the handler for every string[]
    /// operation in this file.
    /// </summary>
    public class GetFeatureTypesCompletedEventArgs : MultiSpeakCompletedEventArgs<string[]> { internal GetFeatureTypesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetModifiedFeaturesCompletedEventHandler(object sender, GetModifiedFeaturesCompletedEventArgs e);
    /// <summary>
    /// T is one MultiSpeak object rather than an array; the feature and connectivity operations
    /// below that share this type can share handler code through
    /// MultiSpeakCompletedEventArgs&lt;MultiSpeak&gt;.
    /// </summary>
    public class GetModifiedFeaturesCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetModifiedFeaturesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetFeaturesByBoundsCompletedEventHandler(object sender, GetFeaturesByBoundsCompletedEventArgs e);
    /// <summary>
    /// On a cancelled call, reading Result throws InvalidOperationException instead of returning
    /// null, so a handler expecting cancellations tests e.Cancelled before touching Result.
    /// </summary>
    public class GetFeaturesByBoundsCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetFeaturesByBoundsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetFeaturesByTypeCompletedEventHandler(object sender, GetFeaturesByTypeCompletedEventArgs e);
    public class GetFeaturesByTypeCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetFeaturesByTypeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetFeaturesByTypeAndBoundsCompletedEventHandler(object sender, GetFeaturesByTypeAndBoundsCompletedEventArgs e);
    /// <summary>
    /// Same MultiSpeak result as the other feature queries; the args classes differ only in name,
    /// so swapping which delegate a handler is attached to needs only its parameter type changed.
    /// </summary>
    public class GetFeaturesByTypeAndBoundsCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetFeaturesByTypeAndBoundsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetFeatureByTypeAndObjectIDCompletedEventHandler(object sender, GetFeatureByTypeAndObjectIDCompletedEventArgs e);
    /// <summary>
    /// The singular name does not change the result shape: Result is one MultiSpeak object here
    /// just as for the plural feature queries above.
    /// </summary>
    public class GetFeatureByTypeAndObjectIDCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetFeatureByTypeAndObjectIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void AVLChangedNotificationCompletedEventHandler(object sender, AVLChangedNotificationCompletedEventArgs e);
    /// <summary>
    /// T = errorObject[]; Result returns whatever array sits in element 0, which may be null or
    /// empty, since neither this class nor its base inspects it.
    /// </summary>
    public class AVLChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal AVLChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void CDDeviceAddNotificationCompletedEventHandler(object sender, CDDeviceAddNotificationCompletedEventArgs e);
    /// <summary>
    /// A handler for these notification replies reads an errorObject[] through Result; a null or
    /// empty array is returned as is, with no exception.
    /// </summary>
    public class CDDeviceAddNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal CDDeviceAddNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void CDDeviceChangedNotificationCompletedEventHandler(object sender, CDDeviceChangedNotificationCompletedEventArgs e);
    public class CDDeviceChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal CDDeviceChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void CDDeviceExchangeNotificationCompletedEventHandler(object sender, CDDeviceExchangeNotificationCompletedEventArgs e);
    /// <summary>
    /// RaiseExceptionIfNecessary tests Error before Cancelled, so when a call is both cancelled and
    /// failed, reading Result throws TargetInvocationException rather than
    /// InvalidOperationException.
    /// </summary>
    public class CDDeviceExchangeNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal CDDeviceExchangeNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void CDDeviceRemoveNotificationCompletedEventHandler(object sender, CDDeviceRemoveNotificationCompletedEventArgs e);
    public class CDDeviceRemoveNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal CDDeviceRemoveNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void CDDeviceRetireNotificationCompletedEventHandler(object sender, CDDeviceRetireNotificationCompletedEventArgs e);
    /// <summary>
    /// UserState is passed to the base untouched, so e.UserState returns exactly the object the
    /// args' creator supplied, which lets one handler tell concurrent calls apart.
    /// </summary>
    public class CDDeviceRetireNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal CDDeviceRetireNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void CircuitElementChangedNotificationCompletedEventHandler(object sender, CircuitElementChangedNotificationCompletedEventArgs e);
    /// <summary>
    /// As with every typed args class here, the constructor only forwards its four arguments to the
    /// generic base; all behaviour on a Result read lives there.
    /// </summary>
    public class CircuitElementChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal CircuitElementChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void LMDeviceAddNotificationCompletedEventHandler(object sender, LMDeviceAddNotificationCompletedEventArgs e);
    /// <summary>
    /// The constructor is internal, so code outside this assembly can only receive these args in a
    /// handler and cannot build one directly.
    /// </summary>
    public class LMDeviceAddNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal LMDeviceAddNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetAllBackgroundGraphicsCompletedEventHandler(object sender, GetAllBackgroundGraphicsCompletedEventArgs e);
    /// <summary>
    /// T = backgroundGraphics[]; the All and Modified variants share this type, so one handler
    /// taking MultiSpeakCompletedEventArgs&lt;backgroundGraphics[]&gt; fits both delegates.
    /// </summary>
    public class GetAllBackgroundGraphicsCompletedEventArgs : MultiSpeakCompletedEventArgs<backgroundGraphics[]> { internal GetAllBackgroundGraphicsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetModifiedBackgroundGraphicsCompletedEventHandler(object sender, GetModifiedBackgroundGraphicsCompletedEventArgs e);
    public class GetModifiedBackgroundGraphicsCompletedEventArgs : MultiSpeakCompletedEventArgs<backgroundGraphics[]> { internal GetModifiedBackgroundGraphicsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetAllSpatialFeatureGroupsCompletedEventHandler(object sender, GetAllSpatialFeatureGroupsCompletedEventArgs e);
    /// <summary>
    /// Result is a spatialFeatureGroup[] here, whereas the by-object-ID operation below yields a
    /// single spatialFeatureGroup; the two cannot share a handler parameter type.
    /// </summary>
    public class GetAllSpatialFeatureGroupsCompletedEventArgs : MultiSpeakCompletedEventArgs<spatialFeatureGroup[]> { internal GetAllSpatialFeatureGroupsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetModifiedSpatialFeatureGroupsCompletedEventHandler(object sender, GetModifiedSpatialFeatureGroupsCompletedEventArgs e);
    public class GetModifiedSpatialFeatureGroupsCompletedEventArgs : MultiSpeakCompletedEventArgs<spatialFeatureGroup[]> { internal GetModifiedSpatialFeatureGroupsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetBackgroundGraphicsByBoundsCompletedEventHandler(object sender, GetBackgroundGraphicsByBoundsCompletedEventArgs e);
    /// <summary>
    /// By-bounds background graphics also yield backgroundGraphics[], matching the All and Modified
    /// variants above.
    /// </summary>
    public class GetBackgroundGraphicsByBoundsCompletedEventArgs : MultiSpeakCompletedEventArgs<backgroundGraphics[]> { internal GetBackgroundGraphicsByBoundsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetSpatialFeatureGroupsByBoundsCompletedEventHandler(object sender, GetSpatialFeatureGroupsByBoundsCompletedEventArgs e);
    public class GetSpatialFeatureGroupsByBoundsCompletedEventArgs : MultiSpeakCompletedEventArgs<spatialFeatureGroup[]> { internal GetSpatialFeatureGroupsByBoundsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetSpatialFeatureGroupByObjectIDCompletedEventHandler(object sender, GetSpatialFeatureGroupByObjectIDCompletedEventArgs e);
    /// <summary>
    /// T is a single spatialFeatureGroup; if element 0 holds an array instead, reading Result
    /// throws InvalidCastException, because the cast checks the runtime type.
    /// </summary>
    public class GetSpatialFeatureGroupByObjectIDCompletedEventArgs : MultiSpeakCompletedEventArgs<spatialFeatureGroup> { internal GetSpatialFeatureGroupByObjectIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetSubstationNamesCompletedEventHandler(object sender, GetSubstationNamesCompletedEventArgs e);
    /// <summary>
    /// Another string[] result, read from element 0 without copying, with the same null and empty
    /// behaviour as the other array results.
    /// </summary>
    public class GetSubstationNamesCompletedEventArgs : MultiSpeakCompletedEventArgs<string[]> { internal GetSubstationNamesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetElectricalEquipmentCompletedEventHandler(object sender, GetElectricalEquipmentCompletedEventArgs e);
    public class GetElectricalEquipmentCompletedEventArgs : MultiSpeakCompletedEventArgs<string[]> { internal GetElectricalEquipmentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetDownlineConnectivityCompletedEventHandler(object sender, GetDownlineConnectivityCompletedEventArgs e);
    /// <summary>
    /// Downline, upline, child, parent, all and modified connectivity args all fix T to MultiSpeak,
    /// so handlers for these directions differ only in the args class named.
    /// </summary>
    public class GetDownlineConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetDownlineConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetUplineConnectivityCompletedEventHandler(object sender, GetUplineConnectivityCompletedEventArgs e);
    public class GetUplineConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetUplineConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetChildConnectivityCompletedEventHandler(object sender, GetChildConnectivityCompletedEventArgs e);
    public class GetChildConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetChildConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetParentConnectivityCompletedEventHandler(object sender, GetParentConnectivityCompletedEventArgs e);
    /// <summary>
    /// Result throws on a failed call before any cast, so a handler wrapping the read in try/catch
    /// sees TargetInvocationException and finds the real error in InnerException.
    /// </summary>
    public class GetParentConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetParentConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetAllConnectivityCompletedEventHandler(object sender, GetAllConnectivityCompletedEventArgs e);
    public class GetAllConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetAllConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetModifiedConnectivityCompletedEventHandler(object sender, GetModifiedConnectivityCompletedEventArgs e);
    /// <summary>
    /// Modified connectivity also returns one MultiSpeak object, consistent with the other
    /// connectivity args in this group.
    /// </summary>
    public class GetModifiedConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<MultiSpeak> { internal GetModifiedConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetDownlineCircuitElementsCompletedEventHandler(object sender, GetDownlineCircuitElementsCompletedEventArgs e);
    /// <summary>
    /// T = circuitElement[]; the downline, upline, child, parent, all and modified circuit-element
    /// args share it, so one handler type can serve all of them.
    /// </summary>
    public class GetDownlineCircuitElementsCompletedEventArgs : MultiSpeakCompletedEventArgs<circuitElement[]> { internal GetDownlineCircuitElementsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetUplineCircuitElementsCompletedEventHandler(object sender, GetUplineCircuitElementsCompletedEventArgs e);
    public class GetUplineCircuitElementsCompletedEventArgs : MultiSpeakCompletedEventArgs<circuitElement[]> { internal GetUplineCircuitElementsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetChildCircuitElementsCompletedEventHandler(object sender, GetChildCircuitElementsCompletedEventArgs e);
    public class GetChildCircuitElementsCompletedEventArgs : MultiSpeakCompletedEventArgs<circuitElement[]> { internal GetChildCircuitElementsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetParentCircuitElementsCompletedEventHandler(object sender, GetParentCircuitElementsCompletedEventArgs e);
    public class GetParentCircuitElementsCompletedEventArgs : MultiSpeakCompletedEventArgs<circuitElement[]> { internal GetParentCircuitElementsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetAllCircuitElementsCompletedEventHandler(object sender, GetAllCircuitElementsCompletedEventArgs e);
    public class GetAllCircuitElementsCompletedEventArgs : MultiSpeakCompletedEventArgs<circuitElement[]> { internal GetAllCircuitElementsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetModifiedCircuitElementsCompletedEventHandler(object sender, GetModifiedCircuitElementsCompletedEventArgs e);
    /// <summary>
    /// If element 0 holds a MultiSpeak object instead of a circuitElement[], reading Result throws
    /// InvalidCastException; the result type is checked only at that read.
    /// </summary>
    public class GetModifiedCircuitElementsCompletedEventArgs : MultiSpeakCompletedEventArgs<circuitElement[]> { internal GetModifiedCircuitElementsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetDownlineMeterConnectivityCompletedEventHandler(object sender, GetDownlineMeterConnectivityCompletedEventArgs e);
    /// <summary>
    /// T = meterConnectivity[]; downline, upline, sibling and by-substation meter args share it.
    /// </summary>
    public class GetDownlineMeterConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<meterConnectivity[]> { internal GetDownlineMeterConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetUplineMeterConnectivityCompletedEventHandler(object sender, GetUplineMeterConnectivityCompletedEventArgs e);
    public class GetUplineMeterConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<meterConnectivity[]> { internal GetUplineMeterConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetSiblingMeterConnectivityCompletedEventHandler(object sender, GetSiblingMeterConnectivityCompletedEventArgs e);
    public class GetSiblingMeterConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<meterConnectivity[]> { internal GetSiblingMeterConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetDeviceTreeConnectivityCompletedEventHandler(object sender, GetDeviceTreeConnectivityCompletedEventArgs e);
    /// <summary>
    /// Unlike its meterConnectivity[] neighbours, this args class fixes T to circuitElement[], so a
    /// handler written for the meter connectivity args cannot be attached to this delegate.
    /// </summary>
    public class GetDeviceTreeConnectivityCompletedEventArgs : MultiSpeakCompletedEventArgs<circuitElement[]> { internal GetDeviceTreeConnectivityCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetMeterConnectivityBySubstationCompletedEventHandler(object sender, GetMeterConnectivityBySubstationCompletedEventArgs e);
    public class GetMeterConnectivityBySubstationCompletedEventArgs : MultiSpeakCompletedEventArgs<meterConnectivity[]> { internal GetMeterConnectivityBySubstationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetAllPolesCompletedEventHandler(object sender, GetAllPolesCompletedEventArgs e);
    /// <summary>
    /// All and modified poles yield pole[], while the lookup by pole number below yields one pole,
    /// so their handlers need different parameter types.
    /// </summary>
    public class GetAllPolesCompletedEventArgs : MultiSpeakCompletedEventArgs<pole[]> { internal GetAllPolesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetModifiedPolesCompletedEventHandler(object sender, GetModifiedPolesCompletedEventArgs e);
    public class GetModifiedPolesCompletedEventArgs : MultiSpeakCompletedEventArgs<pole[]> { internal GetModifiedPolesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetPoleByPoleNumberCompletedEventHandler(object sender, GetPoleByPoleNumberCompletedEventArgs e);
    /// <summary>
    /// Result is a single pole, or null when element 0 is null, without any exception in that case.
    /// </summary>
    public class GetPoleByPoleNumberCompletedEventArgs : MultiSpeakCompletedEventArgs<pole> { internal GetPoleByPoleNumberCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetAllServiceLocationNetworkCompletedEventHandler(object sender, GetAllServiceLocationNetworkCompletedEventArgs e);
    /// <summary>
    /// T = serviceLocation[]; the all, modified and by-account-number variants share it, unlike the
    /// single serviceLocation of the by-location lookup.
    /// </summary>
    public class GetAllServiceLocationNetworkCompletedEventArgs : MultiSpeakCompletedEventArgs<serviceLocation[]> { internal GetAllServiceLocationNetworkCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetModifiedServiceLocationNetworkCompletedEventHandler(object sender, GetModifiedServiceLocationNetworkCompletedEventArgs e);
    public class GetModifiedServiceLocationNetworkCompletedEventArgs : MultiSpeakCompletedEventArgs<serviceLocation[]> { internal GetModifiedServiceLocationNetworkCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetServiceLocationNetworkByServLocCompletedEventHandler(object sender, GetServiceLocationNetworkByServLocCompletedEventArgs e);
    /// <summary>
    /// Result is one serviceLocation; a reply whose element 0 is an array would make Result throw
    /// InvalidCastException.
    /// </summary>
    public class GetServiceLocationNetworkByServLocCompletedEventArgs : MultiSpeakCompletedEventArgs<serviceLocation> { internal GetServiceLocationNetworkByServLocCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetServiceLocationNetworkByAccountNumberCompletedEventHandler(object sender, GetServiceLocationNetworkByAccountNumberCompletedEventArgs e);
    /// <summary>
    /// Looking up by account number yields serviceLocation[] rather than one serviceLocation, so a
    /// handler must allow for several entries, or none.
    /// </summary>
    public class GetServiceLocationNetworkByAccountNumberCompletedEventArgs : MultiSpeakCompletedEventArgs<serviceLocation[]> { internal GetServiceLocationNetworkByAccountNumberCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetAllTransformerBanksCompletedEventHandler(object sender, GetAllTransformerBanksCompletedEventArgs e);
    /// <summary>
    /// T = transformerBank[] for the all and modified variants; the two single-bank lookups below
    /// fix T to one transformerBank.
    /// </summary>
    public class GetAllTransformerBanksCompletedEventArgs : MultiSpeakCompletedEventArgs<transformerBank[]> { internal GetAllTransformerBanksCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetModifiedTransformerBanksCompletedEventHandler(object sender, GetModifiedTransformerBanksCompletedEventArgs e);
    public class GetModifiedTransformerBanksCompletedEventArgs : MultiSpeakCompletedEventArgs<transformerBank[]> { internal GetModifiedTransformerBanksCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetTransformerBankByBankIDCompletedEventHandler(object sender, GetTransformerBankByBankIDCompletedEventArgs e);
    public class GetTransformerBankByBankIDCompletedEventArgs : MultiSpeakCompletedEventArgs<transformerBank> { internal GetTransformerBankByBankIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void GetTransformerBankByUnitIdCompletedEventHandler(object sender, GetTransformerBankByUnitIdCompletedEventArgs e);
    /// <summary>
    /// Lookup by unit ID returns the same single transformerBank type as lookup by bank ID, so one
    /// handler taking MultiSpeakCompletedEventArgs&lt;transformerBank&gt; fits both.
    /// </summary>
    public class GetTransformerBankByUnitIdCompletedEventArgs : MultiSpeakCompletedEventArgs<transformerBank> { internal GetTransformerBankByUnitIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void ModifyGISFeatureDataCompletedEventHandler(object sender, ModifyGISFeatureDataCompletedEventArgs e);
    /// <summary>
    /// The GIS modification args return errorObject[], the same shape as the change notifications,
    /// so handlers for both can share a parameter type.
    /// </summary>
    public class ModifyGISFeatureDataCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal ModifyGISFeatureDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void ModifyGISDataForTransformerBankCompletedEventHandler(object sender, ModifyGISDataForTransformerBankCompletedEventArgs e);
    public class ModifyGISDataForTransformerBankCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal ModifyGISDataForTransformerBankCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void ModifyGISDataForServiceLocationCompletedEventHandler(object sender, ModifyGISDataForServiceLocationCompletedEventArgs e);
    public class ModifyGISDataForServiceLocationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal ModifyGISDataForServiceLocationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void ModifyGISDataForPoleCompletedEventHandler(object sender, ModifyGISDataForPoleCompletedEventArgs e);
    /// <summary>
    /// Result is the errorObject[] from element 0, returned by reference; a handler that sorts or
    /// clears it changes what later reads return.
    /// </summary>
    public class ModifyGISDataForPoleCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal ModifyGISDataForPoleCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void LoadManagementDeviceChangedNotificationCompletedEventHandler(object sender, LoadManagementDeviceChangedNotificationCompletedEventArgs e);
    /// <summary>
    /// Change-notification args from here to the end of the file all fix T to errorObject[],
    /// matching the earlier notification group.
    /// </summary>
    public class LoadManagementDeviceChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal LoadManagementDeviceChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void WorkOrderChangedNotificationToGISCompletedEventHandler(object sender, WorkOrderChangedNotificationToGISCompletedEventArgs e);
    public class WorkOrderChangedNotificationToGISCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal WorkOrderChangedNotificationToGISCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void MaterialManagementAssemblyNotificationCompletedEventHandler(object sender, MaterialManagementAssemblyNotificationCompletedEventArgs e);
    public class MaterialManagementAssemblyNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal MaterialManagementAssemblyNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void CustomerChangedNotificationCompletedEventHandler(object sender, CustomerChangedNotificationCompletedEventArgs e);
    public class CustomerChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal CustomerChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void ServiceLocationChangedNotificationCompletedEventHandler(object sender, ServiceLocationChangedNotificationCompletedEventArgs e);
    /// <summary>
    /// A cancelled notification call makes Result throw InvalidOperationException even if an array
    /// sits in element 0, because the cancellation check runs before indexing.
    /// </summary>
    public class ServiceLocationChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal ServiceLocationChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void MeterChangedNotificationCompletedEventHandler(object sender, MeterChangedNotificationCompletedEventArgs e);
    public class MeterChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal MeterChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void TransformerBankChangedNotificationCompletedEventHandler(object sender, TransformerBankChangedNotificationCompletedEventArgs e);
    public class TransformerBankChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal TransformerBankChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void PoleChangedNotificationCompletedEventHandler(object sender, PoleChangedNotificationCompletedEventArgs e);
    public class PoleChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal PoleChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
    public delegate void UsageChangedNotificationCompletedEventHandler(object sender, UsageChangedNotificationCompletedEventArgs e);
    /// <summary>
    /// Last of the notification args; like the rest, it adds only a constructor, so new operations
    /// follow the same delegate-plus-args pattern with their own T.
    /// </summary>
    public class UsageChangedNotificationCompletedEventArgs : MultiSpeakCompletedEventArgs<errorObject[]> { internal UsageChangedNotificationCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { } }
}
