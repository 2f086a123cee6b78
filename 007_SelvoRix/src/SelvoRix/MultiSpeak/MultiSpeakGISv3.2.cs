namespace SelvoRix.MultiSpeak { using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private GetMeterConnectivityBySubstationCompletedEventHandler eq;
        private GetAllPolesCompletedEventHandler er;
        private GetModifiedPolesCompletedEventHandler es;
        private GetPoleByPoleNumberCompletedEventHandler et;
        private GetAllServiceLocationNetworkCompletedEventHandler eu;
        private GetModifiedServiceLocationNetworkCompletedEventHandler ev;
        private GetServiceLocationNetworkByServLocCompletedEventHandler ew;
        private GetServiceLocationNetworkByAccountNumberCompletedEventHandler ex;
        private GetAllTransformerBanksCompletedEventHandler ey;
        private GetModifiedTransformerBanksCompletedEventHandler ez;
        private GetTransformerBankByBankIDCompletedEventHandler fa;
        private GetTransformerBankByUnitIdCompletedEventHandler fb;
        private ModifyGISFeatureDataCompletedEventHandler fc;
        private ModifyGISDataForTransformerBankCompletedEventHandler fd;
        private ModifyGISDataForServiceLocationCompletedEventHandler fe;
        private ModifyGISDataForPoleCompletedEventHandler ff;
        private LoadManagementDeviceChangedNotificationCompletedEventHandler fg;
        private WorkOrderChangedNotificationToGISCompletedEventHandler fh;
        private MaterialManagementAssemblyNotificationCompletedEventHandler fi;
        private CustomerChangedNotificationCompletedEventHandler fj;
        private ServiceLocationChangedNotificationCompletedEventHandler fk;
        private MeterChangedNotificationCompletedEventHandler fl;
        private TransformerBankChangedNotificationCompletedEventHandler fm;
        private PoleChangedNotificationCompletedEventHandler fn;
        private UsageChangedNotificationCompletedEventHandler fo;
        
        /// <summary>
        /// Subscriptions are lock-free. Each accessor reads the backing field, builds a new
        /// invocation list, and publishes it only if the field still holds the list it started
        /// from. If another thread changed the field first, the loop retries with that thread's
        /// list, so concurrent adds and removes are never lost.
        /// </summary>
        public event GetMeterConnectivityBySubstationCompletedEventHandler GetMeterConnectivityBySubstationCompleted {
            add {
                // Take one snapshot of eq before the loop. Later passes reuse the value
                // CompareExchange returned rather than reading the field again.
                GetMeterConnectivityBySubstationCompletedEventHandler b = eq;
                GetMeterConnectivityBySubstationCompletedEventHandler current;
                do {
                    current = b;
                    // Delegate.Combine never changes current; it returns a new list. With a null
                    // value it returns current unchanged, so subscribing null is a no-op. Adding
                    // the same handler twice puts it in the list twice, and it then runs twice per
                    // completion.
                    GetMeterConnectivityBySubstationCompletedEventHandler after = ((GetMeterConnectivityBySubstationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // CompareExchange stores after only if eq still equals current, and it always
                    // returns the value it found. That return value tells the loop whether the
                    // store happened.
                    b = System.Threading.Interlocked.CompareExchange(ref eq, after, current);
                }
                while (((object)b != (object)current));
            }
            // Mirrors the add accessor, with the same retry rule, so a remove that races an add on
            // another thread cannot drop that add.
            remove {
                GetMeterConnectivityBySubstationCompletedEventHandler b = eq;
                GetMeterConnectivityBySubstationCompletedEventHandler current;
                do {
                    current = b;
                    // Delegate.Remove takes out the last matching occurrence only. If one handler
                    // was added twice, it must be removed twice. Removing a handler that is not in
                    // the list returns current unchanged, and the loop exits on its first pass.
                    // Removing the only handler yields null, so raisers must handle an empty
                    // event.
                    GetMeterConnectivityBySubstationCompletedEventHandler after = ((GetMeterConnectivityBySubstationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref eq, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same compare-and-swap pattern as GetMeterConnectivityBySubstationCompleted, on its own
        /// field er. Each event below owns a separate field, so handlers for one operation never
        /// fire for another.
        /// </summary>
        public event GetAllPolesCompletedEventHandler GetAllPolesCompleted {
            add {
                GetAllPolesCompletedEventHandler b = er;
                GetAllPolesCompletedEventHandler current;
                do {
                    current = b;
                    GetAllPolesCompletedEventHandler after = ((GetAllPolesCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // A failed exchange here means another thread changed er in between. The list
                    // it returned becomes the base for the next pass.
                    b = System.Threading.Interlocked.CompareExchange(ref er, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetAllPolesCompletedEventHandler b = er;
                GetAllPolesCompletedEventHandler current;
                do {
                    current = b;
                    GetAllPolesCompletedEventHandler after = ((GetAllPolesCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    // Removing a handler that was never added leaves er unchanged.
                    b = System.Threading.Interlocked.CompareExchange(ref er, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by es. Events tied to the modified-poles request must not
        /// share the field used for the all-poles request.
        /// </summary>
        public event GetModifiedPolesCompletedEventHandler GetModifiedPolesCompleted {
            add {
                GetModifiedPolesCompletedEventHandler b = es;
                GetModifiedPolesCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedPolesCompletedEventHandler after = ((GetModifiedPolesCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref es, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetModifiedPolesCompletedEventHandler b = es;
                GetModifiedPolesCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedPolesCompletedEventHandler after = ((GetModifiedPolesCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref es, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by et.
        /// </summary>
        public event GetPoleByPoleNumberCompletedEventHandler GetPoleByPoleNumberCompleted {
            add {
                GetPoleByPoleNumberCompletedEventHandler b = et;
                GetPoleByPoleNumberCompletedEventHandler current;
                do {
                    current = b;
                    GetPoleByPoleNumberCompletedEventHandler after = ((GetPoleByPoleNumberCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref et, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetPoleByPoleNumberCompletedEventHandler b = et;
                GetPoleByPoleNumberCompletedEventHandler current;
                do {
                    current = b;
                    GetPoleByPoleNumberCompletedEventHandler after = ((GetPoleByPoleNumberCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref et, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by eu.
        /// </summary>
        public event GetAllServiceLocationNetworkCompletedEventHandler GetAllServiceLocationNetworkCompleted {
            add {
                GetAllServiceLocationNetworkCompletedEventHandler b = eu;
                GetAllServiceLocationNetworkCompletedEventHandler current;
                do {
                    current = b;
                    GetAllServiceLocationNetworkCompletedEventHandler after = ((GetAllServiceLocationNetworkCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref eu, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetAllServiceLocationNetworkCompletedEventHandler b = eu;
                GetAllServiceLocationNetworkCompletedEventHandler current;
                do {
                    current = b;
                    GetAllServiceLocationNetworkCompletedEventHandler after = ((GetAllServiceLocationNetworkCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref eu, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by ev.
        /// </summary>
        public event GetModifiedServiceLocationNetworkCompletedEventHandler GetModifiedServiceLocationNetworkCompleted {
            add {
                GetModifiedServiceLocationNetworkCompletedEventHandler b = ev;
                GetModifiedServiceLocationNetworkCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedServiceLocationNetworkCompletedEventHandler after = ((GetModifiedServiceLocationNetworkCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ev, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetModifiedServiceLocationNetworkCompletedEventHandler b = ev;
                GetModifiedServiceLocationNetworkCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedServiceLocationNetworkCompletedEventHandler after = ((GetModifiedServiceLocationNetworkCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ev, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by ew.
        /// </summary>
        public event GetServiceLocationNetworkByServLocCompletedEventHandler GetServiceLocationNetworkByServLocCompleted {
            add {
                GetServiceLocationNetworkByServLocCompletedEventHandler b = ew;
                GetServiceLocationNetworkByServLocCompletedEventHandler current;
                do {
                    current = b;
                    GetServiceLocationNetworkByServLocCompletedEventHandler after = ((GetServiceLocationNetworkByServLocCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ew, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetServiceLocationNetworkByServLocCompletedEventHandler b = ew;
                GetServiceLocationNetworkByServLocCompletedEventHandler current;
                do {
                    current = b;
                    GetServiceLocationNetworkByServLocCompletedEventHandler after = ((GetServiceLocationNetworkByServLocCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ew, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by ex.
        /// </summary>
        public event GetServiceLocationNetworkByAccountNumberCompletedEventHandler GetServiceLocationNetworkByAccountNumberCompleted {
            add {
                GetServiceLocationNetworkByAccountNumberCompletedEventHandler b = ex;
                GetServiceLocationNetworkByAccountNumberCompletedEventHandler current;
                do {
                    current = b;
                    GetServiceLocationNetworkByAccountNumberCompletedEventHandler after = ((GetServiceLocationNetworkByAccountNumberCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ex, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetServiceLocationNetworkByAccountNumberCompletedEventHandler b = ex;
                GetServiceLocationNetworkByAccountNumberCompletedEventHandler current;
                do {
                    current = b;
                    GetServiceLocationNetworkByAccountNumberCompletedEventHandler after = ((GetServiceLocationNetworkByAccountNumberCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ex, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by ey.
        /// </summary>
        public event GetAllTransformerBanksCompletedEventHandler GetAllTransformerBanksCompleted {
            add {
                GetAllTransformerBanksCompletedEventHandler b = ey;
                GetAllTransformerBanksCompletedEventHandler current;
                do {
                    current = b;
                    GetAllTransformerBanksCompletedEventHandler after = ((GetAllTransformerBanksCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ey, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetAllTransformerBanksCompletedEventHandler b = ey;
                GetAllTransformerBanksCompletedEventHandler current;
                do {
                    current = b;
                    GetAllTransformerBanksCompletedEventHandler after = ((GetAllTransformerBanksCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ey, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by ez.
        /// </summary>
        public event GetModifiedTransformerBanksCompletedEventHandler GetModifiedTransformerBanksCompleted {
            add {
                GetModifiedTransformerBanksCompletedEventHandler b = ez;
                GetModifiedTransformerBanksCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedTransformerBanksCompletedEventHandler after = ((GetModifiedTransformerBanksCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ez, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetModifiedTransformerBanksCompletedEventHandler b = ez;
                GetModifiedTransformerBanksCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedTransformerBanksCompletedEventHandler after = ((GetModifiedTransformerBanksCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ez, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fa.
        /// </summary>
        public event GetTransformerBankByBankIDCompletedEventHandler GetTransformerBankByBankIDCompleted {
            add {
                GetTransformerBankByBankIDCompletedEventHandler b = fa;
                GetTransformerBankByBankIDCompletedEventHandler current;
                do {
                    current = b;
                    GetTransformerBankByBankIDCompletedEventHandler after = ((GetTransformerBankByBankIDCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fa, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetTransformerBankByBankIDCompletedEventHandler b = fa;
                GetTransformerBankByBankIDCompletedEventHandler current;
                do {
                    current = b;
                    GetTransformerBankByBankIDCompletedEventHandler after = ((GetTransformerBankByBankIDCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fa, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fb.
        /// </summary>
        public event GetTransformerBankByUnitIdCompletedEventHandler GetTransformerBankByUnitIdCompleted {
            add {
                GetTransformerBankByUnitIdCompletedEventHandler b = fb;
                GetTransformerBankByUnitIdCompletedEventHandler current;
                do {
                    current = b;
                    GetTransformerBankByUnitIdCompletedEventHandler after = ((GetTransformerBankByUnitIdCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fb, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetTransformerBankByUnitIdCompletedEventHandler b = fb;
                GetTransformerBankByUnitIdCompletedEventHandler current;
                do {
                    current = b;
                    GetTransformerBankByUnitIdCompletedEventHandler after = ((GetTransformerBankByUnitIdCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fb, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fc. As with every event here, a null value leaves the
        /// list unchanged.
        /// </summary>
        public event ModifyGISFeatureDataCompletedEventHandler ModifyGISFeatureDataCompleted {
            add {
                ModifyGISFeatureDataCompletedEventHandler b = fc;
                ModifyGISFeatureDataCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISFeatureDataCompletedEventHandler after = ((ModifyGISFeatureDataCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fc, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                ModifyGISFeatureDataCompletedEventHandler b = fc;
                ModifyGISFeatureDataCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISFeatureDataCompletedEventHandler after = ((ModifyGISFeatureDataCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fc, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fd.
        /// </summary>
        public event ModifyGISDataForTransformerBankCompletedEventHandler ModifyGISDataForTransformerBankCompleted {
            add {
                ModifyGISDataForTransformerBankCompletedEventHandler b = fd;
                ModifyGISDataForTransformerBankCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForTransformerBankCompletedEventHandler after = ((ModifyGISDataForTransformerBankCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fd, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                ModifyGISDataForTransformerBankCompletedEventHandler b = fd;
                ModifyGISDataForTransformerBankCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForTransformerBankCompletedEventHandler after = ((ModifyGISDataForTransformerBankCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fd, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fe.
        /// </summary>
        public event ModifyGISDataForServiceLocationCompletedEventHandler ModifyGISDataForServiceLocationCompleted {
            add {
                ModifyGISDataForServiceLocationCompletedEventHandler b = fe;
                ModifyGISDataForServiceLocationCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForServiceLocationCompletedEventHandler after = ((ModifyGISDataForServiceLocationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fe, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                ModifyGISDataForServiceLocationCompletedEventHandler b = fe;
                ModifyGISDataForServiceLocationCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForServiceLocationCompletedEventHandler after = ((ModifyGISDataForServiceLocationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fe, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by ff.
        /// </summary>
        public event ModifyGISDataForPoleCompletedEventHandler ModifyGISDataForPoleCompleted {
            add {
                ModifyGISDataForPoleCompletedEventHandler b = ff;
                ModifyGISDataForPoleCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForPoleCompletedEventHandler after = ((ModifyGISDataForPoleCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ff, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                ModifyGISDataForPoleCompletedEventHandler b = ff;
                ModifyGISDataForPoleCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForPoleCompletedEventHandler after = ((ModifyGISDataForPoleCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref ff, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fg.
        /// </summary>
        public event LoadManagementDeviceChangedNotificationCompletedEventHandler LoadManagementDeviceChangedNotificationCompleted {
            add {
                LoadManagementDeviceChangedNotificationCompletedEventHandler b = fg;
                LoadManagementDeviceChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    LoadManagementDeviceChangedNotificationCompletedEventHandler after = ((LoadManagementDeviceChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fg, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                LoadManagementDeviceChangedNotificationCompletedEventHandler b = fg;
                LoadManagementDeviceChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    LoadManagementDeviceChangedNotificationCompletedEventHandler after = ((LoadManagementDeviceChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fg, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fh.
        /// </summary>
        public event WorkOrderChangedNotificationToGISCompletedEventHandler WorkOrderChangedNotificationToGISCompleted {
            add {
                WorkOrderChangedNotificationToGISCompletedEventHandler b = fh;
                WorkOrderChangedNotificationToGISCompletedEventHandler current;
                do {
                    current = b;
                    WorkOrderChangedNotificationToGISCompletedEventHandler after = ((WorkOrderChangedNotificationToGISCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fh, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                WorkOrderChangedNotificationToGISCompletedEventHandler b = fh;
                WorkOrderChangedNotificationToGISCompletedEventHandler current;
                do {
                    current = b;
                    WorkOrderChangedNotificationToGISCompletedEventHandler after = ((WorkOrderChangedNotificationToGISCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fh, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fi.
        /// </summary>
        public event MaterialManagementAssemblyNotificationCompletedEventHandler MaterialManagementAssemblyNotificationCompleted {
            add {
                MaterialManagementAssemblyNotificationCompletedEventHandler b = fi;
                MaterialManagementAssemblyNotificationCompletedEventHandler current;
                do {
                    current = b;
                    MaterialManagementAssemblyNotificationCompletedEventHandler after = ((MaterialManagementAssemblyNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fi, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                MaterialManagementAssemblyNotificationCompletedEventHandler b = fi;
                MaterialManagementAssemblyNotificationCompletedEventHandler current;
                do {
                    current = b;
                    MaterialManagementAssemblyNotificationCompletedEventHandler after = ((MaterialManagementAssemblyNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fi, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fj. Duplicate subscriptions each receive the
        /// completion.
        /// </summary>
        public event CustomerChangedNotificationCompletedEventHandler CustomerChangedNotificationCompleted {
            add {
                CustomerChangedNotificationCompletedEventHandler b = fj;
                CustomerChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    CustomerChangedNotificationCompletedEventHandler after = ((CustomerChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fj, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                CustomerChangedNotificationCompletedEventHandler b = fj;
                CustomerChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    CustomerChangedNotificationCompletedEventHandler after = ((CustomerChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fj, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fk.
        /// </summary>
        public event ServiceLocationChangedNotificationCompletedEventHandler ServiceLocationChangedNotificationCompleted {
            add {
                ServiceLocationChangedNotificationCompletedEventHandler b = fk;
                ServiceLocationChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    ServiceLocationChangedNotificationCompletedEventHandler after = ((ServiceLocationChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fk, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                ServiceLocationChangedNotificationCompletedEventHandler b = fk;
                ServiceLocationChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    ServiceLocationChangedNotificationCompletedEventHandler after = ((ServiceLocationChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fk, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fl.
        /// </summary>
        public event MeterChangedNotificationCompletedEventHandler MeterChangedNotificationCompleted {
            add {
                MeterChangedNotificationCompletedEventHandler b = fl;
                MeterChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    MeterChangedNotificationCompletedEventHandler after = ((MeterChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fl, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                MeterChangedNotificationCompletedEventHandler b = fl;
                MeterChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    MeterChangedNotificationCompletedEventHandler after = ((MeterChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fl, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fm.
        /// </summary>
        public event TransformerBankChangedNotificationCompletedEventHandler TransformerBankChangedNotificationCompleted {
            add {
                TransformerBankChangedNotificationCompletedEventHandler b = fm;
                TransformerBankChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    TransformerBankChangedNotificationCompletedEventHandler after = ((TransformerBankChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fm, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                TransformerBankChangedNotificationCompletedEventHandler b = fm;
                TransformerBankChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    TransformerBankChangedNotificationCompletedEventHandler after = ((TransformerBankChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fm, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fn.
        /// </summary>
        public event PoleChangedNotificationCompletedEventHandler PoleChangedNotificationCompleted {
            add {
                PoleChangedNotificationCompletedEventHandler b = fn;
                PoleChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    PoleChangedNotificationCompletedEventHandler after = ((PoleChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fn, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                PoleChangedNotificationCompletedEventHandler b = fn;
                PoleChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    PoleChangedNotificationCompletedEventHandler after = ((PoleChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref fn, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by fo. When adding another event, copy this whole shape.
        /// Keep the initial snapshot, the reference comparison, and a distinct backing field.
        /// </summary>
        public event UsageChangedNotificationCompletedEventHandler UsageChangedNotificationCompleted {
            add {
                UsageChangedNotificationCompletedEventHandler b = fo;
                UsageChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    UsageChangedNotificationCompletedEventHandler after = ((UsageChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // Suppose two threads subscribe at once to an empty list. Both read null. One
                    // stores [A] and the other's exchange returns [A], which is not null, so that
                    // thread retries and stores [A, B].
                    b = System.Threading.Interlocked.CompareExchange(ref fo, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                UsageChangedNotificationCompletedEventHandler b = fo;
                UsageChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    UsageChangedNotificationCompletedEventHandler after = ((UsageChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    // Suppose the list is [A, B, A] and A is removed. The result is [A, B],
                    // because only the last A is removed.
                    b = System.Threading.Interlocked.CompareExchange(ref fo, after, current);
                }
                while (((object)b != (object)current));
            }
        }
    }
}
