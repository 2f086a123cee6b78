/*
 * Keeps the subscriber lists for the completion events of this SOAP client, one event per GIS
 * query, GIS update or change-notification operation. Callers can attach and detach handlers from
 * several threads at once without losing an update. Each event stores its handlers in its own
 * private delegate field, which is null when nobody is subscribed. Every add and remove accessor
 * runs the same loop: read the field, build a new combined or reduced delegate, and publish it
 * with Interlocked.CompareExchange, retrying if another thread replaced the field in between. No
 * lock is taken and no handler is invoked here; the accessors only change which handlers are
 * stored.
 */
namespace SelvoRix.MultiSpeak { using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Holds the invocation list for the connectivity-by-substation completion event, or null
        /// when empty. Like every field below, it is replaced as a whole and never edited in place,
        /// because a delegate's invocation list cannot change after the delegate is created.
        /// </summary>
        private GetMeterConnectivityBySubstationCompletedEventHandler getMeterConnectivityBySubstationCompleted;
        private GetAllPolesCompletedEventHandler getAllPolesCompleted;
        private GetModifiedPolesCompletedEventHandler getModifiedPolesCompleted;
        private GetPoleByPoleNumberCompletedEventHandler getPoleByPoleNumberCompleted;
        /// <summary>
        /// Four service-location-network lists, one per request shape: all, modified, by service
        /// location and by account number. Each is written through its own event's accessors.
        /// </summary>
        private GetAllServiceLocationNetworkCompletedEventHandler getAllServiceLocationNetworkCompleted;
        private GetModifiedServiceLocationNetworkCompletedEventHandler getModifiedServiceLocationNetworkCompleted;
        private GetServiceLocationNetworkByServLocCompletedEventHandler getServiceLocationNetworkByServLocCompleted;
        private GetServiceLocationNetworkByAccountNumberCompletedEventHandler getServiceLocationNetworkByAccountNumberCompleted;
        private GetAllTransformerBanksCompletedEventHandler getAllTransformerBanksCompleted;
        private GetModifiedTransformerBanksCompletedEventHandler getModifiedTransformerBanksCompleted;
        private GetTransformerBankByBankIDCompletedEventHandler getTransformerBankByBankIDCompleted;
        private GetTransformerBankByUnitIdCompletedEventHandler getTransformerBankByUnitIdCompleted;
        /// <summary>
        /// These four lists back the completion events of update requests rather than queries, and
        /// they share no storage with the Get lists above.
        /// </summary>
        private ModifyGISFeatureDataCompletedEventHandler modifyGISFeatureDataCompleted;
        private ModifyGISDataForTransformerBankCompletedEventHandler modifyGISDataForTransformerBankCompleted;
        private ModifyGISDataForServiceLocationCompletedEventHandler modifyGISDataForServiceLocationCompleted;
        private ModifyGISDataForPoleCompletedEventHandler modifyGISDataForPoleCompleted;
        /// <summary>
        /// From here to the end, each field backs the completion of a change notification, with the
        /// same null-when-empty rule.
        /// </summary>
        private LoadManagementDeviceChangedNotificationCompletedEventHandler loadManagementDeviceChangedNotificationCompleted;
        private WorkOrderChangedNotificationToGISCompletedEventHandler workOrderChangedNotificationToGISCompleted;
        private MaterialManagementAssemblyNotificationCompletedEventHandler materialManagementAssemblyNotificationCompleted;
        private CustomerChangedNotificationCompletedEventHandler customerChangedNotificationCompleted;
        private ServiceLocationChangedNotificationCompletedEventHandler serviceLocationChangedNotificationCompleted;
        private MeterChangedNotificationCompletedEventHandler meterChangedNotificationCompleted;
        private TransformerBankChangedNotificationCompletedEventHandler transformerBankChangedNotificationCompleted;
        private PoleChangedNotificationCompletedEventHandler poleChangedNotificationCompleted;
        private UsageChangedNotificationCompletedEventHandler usageChangedNotificationCompleted;
        
        /// <summary>
        /// Explicit accessors make concurrent += and -= calls each land once in
        /// getMeterConnectivityBySubstationCompleted, instead of one thread's plain write
        /// overwriting another's.
        /// </summary>
        public event GetMeterConnectivityBySubstationCompletedEventHandler GetMeterConnectivityBySubstationCompleted {
            // Trace with an empty list and handler A: b is null and after is Combine(null, A),
            // which is A itself. CompareExchange finds null, stores A and returns null, so b
            // equals current and the loop ends after one pass.
            add {
                // Take one snapshot of getMeterConnectivityBySubstationCompleted before the loop. Later passes reuse the value
                // CompareExchange returned rather than reading the field again.
                GetMeterConnectivityBySubstationCompletedEventHandler b = getMeterConnectivityBySubstationCompleted;
                // current keeps the exact reference the new list was built from. CompareExchange
                // needs it as the comparand, and the while test needs it to recognise success.
                GetMeterConnectivityBySubstationCompletedEventHandler current;
                // A do-while makes at least one attempt even when no other thread ever touches the
                // field.
                do {
                    current = b;
                    // Combine appends value's handlers after current's, so the stored list keeps
                    // subscription order. If value is null, after is current; if current is null,
                    // after is value.
                    GetMeterConnectivityBySubstationCompletedEventHandler after = ((GetMeterConnectivityBySubstationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // CompareExchange stores after only if getMeterConnectivityBySubstationCompleted still equals current, and it always
                    // returns the value it found. That return value tells the loop whether the
                    // store happened.
                    b = System.Threading.Interlocked.CompareExchange(ref getMeterConnectivityBySubstationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Removal mirrors the add loop, with Delegate.Remove in place of Combine. Trace:
            // removing A from [A, B] gives B; removing B then gives null, which returns the field
            // to its empty state.
            remove {
                GetMeterConnectivityBySubstationCompletedEventHandler b = getMeterConnectivityBySubstationCompleted;
                GetMeterConnectivityBySubstationCompletedEventHandler current;
                do {
                    current = b;
                    // Remove looks for value's whole invocation list as one contiguous run and
                    // drops its last occurrence, so removing A from [A, B, A] yields [A, B]. With
                    // no match, Remove returns current itself.
                    GetMeterConnectivityBySubstationCompletedEventHandler after = ((GetMeterConnectivityBySubstationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    // When nothing matched, after is the same reference as current, so the
                    // exchange writes the field's own value back and the loop still ends normally.
                    b = System.Threading.Interlocked.CompareExchange(ref getMeterConnectivityBySubstationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same compare-and-swap pattern as GetMeterConnectivityBySubstationCompleted, on its own
        /// field getAllPolesCompleted. Each event below owns a separate field, so handlers for one operation never
        /// fire for another.
        /// </summary>
        public event GetAllPolesCompletedEventHandler GetAllPolesCompleted {
            // Contention trace: thread 1 reads null and builds A, but thread 2 stores B first.
            // Thread 1's CompareExchange finds B, stores nothing and returns B, which differs from
            // null. On the next pass current is B and after is [B, A].
            add {
                // A plain read is enough here. A stale value only costs an extra pass, because the
                // exchange always checks against what the field really holds.
                GetAllPolesCompletedEventHandler b = getAllPolesCompleted;
                GetAllPolesCompletedEventHandler current;
                do {
                    current = b;
                    // The cast back from Delegate succeeds because current and value are both
                    // GetAllPolesCompletedEventHandler. Combine throws ArgumentException for
                    // operands of different delegate types, and this typing excludes that case.
                    GetAllPolesCompletedEventHandler after = ((GetAllPolesCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // A failed exchange here means another thread changed getAllPolesCompleted in between. The list
                    // it returned becomes the base for the next pass.
                    b = System.Threading.Interlocked.CompareExchange(ref getAllPolesCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Passing null to -= makes Remove return current unchanged, so the loop exits after
            // one exchange without altering the list.
            remove {
                GetAllPolesCompletedEventHandler b = getAllPolesCompleted;
                GetAllPolesCompletedEventHandler current;
                do {
                    current = b;
                    // Matching uses delegate equality, so a delegate built again from the same
                    // target object and method removes an earlier subscription of that pair.
                    GetAllPolesCompletedEventHandler after = ((GetAllPolesCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    // Removing a handler that was never added leaves getAllPolesCompleted unchanged.
                    b = System.Threading.Interlocked.CompareExchange(ref getAllPolesCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getModifiedPolesCompleted. Events tied to the modified-poles request must not
        /// share the field used for the all-poles request.
        /// </summary>
        public event GetModifiedPolesCompletedEventHandler GetModifiedPolesCompleted {
            // A failed pass means some other thread's exchange on this field succeeded, so
            // concurrent writers cannot all keep failing; at least one of them makes progress.
            add {
                GetModifiedPolesCompletedEventHandler b = getModifiedPolesCompleted;
                GetModifiedPolesCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedPolesCompletedEventHandler after = ((GetModifiedPolesCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // If another thread swaps the field away and then back to the very same
                    // reference, this exchange still succeeds. That is harmless, because after was
                    // derived from that same list.
                    b = System.Threading.Interlocked.CompareExchange(ref getModifiedPolesCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // A handler added twice needs two -= calls to disappear completely, since each removal
            // drops only the last matching occurrence.
            remove {
                GetModifiedPolesCompletedEventHandler b = getModifiedPolesCompleted;
                GetModifiedPolesCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedPolesCompletedEventHandler after = ((GetModifiedPolesCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getModifiedPolesCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getPoleByPoleNumberCompleted.
        /// </summary>
        public event GetPoleByPoleNumberCompletedEventHandler GetPoleByPoleNumberCompleted {
            // The accessor never calls any handler. It only publishes a new list, so subscribing
            // has no effect beyond updating getPoleByPoleNumberCompleted.
            add {
                GetPoleByPoleNumberCompletedEventHandler b = getPoleByPoleNumberCompleted;
                GetPoleByPoleNumberCompletedEventHandler current;
                do {
                    current = b;
                    // after is always a newly built or existing delegate and never a modified
                    // current. A failed exchange therefore leaves no partial state to undo.
                    GetPoleByPoleNumberCompletedEventHandler after = ((GetPoleByPoleNumberCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getPoleByPoleNumberCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // No lock is held during removal, so a handler can unsubscribe itself from inside its
            // own callback without waiting on this object.
            remove {
                GetPoleByPoleNumberCompletedEventHandler b = getPoleByPoleNumberCompleted;
                GetPoleByPoleNumberCompletedEventHandler current;
                do {
                    current = b;
                    GetPoleByPoleNumberCompletedEventHandler after = ((GetPoleByPoleNumberCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    // On success CompareExchange returns current itself, which makes the loop's
                    // reference test fail and ends the loop.
                    b = System.Threading.Interlocked.CompareExchange(ref getPoleByPoleNumberCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getAllServiceLocationNetworkCompleted.
        /// </summary>
        public event GetAllServiceLocationNetworkCompletedEventHandler GetAllServiceLocationNetworkCompleted {
            // With [A] stored and value B, one uncontested pass builds and publishes [A, B].
            add {
                GetAllServiceLocationNetworkCompletedEventHandler b = getAllServiceLocationNetworkCompleted;
                GetAllServiceLocationNetworkCompletedEventHandler current;
                do {
                    current = b;
                    GetAllServiceLocationNetworkCompletedEventHandler after = ((GetAllServiceLocationNetworkCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // The while test casts both sides to object on purpose. Delegate == compares
                    // invocation lists by content, so a distinct but equal list stored by another
                    // thread would look like a successful exchange of this one.
                    b = System.Threading.Interlocked.CompareExchange(ref getAllServiceLocationNetworkCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Removing from an empty list has no effect: Remove(null, value) returns null, and
            // exchanging null for null ends the loop at once.
            remove {
                GetAllServiceLocationNetworkCompletedEventHandler b = getAllServiceLocationNetworkCompleted;
                GetAllServiceLocationNetworkCompletedEventHandler current;
                do {
                    current = b;
                    GetAllServiceLocationNetworkCompletedEventHandler after = ((GetAllServiceLocationNetworkCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getAllServiceLocationNetworkCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getModifiedServiceLocationNetworkCompleted.
        /// </summary>
        public event GetModifiedServiceLocationNetworkCompletedEventHandler GetModifiedServiceLocationNetworkCompleted {
            // A multicast value such as [X, Y], combined beforehand by the caller, is appended as
            // X then Y in a single exchange.
            add {
                GetModifiedServiceLocationNetworkCompletedEventHandler b = getModifiedServiceLocationNetworkCompleted;
                GetModifiedServiceLocationNetworkCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedServiceLocationNetworkCompletedEventHandler after = ((GetModifiedServiceLocationNetworkCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getModifiedServiceLocationNetworkCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Remove matches value only as a contiguous run. From [X, Y, Z], removing the list [X,
            // Z] finds no run and changes nothing, while removing [Y, Z] leaves X.
            remove {
                GetModifiedServiceLocationNetworkCompletedEventHandler b = getModifiedServiceLocationNetworkCompleted;
                GetModifiedServiceLocationNetworkCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedServiceLocationNetworkCompletedEventHandler after = ((GetModifiedServiceLocationNetworkCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getModifiedServiceLocationNetworkCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getServiceLocationNetworkByServLocCompleted.
        /// </summary>
        public event GetServiceLocationNetworkByServLocCompletedEventHandler GetServiceLocationNetworkByServLocCompleted {
            // getServiceLocationNetworkByServLocCompleted starts null, so the first subscriber's
            // delegate is stored as it is, with no list wrapped around it.
            add {
                GetServiceLocationNetworkByServLocCompletedEventHandler b = getServiceLocationNetworkByServLocCompleted;
                GetServiceLocationNetworkByServLocCompletedEventHandler current;
                do {
                    current = b;
                    GetServiceLocationNetworkByServLocCompletedEventHandler after = ((GetServiceLocationNetworkByServLocCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getServiceLocationNetworkByServLocCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // When the handler removed is the last one, Remove returns null and the field goes
            // back to its initial empty state instead of holding an empty list.
            remove {
                GetServiceLocationNetworkByServLocCompletedEventHandler b = getServiceLocationNetworkByServLocCompleted;
                GetServiceLocationNetworkByServLocCompletedEventHandler current;
                do {
                    current = b;
                    GetServiceLocationNetworkByServLocCompletedEventHandler after = ((GetServiceLocationNetworkByServLocCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getServiceLocationNetworkByServLocCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getServiceLocationNetworkByAccountNumberCompleted.
        /// </summary>
        public event GetServiceLocationNetworkByAccountNumberCompletedEventHandler GetServiceLocationNetworkByAccountNumberCompleted {
            // The snapshot and the exchange must name the same field,
            // getServiceLocationNetworkByAccountNumberCompleted. If they named different fields,
            // the comparand would never match, and the loop would spin or publish into the wrong
            // event.
            add {
                GetServiceLocationNetworkByAccountNumberCompletedEventHandler b = getServiceLocationNetworkByAccountNumberCompleted;
                GetServiceLocationNetworkByAccountNumberCompletedEventHandler current;
                do {
                    current = b;
                    GetServiceLocationNetworkByAccountNumberCompletedEventHandler after = ((GetServiceLocationNetworkByAccountNumberCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getServiceLocationNetworkByAccountNumberCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Removal uses that same field for both the snapshot and the exchange, for the same
            // reason.
            remove {
                GetServiceLocationNetworkByAccountNumberCompletedEventHandler b = getServiceLocationNetworkByAccountNumberCompleted;
                GetServiceLocationNetworkByAccountNumberCompletedEventHandler current;
                do {
                    current = b;
                    GetServiceLocationNetworkByAccountNumberCompletedEventHandler after = ((GetServiceLocationNetworkByAccountNumberCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getServiceLocationNetworkByAccountNumberCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getAllTransformerBanksCompleted.
        /// </summary>
        public event GetAllTransformerBanksCompletedEventHandler GetAllTransformerBanksCompleted {
            // Adding the same handler twice stores it twice: [A] plus A becomes [A, A].
            add {
                GetAllTransformerBanksCompletedEventHandler b = getAllTransformerBanksCompleted;
                GetAllTransformerBanksCompletedEventHandler current;
                do {
                    current = b;
                    GetAllTransformerBanksCompletedEventHandler after = ((GetAllTransformerBanksCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getAllTransformerBanksCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Removal never throws for a handler that is unknown or null. Both cases leave
            // getAllTransformerBanksCompleted holding the same reference it held before.
            remove {
                GetAllTransformerBanksCompletedEventHandler b = getAllTransformerBanksCompleted;
                GetAllTransformerBanksCompletedEventHandler current;
                do {
                    current = b;
                    GetAllTransformerBanksCompletedEventHandler after = ((GetAllTransformerBanksCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getAllTransformerBanksCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getModifiedTransformerBanksCompleted.
        /// </summary>
        public event GetModifiedTransformerBanksCompletedEventHandler GetModifiedTransformerBanksCompleted {
            // getModifiedTransformerBanksCompleted is separate from
            // getAllTransformerBanksCompleted, so a handler attached here is not part of the
            // all-banks list.
            add {
                GetModifiedTransformerBanksCompletedEventHandler b = getModifiedTransformerBanksCompleted;
                GetModifiedTransformerBanksCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedTransformerBanksCompletedEventHandler after = ((GetModifiedTransformerBanksCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // b carries forward the value the exchange saw, so the next pass needs no new
                    // read of the field.
                    b = System.Threading.Interlocked.CompareExchange(ref getModifiedTransformerBanksCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                GetModifiedTransformerBanksCompletedEventHandler b = getModifiedTransformerBanksCompleted;
                GetModifiedTransformerBanksCompletedEventHandler current;
                do {
                    current = b;
                    GetModifiedTransformerBanksCompletedEventHandler after = ((GetModifiedTransformerBanksCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getModifiedTransformerBanksCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getTransformerBankByBankIDCompleted.
        /// </summary>
        public event GetTransformerBankByBankIDCompletedEventHandler GetTransformerBankByBankIDCompleted {
            // After += A and then += B, the stored list is [A, B], and invoking it as a delegate
            // runs A before B.
            add {
                GetTransformerBankByBankIDCompletedEventHandler b = getTransformerBankByBankIDCompleted;
                GetTransformerBankByBankIDCompletedEventHandler current;
                do {
                    current = b;
                    GetTransformerBankByBankIDCompletedEventHandler after = ((GetTransformerBankByBankIDCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getTransformerBankByBankIDCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Removing A from [A, B] yields B alone, a single-target delegate rather than a
            // one-element list.
            remove {
                GetTransformerBankByBankIDCompletedEventHandler b = getTransformerBankByBankIDCompleted;
                GetTransformerBankByBankIDCompletedEventHandler current;
                do {
                    current = b;
                    GetTransformerBankByBankIDCompletedEventHandler after = ((GetTransformerBankByBankIDCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getTransformerBankByBankIDCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by getTransformerBankByUnitIdCompleted.
        /// </summary>
        public event GetTransformerBankByUnitIdCompletedEventHandler GetTransformerBankByUnitIdCompleted {
            // Each pass builds a new combined delegate. Heavy contention therefore costs extra
            // allocations and retries, but no thread is ever blocked.
            add {
                GetTransformerBankByUnitIdCompletedEventHandler b = getTransformerBankByUnitIdCompleted;
                GetTransformerBankByUnitIdCompletedEventHandler current;
                do {
                    current = b;
                    GetTransformerBankByUnitIdCompletedEventHandler after = ((GetTransformerBankByUnitIdCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getTransformerBankByUnitIdCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // If another thread adds a handler while this removal is in progress, the exchange
            // fails. The removal then retries against the larger list, and the new handler stays
            // in place.
            remove {
                GetTransformerBankByUnitIdCompletedEventHandler b = getTransformerBankByUnitIdCompleted;
                GetTransformerBankByUnitIdCompletedEventHandler current;
                do {
                    current = b;
                    GetTransformerBankByUnitIdCompletedEventHandler after = ((GetTransformerBankByUnitIdCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref getTransformerBankByUnitIdCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by modifyGISFeatureDataCompleted. As with every event here, a null value leaves the
        /// list unchanged.
        /// </summary>
        public event ModifyGISFeatureDataCompletedEventHandler ModifyGISFeatureDataCompleted {
            // after and current are both computed before the exchange, and the exchange is one
            // atomic step, so no reader of the field can see a half-built list.
            add {
                ModifyGISFeatureDataCompletedEventHandler b = modifyGISFeatureDataCompleted;
                ModifyGISFeatureDataCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISFeatureDataCompletedEventHandler after = ((ModifyGISFeatureDataCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref modifyGISFeatureDataCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // A thread reading the field during this removal sees either the old list or the new
            // one, never one with the handler partly removed.
            remove {
                ModifyGISFeatureDataCompletedEventHandler b = modifyGISFeatureDataCompleted;
                ModifyGISFeatureDataCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISFeatureDataCompletedEventHandler after = ((ModifyGISFeatureDataCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref modifyGISFeatureDataCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by modifyGISDataForTransformerBankCompleted.
        /// </summary>
        public event ModifyGISDataForTransformerBankCompletedEventHandler ModifyGISDataForTransformerBankCompleted {
            // A handler subscribed both here and on ModifyGISDataForServiceLocationCompleted sits
            // in two separate fields. Removing it from one leaves the other as it was.
            add {
                ModifyGISDataForTransformerBankCompletedEventHandler b = modifyGISDataForTransformerBankCompleted;
                ModifyGISDataForTransformerBankCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForTransformerBankCompletedEventHandler after = ((ModifyGISDataForTransformerBankCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref modifyGISDataForTransformerBankCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                ModifyGISDataForTransformerBankCompletedEventHandler b = modifyGISDataForTransformerBankCompleted;
                ModifyGISDataForTransformerBankCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForTransformerBankCompletedEventHandler after = ((ModifyGISDataForTransformerBankCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref modifyGISDataForTransformerBankCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by modifyGISDataForServiceLocationCompleted.
        /// </summary>
        public event ModifyGISDataForServiceLocationCompletedEventHandler ModifyGISDataForServiceLocationCompleted {
            add {
                ModifyGISDataForServiceLocationCompletedEventHandler b = modifyGISDataForServiceLocationCompleted;
                ModifyGISDataForServiceLocationCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForServiceLocationCompletedEventHandler after = ((ModifyGISDataForServiceLocationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // The reference test after this call tells success from failure even when a
                    // competing thread stored a list with the same handlers.
                    b = System.Threading.Interlocked.CompareExchange(ref modifyGISDataForServiceLocationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                ModifyGISDataForServiceLocationCompletedEventHandler b = modifyGISDataForServiceLocationCompleted;
                ModifyGISDataForServiceLocationCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForServiceLocationCompletedEventHandler after = ((ModifyGISDataForServiceLocationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref modifyGISDataForServiceLocationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by modifyGISDataForPoleCompleted.
        /// </summary>
        public event ModifyGISDataForPoleCompletedEventHandler ModifyGISDataForPoleCompleted {
            add {
                ModifyGISDataForPoleCompletedEventHandler b = modifyGISDataForPoleCompleted;
                ModifyGISDataForPoleCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForPoleCompletedEventHandler after = ((ModifyGISDataForPoleCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    // If the exchange loses, after is simply dropped; it was never visible to any
                    // other thread.
                    b = System.Threading.Interlocked.CompareExchange(ref modifyGISDataForPoleCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Two lambdas written separately, even with identical bodies, are different methods
            // and never compare equal. Keeping the subscribed delegate in a variable lets -= find
            // it.
            remove {
                ModifyGISDataForPoleCompletedEventHandler b = modifyGISDataForPoleCompleted;
                ModifyGISDataForPoleCompletedEventHandler current;
                do {
                    current = b;
                    ModifyGISDataForPoleCompletedEventHandler after = ((ModifyGISDataForPoleCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref modifyGISDataForPoleCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by loadManagementDeviceChangedNotificationCompleted.
        /// </summary>
        public event LoadManagementDeviceChangedNotificationCompletedEventHandler LoadManagementDeviceChangedNotificationCompleted {
            // A handler added here is stored in loadManagementDeviceChangedNotificationCompleted
            // alone, with the same ordering and duplicate rules as the query events above.
            add {
                LoadManagementDeviceChangedNotificationCompletedEventHandler b = loadManagementDeviceChangedNotificationCompleted;
                LoadManagementDeviceChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    LoadManagementDeviceChangedNotificationCompletedEventHandler after = ((LoadManagementDeviceChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref loadManagementDeviceChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                LoadManagementDeviceChangedNotificationCompletedEventHandler b = loadManagementDeviceChangedNotificationCompleted;
                LoadManagementDeviceChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    LoadManagementDeviceChangedNotificationCompletedEventHandler after = ((LoadManagementDeviceChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref loadManagementDeviceChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by workOrderChangedNotificationToGISCompleted.
        /// </summary>
        public event WorkOrderChangedNotificationToGISCompletedEventHandler WorkOrderChangedNotificationToGISCompleted {
            // Passes needed: one read, one Combine and one exchange when uncontested. Each extra
            // pass follows at least one write by another thread to
            // workOrderChangedNotificationToGISCompleted during the call.
            add {
                WorkOrderChangedNotificationToGISCompletedEventHandler b = workOrderChangedNotificationToGISCompleted;
                WorkOrderChangedNotificationToGISCompletedEventHandler current;
                do {
                    current = b;
                    WorkOrderChangedNotificationToGISCompletedEventHandler after = ((WorkOrderChangedNotificationToGISCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref workOrderChangedNotificationToGISCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                WorkOrderChangedNotificationToGISCompletedEventHandler b = workOrderChangedNotificationToGISCompleted;
                WorkOrderChangedNotificationToGISCompletedEventHandler current;
                do {
                    current = b;
                    WorkOrderChangedNotificationToGISCompletedEventHandler after = ((WorkOrderChangedNotificationToGISCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref workOrderChangedNotificationToGISCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by materialManagementAssemblyNotificationCompleted.
        /// </summary>
        public event MaterialManagementAssemblyNotificationCompletedEventHandler MaterialManagementAssemblyNotificationCompleted {
            // One handler object subscribed to several events, for example this one and
            // CustomerChangedNotificationCompleted, is stored independently in each field.
            add {
                MaterialManagementAssemblyNotificationCompletedEventHandler b = materialManagementAssemblyNotificationCompleted;
                MaterialManagementAssemblyNotificationCompletedEventHandler current;
                do {
                    current = b;
                    MaterialManagementAssemblyNotificationCompletedEventHandler after = ((MaterialManagementAssemblyNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref materialManagementAssemblyNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                MaterialManagementAssemblyNotificationCompletedEventHandler b = materialManagementAssemblyNotificationCompleted;
                MaterialManagementAssemblyNotificationCompletedEventHandler current;
                do {
                    current = b;
                    MaterialManagementAssemblyNotificationCompletedEventHandler after = ((MaterialManagementAssemblyNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref materialManagementAssemblyNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by customerChangedNotificationCompleted. Duplicate subscriptions each receive the
        /// completion.
        /// </summary>
        public event CustomerChangedNotificationCompletedEventHandler CustomerChangedNotificationCompleted {
            add {
                CustomerChangedNotificationCompletedEventHandler b = customerChangedNotificationCompleted;
                CustomerChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    CustomerChangedNotificationCompletedEventHandler after = ((CustomerChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref customerChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // With [A, A] stored, one -= A leaves A alone. The handler drops out of
            // customerChangedNotificationCompleted only after a second -=.
            remove {
                CustomerChangedNotificationCompletedEventHandler b = customerChangedNotificationCompleted;
                CustomerChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    CustomerChangedNotificationCompletedEventHandler after = ((CustomerChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref customerChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by serviceLocationChangedNotificationCompleted.
        /// </summary>
        public event ServiceLocationChangedNotificationCompletedEventHandler ServiceLocationChangedNotificationCompleted {
            // Trace from empty: += A stores A, and += B then stores [A, B] in
            // serviceLocationChangedNotificationCompleted.
            add {
                ServiceLocationChangedNotificationCompletedEventHandler b = serviceLocationChangedNotificationCompleted;
                ServiceLocationChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    ServiceLocationChangedNotificationCompletedEventHandler after = ((ServiceLocationChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref serviceLocationChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Removing B from [A, B] leaves A; removing A next leaves null.
            remove {
                ServiceLocationChangedNotificationCompletedEventHandler b = serviceLocationChangedNotificationCompleted;
                ServiceLocationChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    ServiceLocationChangedNotificationCompletedEventHandler after = ((ServiceLocationChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref serviceLocationChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by meterChangedNotificationCompleted.
        /// </summary>
        public event MeterChangedNotificationCompletedEventHandler MeterChangedNotificationCompleted {
            // meterChangedNotificationCompleted follows the same add loop, so a concurrent
            // subscriber on another thread is kept rather than overwritten.
            add {
                MeterChangedNotificationCompletedEventHandler b = meterChangedNotificationCompleted;
                MeterChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    MeterChangedNotificationCompletedEventHandler after = ((MeterChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref meterChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // If the list changes between the snapshot and the exchange, the removal is recomputed
            // from the list the exchange returned.
            remove {
                MeterChangedNotificationCompletedEventHandler b = meterChangedNotificationCompleted;
                MeterChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    MeterChangedNotificationCompletedEventHandler after = ((MeterChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref meterChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by transformerBankChangedNotificationCompleted.
        /// </summary>
        public event TransformerBankChangedNotificationCompletedEventHandler TransformerBankChangedNotificationCompleted {
            // value may already be a combined list; its handlers are appended as a block after
            // those in transformerBankChangedNotificationCompleted.
            add {
                TransformerBankChangedNotificationCompletedEventHandler b = transformerBankChangedNotificationCompleted;
                TransformerBankChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    TransformerBankChangedNotificationCompletedEventHandler after = ((TransformerBankChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref transformerBankChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // Removing a block matches only the identical contiguous run, so handlers added one at
            // a time can still be removed one at a time.
            remove {
                TransformerBankChangedNotificationCompletedEventHandler b = transformerBankChangedNotificationCompleted;
                TransformerBankChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    TransformerBankChangedNotificationCompletedEventHandler after = ((TransformerBankChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref transformerBankChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by poleChangedNotificationCompleted.
        /// </summary>
        public event PoleChangedNotificationCompletedEventHandler PoleChangedNotificationCompleted {
            // Empty poleChangedNotificationCompleted plus null value gives Combine(null, null),
            // which is null, so the field stays empty.
            add {
                PoleChangedNotificationCompletedEventHandler b = poleChangedNotificationCompleted;
                PoleChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    PoleChangedNotificationCompletedEventHandler after = ((PoleChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref poleChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            // An uncontested removal publishes its result in a single exchange; contended ones
            // loop until their comparand matches.
            remove {
                PoleChangedNotificationCompletedEventHandler b = poleChangedNotificationCompleted;
                PoleChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    PoleChangedNotificationCompletedEventHandler after = ((PoleChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref poleChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, backed by usageChangedNotificationCompleted. When adding another event, copy this whole shape.
        /// Keep the initial snapshot, the reference comparison, and a distinct backing field.
        /// </summary>
        public event UsageChangedNotificationCompletedEventHandler UsageChangedNotificationCompleted {
            add {
                UsageChangedNotificationCompletedEventHandler b = usageChangedNotificationCompleted;
                UsageChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    // Combine leaves current and value untouched and returns the new list, which
                    // is published only if usageChangedNotificationCompleted still holds current.
                    UsageChangedNotificationCompletedEventHandler after = ((UsageChangedNotificationCompletedEventHandler)(System.Delegate.Combine(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref usageChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
            remove {
                UsageChangedNotificationCompletedEventHandler b = usageChangedNotificationCompleted;
                UsageChangedNotificationCompletedEventHandler current;
                do {
                    current = b;
                    // When the exchange fails, b holds the list another thread stored, and the
                    // next pass recomputes the removal from it.
                    UsageChangedNotificationCompletedEventHandler after = ((UsageChangedNotificationCompletedEventHandler)(System.Delegate.Remove(current, value)));
                    b = System.Threading.Interlocked.CompareExchange(ref usageChangedNotificationCompleted, after, current);
                }
                while (((object)b != (object)current));
            }
        }
    }
}
