/*
 * Declares part of a SOAP HTTP client class that exposes twenty-five public events, each backed by
 * its own private delegate field holding that event's current subscriber list. Every event has
 * explicit add and remove accessors that update the field without a lock. Each accessor takes a
 * snapshot of the field, builds a new delegate with Delegate.Combine or Delegate.Remove, and
 * publishes it with Interlocked.CompareExchange, retrying whenever another thread changed the
 * field in between. Delegates are immutable, so any code that reads a field gets a complete
 * invocation list that cannot change underneath it. A null field means the event has no
 * subscribers, and no state is shared between events.
 */
namespace SelvoRix.MultiSpeak
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Each of these twenty-five fields stores the whole invocation list for exactly one event
        /// below and starts out null. The accessors never change a stored delegate in place; they
        /// replace the field with a newly built delegate, so a reference copied from a field stays
        /// a consistent snapshot.
        /// </summary>
        private GetAllBackgroundGraphicsCompletedEventHandler getAllBackgroundGraphicsCompleted;
        private GetModifiedBackgroundGraphicsCompletedEventHandler getModifiedBackgroundGraphicsCompleted;
        /// <summary>
        /// The fields are independent of each other. A handler added to one event never appears in
        /// another event's list, and heavy subscription traffic on one field never makes another
        /// event's retry loop spin.
        /// </summary>
        private GetAllSpatialFeatureGroupsCompletedEventHandler getAllSpatialFeatureGroupsCompleted;
        private GetModifiedSpatialFeatureGroupsCompletedEventHandler getModifiedSpatialFeatureGroupsCompleted;
        private GetBackgroundGraphicsByBoundsCompletedEventHandler getBackgroundGraphicsByBoundsCompleted;
        private GetSpatialFeatureGroupsByBoundsCompletedEventHandler getSpatialFeatureGroupsByBoundsCompleted;
        private GetSpatialFeatureGroupByObjectIDCompletedEventHandler getSpatialFeatureGroupByObjectIDCompleted;
        /// <summary>
        /// As with the fields above, null is both the initial state and the state after the last
        /// handler is removed. Code that reads one of these fields must therefore treat null as an
        /// empty subscriber list.
        /// </summary>
        private GetSubstationNamesCompletedEventHandler getSubstationNamesCompleted;
        private GetElectricalEquipmentCompletedEventHandler getElectricalEquipmentCompleted;
        /// <summary>
        /// The connectivity fields from here on follow the same rules. Every change to any of them
        /// goes through a compare-and-swap on that single field, so no two fields ever need to be
        /// updated together.
        /// </summary>
        private GetDownlineConnectivityCompletedEventHandler getDownlineConnectivityCompleted;
        private GetUplineConnectivityCompletedEventHandler getUplineConnectivityCompleted;
        private GetChildConnectivityCompletedEventHandler getChildConnectivityCompleted;
        private GetParentConnectivityCompletedEventHandler getParentConnectivityCompleted;
        private GetAllConnectivityCompletedEventHandler getAllConnectivityCompleted;
        private GetModifiedConnectivityCompletedEventHandler getModifiedConnectivityCompleted;
        /// <summary>
        /// The circuit-element fields are replaced in the same way. A subscriber list held here
        /// only grows through Combine and only shrinks through Remove in the accessors below.
        /// </summary>
        private GetDownlineCircuitElementsCompletedEventHandler getDownlineCircuitElementsCompleted;
        private GetUplineCircuitElementsCompletedEventHandler getUplineCircuitElementsCompleted;
        private GetChildCircuitElementsCompletedEventHandler getChildCircuitElementsCompleted;
        private GetParentCircuitElementsCompletedEventHandler getParentCircuitElementsCompleted;
        private GetAllCircuitElementsCompletedEventHandler getAllCircuitElementsCompleted;
        private GetModifiedCircuitElementsCompletedEventHandler getModifiedCircuitElementsCompleted;
        /// <summary>
        /// The meter and device-tree connectivity fields close the set. Each still has its own add
        /// and remove accessors further down, with the same retry loop.
        /// </summary>
        private GetDownlineMeterConnectivityCompletedEventHandler getDownlineMeterConnectivityCompleted;
        private GetUplineMeterConnectivityCompletedEventHandler getUplineMeterConnectivityCompleted;
        private GetSiblingMeterConnectivityCompletedEventHandler getSiblingMeterConnectivityCompleted;
        private GetDeviceTreeConnectivityCompletedEventHandler getDeviceTreeConnectivityCompleted;

        /// <remarks/>
        public event GetAllBackgroundGraphicsCompletedEventHandler GetAllBackgroundGraphicsCompleted {
            // Subscribes value with a compare-and-swap retry loop instead of a lock. Concurrent
            // subscribers to GetAllBackgroundGraphicsCompleted never overwrite each other's
            // additions, and no thread ever blocks waiting for another.
            add {
                // Reads the field only once. Later passes reuse the value that CompareExchange
                // returns instead of reading the field again.
                GetAllBackgroundGraphicsCompletedEventHandler GetAllBackgroundGraphicsCompletedEventHandler2 = this.getAllBackgroundGraphicsCompleted;
                // Holds the list the loop expects the field still to contain at the moment it
                // tries to publish. The CompareExchange result is checked against it.
                GetAllBackgroundGraphicsCompletedEventHandler GetAllBackgroundGraphicsCompletedEventHandler3;
                // The loop runs at least once and repeats only when another thread replaced the
                // field between the snapshot and the swap. Each retry therefore means some other
                // caller's update went through.
                do {
                    // Rebases on the latest list seen: on the first pass this is the initial read,
                    // and on a retry it is the value that beat this thread.
                    GetAllBackgroundGraphicsCompletedEventHandler3 = GetAllBackgroundGraphicsCompletedEventHandler2;
                    // Combine appends value's invocation list after the snapshot's, so handlers
                    // run in subscription order. A null snapshot yields value itself, and a null
                    // value yields the snapshot unchanged. Example: snapshot [A] and value B give
                    // [A, B].
                    GetAllBackgroundGraphicsCompletedEventHandler GetAllBackgroundGraphicsCompletedEventHandler4 = ((GetAllBackgroundGraphicsCompletedEventHandler)(System.Delegate.Combine(GetAllBackgroundGraphicsCompletedEventHandler3, value)));
                    // CompareExchange writes the new list only if the field still references the
                    // snapshot. In every case it returns what the field held just before, and that
                    // value becomes the snapshot for a possible next pass. The loop test casts to
                    // object so it compares references, just as CompareExchange does. The delegate
                    // == operator compares invocation lists by value, so it could report success
                    // when the field holds an equal but different instance.
                    GetAllBackgroundGraphicsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetAllBackgroundGraphicsCompletedEventHandler>(ref this.getAllBackgroundGraphicsCompleted, GetAllBackgroundGraphicsCompletedEventHandler4, GetAllBackgroundGraphicsCompletedEventHandler3);
                } while ((object)GetAllBackgroundGraphicsCompletedEventHandler2 != (object)GetAllBackgroundGraphicsCompletedEventHandler3);
            }
            // Unsubscribes value with the same snapshot, rebuild and swap loop as the add
            // accessor. An add and a remove racing on this field cannot undo each other.
            remove {
                // A stale first read costs one failed swap, after which the loop works from the
                // current value.
                GetAllBackgroundGraphicsCompletedEventHandler GetAllBackgroundGraphicsCompletedEventHandler2 = this.getAllBackgroundGraphicsCompleted;
                GetAllBackgroundGraphicsCompletedEventHandler GetAllBackgroundGraphicsCompletedEventHandler3;
                do {
                    GetAllBackgroundGraphicsCompletedEventHandler3 = GetAllBackgroundGraphicsCompletedEventHandler2;
                    // Delegate.Remove deletes the last occurrence of value's invocation list from
                    // the snapshot. Example: [A, B, A] minus A gives [A, B]. If value was never
                    // added, Remove returns the snapshot itself, so the swap succeeds with the
                    // same reference and nothing changes.
                    GetAllBackgroundGraphicsCompletedEventHandler GetAllBackgroundGraphicsCompletedEventHandler4 = ((GetAllBackgroundGraphicsCompletedEventHandler)(System.Delegate.Remove(GetAllBackgroundGraphicsCompletedEventHandler3, value)));
                    // A successful swap publishes the shortened list in a single reference write.
                    // Code that already copied the old list still invokes the old set of handlers.
                    GetAllBackgroundGraphicsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetAllBackgroundGraphicsCompletedEventHandler>(ref this.getAllBackgroundGraphicsCompleted, GetAllBackgroundGraphicsCompletedEventHandler4, GetAllBackgroundGraphicsCompletedEventHandler3);
                } while ((object)GetAllBackgroundGraphicsCompletedEventHandler2 != (object)GetAllBackgroundGraphicsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetModifiedBackgroundGraphicsCompletedEventHandler GetModifiedBackgroundGraphicsCompleted {
            // Applies the same lock-free subscription to the field behind
            // GetModifiedBackgroundGraphicsCompleted. Nothing here touches any other event's
            // field.
            add {
                GetModifiedBackgroundGraphicsCompletedEventHandler GetModifiedBackgroundGraphicsCompletedEventHandler2 = this.getModifiedBackgroundGraphicsCompleted;
                GetModifiedBackgroundGraphicsCompletedEventHandler GetModifiedBackgroundGraphicsCompletedEventHandler3;
                do {
                    GetModifiedBackgroundGraphicsCompletedEventHandler3 = GetModifiedBackgroundGraphicsCompletedEventHandler2;
                    // Race example: threads T1 and T2 both read null. T1 publishes [A]. T2's swap
                    // fails and returns [A], so T2 loops, combines to [A, B] and publishes that,
                    // and both handlers stay subscribed.
                    GetModifiedBackgroundGraphicsCompletedEventHandler GetModifiedBackgroundGraphicsCompletedEventHandler4 = ((GetModifiedBackgroundGraphicsCompletedEventHandler)(System.Delegate.Combine(GetModifiedBackgroundGraphicsCompletedEventHandler3, value)));
                    // On success the returned value equals the snapshot by reference, and the loop
                    // ends after this single pass.
                    GetModifiedBackgroundGraphicsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetModifiedBackgroundGraphicsCompletedEventHandler>(ref this.getModifiedBackgroundGraphicsCompleted, GetModifiedBackgroundGraphicsCompletedEventHandler4, GetModifiedBackgroundGraphicsCompletedEventHandler3);
                } while ((object)GetModifiedBackgroundGraphicsCompletedEventHandler2 != (object)GetModifiedBackgroundGraphicsCompletedEventHandler3);
            }
            // A remove racing an add is resolved the same way. Whichever swap lands second sees a
            // changed field, retries on the newer list and still removes its own handler.
            remove {
                GetModifiedBackgroundGraphicsCompletedEventHandler GetModifiedBackgroundGraphicsCompletedEventHandler2 = this.getModifiedBackgroundGraphicsCompleted;
                GetModifiedBackgroundGraphicsCompletedEventHandler GetModifiedBackgroundGraphicsCompletedEventHandler3;
                do {
                    GetModifiedBackgroundGraphicsCompletedEventHandler3 = GetModifiedBackgroundGraphicsCompletedEventHandler2;
                    // If value is the only subscriber, Remove yields null, which returns the field
                    // to its initial no-subscriber state.
                    GetModifiedBackgroundGraphicsCompletedEventHandler GetModifiedBackgroundGraphicsCompletedEventHandler4 = ((GetModifiedBackgroundGraphicsCompletedEventHandler)(System.Delegate.Remove(GetModifiedBackgroundGraphicsCompletedEventHandler3, value)));
                    GetModifiedBackgroundGraphicsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetModifiedBackgroundGraphicsCompletedEventHandler>(ref this.getModifiedBackgroundGraphicsCompleted, GetModifiedBackgroundGraphicsCompletedEventHandler4, GetModifiedBackgroundGraphicsCompletedEventHandler3);
                } while ((object)GetModifiedBackgroundGraphicsCompletedEventHandler2 != (object)GetModifiedBackgroundGraphicsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetAllSpatialFeatureGroupsCompletedEventHandler GetAllSpatialFeatureGroupsCompleted {
            // Subscription for GetAllSpatialFeatureGroupsCompleted uses the same snapshot, combine
            // and swap cycle.
            add {
                // The field is not declared volatile. A stale read here only makes the first swap
                // fail, and CompareExchange then returns the current value for the next pass.
                GetAllSpatialFeatureGroupsCompletedEventHandler GetAllSpatialFeatureGroupsCompletedEventHandler2 = this.getAllSpatialFeatureGroupsCompleted;
                GetAllSpatialFeatureGroupsCompletedEventHandler GetAllSpatialFeatureGroupsCompletedEventHandler3;
                do {
                    GetAllSpatialFeatureGroupsCompletedEventHandler3 = GetAllSpatialFeatureGroupsCompletedEventHandler2;
                    // Adding the same handler twice keeps both copies: [A] plus A becomes [A, A].
                    // The handler then runs twice per invocation until it has been removed twice.
                    GetAllSpatialFeatureGroupsCompletedEventHandler GetAllSpatialFeatureGroupsCompletedEventHandler4 = ((GetAllSpatialFeatureGroupsCompletedEventHandler)(System.Delegate.Combine(GetAllSpatialFeatureGroupsCompletedEventHandler3, value)));
                    GetAllSpatialFeatureGroupsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetAllSpatialFeatureGroupsCompletedEventHandler>(ref this.getAllSpatialFeatureGroupsCompleted, GetAllSpatialFeatureGroupsCompletedEventHandler4, GetAllSpatialFeatureGroupsCompletedEventHandler3);
                } while ((object)GetAllSpatialFeatureGroupsCompletedEventHandler2 != (object)GetAllSpatialFeatureGroupsCompletedEventHandler3);
            }
            // Removal for this event mirrors the add accessor above. Only the combining call
            // differs.
            remove {
                GetAllSpatialFeatureGroupsCompletedEventHandler GetAllSpatialFeatureGroupsCompletedEventHandler2 = this.getAllSpatialFeatureGroupsCompleted;
                GetAllSpatialFeatureGroupsCompletedEventHandler GetAllSpatialFeatureGroupsCompletedEventHandler3;
                do {
                    GetAllSpatialFeatureGroupsCompletedEventHandler3 = GetAllSpatialFeatureGroupsCompletedEventHandler2;
                    // Remove on a null snapshot returns null. Unsubscribing from an event that has
                    // no subscribers therefore swaps null for null and leaves the loop after one
                    // pass.
                    GetAllSpatialFeatureGroupsCompletedEventHandler GetAllSpatialFeatureGroupsCompletedEventHandler4 = ((GetAllSpatialFeatureGroupsCompletedEventHandler)(System.Delegate.Remove(GetAllSpatialFeatureGroupsCompletedEventHandler3, value)));
                    GetAllSpatialFeatureGroupsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetAllSpatialFeatureGroupsCompletedEventHandler>(ref this.getAllSpatialFeatureGroupsCompleted, GetAllSpatialFeatureGroupsCompletedEventHandler4, GetAllSpatialFeatureGroupsCompletedEventHandler3);
                } while ((object)GetAllSpatialFeatureGroupsCompletedEventHandler2 != (object)GetAllSpatialFeatureGroupsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetModifiedSpatialFeatureGroupsCompletedEventHandler GetModifiedSpatialFeatureGroupsCompleted {
            // Subscription to GetModifiedSpatialFeatureGroupsCompleted. The accessor returns only
            // once its own combined list has been published.
            add {
                GetModifiedSpatialFeatureGroupsCompletedEventHandler GetModifiedSpatialFeatureGroupsCompletedEventHandler2 = this.getModifiedSpatialFeatureGroupsCompleted;
                GetModifiedSpatialFeatureGroupsCompletedEventHandler GetModifiedSpatialFeatureGroupsCompletedEventHandler3;
                do {
                    GetModifiedSpatialFeatureGroupsCompletedEventHandler3 = GetModifiedSpatialFeatureGroupsCompletedEventHandler2;
                    // The cast back to the handler type is needed because Combine returns the base
                    // Delegate type. Combine rejects operands of different delegate types, and
                    // both operands here share this event's type.
                    GetModifiedSpatialFeatureGroupsCompletedEventHandler GetModifiedSpatialFeatureGroupsCompletedEventHandler4 = ((GetModifiedSpatialFeatureGroupsCompletedEventHandler)(System.Delegate.Combine(GetModifiedSpatialFeatureGroupsCompletedEventHandler3, value)));
                    // A failed swap leaves the field untouched, so a failed attempt never
                    // half-applies a subscription.
                    GetModifiedSpatialFeatureGroupsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetModifiedSpatialFeatureGroupsCompletedEventHandler>(ref this.getModifiedSpatialFeatureGroupsCompleted, GetModifiedSpatialFeatureGroupsCompletedEventHandler4, GetModifiedSpatialFeatureGroupsCompletedEventHandler3);
                } while ((object)GetModifiedSpatialFeatureGroupsCompletedEventHandler2 != (object)GetModifiedSpatialFeatureGroupsCompletedEventHandler3);
            }
            // Removal from GetModifiedSpatialFeatureGroupsCompleted uses the same retry loop. It
            // finishes once a swap succeeds against an unchanged field.
            remove {
                GetModifiedSpatialFeatureGroupsCompletedEventHandler GetModifiedSpatialFeatureGroupsCompletedEventHandler2 = this.getModifiedSpatialFeatureGroupsCompleted;
                GetModifiedSpatialFeatureGroupsCompletedEventHandler GetModifiedSpatialFeatureGroupsCompletedEventHandler3;
                do {
                    GetModifiedSpatialFeatureGroupsCompletedEventHandler3 = GetModifiedSpatialFeatureGroupsCompletedEventHandler2;
                    // Remove matches handlers by delegate equality, meaning the same target object
                    // and method. A separately created delegate for the same method on the same
                    // object therefore removes a matching earlier subscription.
                    GetModifiedSpatialFeatureGroupsCompletedEventHandler GetModifiedSpatialFeatureGroupsCompletedEventHandler4 = ((GetModifiedSpatialFeatureGroupsCompletedEventHandler)(System.Delegate.Remove(GetModifiedSpatialFeatureGroupsCompletedEventHandler3, value)));
                    GetModifiedSpatialFeatureGroupsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetModifiedSpatialFeatureGroupsCompletedEventHandler>(ref this.getModifiedSpatialFeatureGroupsCompleted, GetModifiedSpatialFeatureGroupsCompletedEventHandler4, GetModifiedSpatialFeatureGroupsCompletedEventHandler3);
                } while ((object)GetModifiedSpatialFeatureGroupsCompletedEventHandler2 != (object)GetModifiedSpatialFeatureGroupsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetBackgroundGraphicsByBoundsCompletedEventHandler GetBackgroundGraphicsByBoundsCompleted {
            // Subscription for GetBackgroundGraphicsByBoundsCompleted. Callers on different
            // threads can add handlers at the same time.
            add {
                GetBackgroundGraphicsByBoundsCompletedEventHandler GetBackgroundGraphicsByBoundsCompletedEventHandler2 = this.getBackgroundGraphicsByBoundsCompleted;
                GetBackgroundGraphicsByBoundsCompletedEventHandler GetBackgroundGraphicsByBoundsCompletedEventHandler3;
                do {
                    // Each retry discards the delegate built on the previous pass and combines
                    // again on the newer list. Contention costs extra allocations and passes,
                    // never blocking.
                    GetBackgroundGraphicsByBoundsCompletedEventHandler3 = GetBackgroundGraphicsByBoundsCompletedEventHandler2;
                    GetBackgroundGraphicsByBoundsCompletedEventHandler GetBackgroundGraphicsByBoundsCompletedEventHandler4 = ((GetBackgroundGraphicsByBoundsCompletedEventHandler)(System.Delegate.Combine(GetBackgroundGraphicsByBoundsCompletedEventHandler3, value)));
                    // CompareExchange publishes a reference to a fully built delegate, so a reader
                    // of the field never sees a partly assembled list.
                    GetBackgroundGraphicsByBoundsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetBackgroundGraphicsByBoundsCompletedEventHandler>(ref this.getBackgroundGraphicsByBoundsCompleted, GetBackgroundGraphicsByBoundsCompletedEventHandler4, GetBackgroundGraphicsByBoundsCompletedEventHandler3);
                } while ((object)GetBackgroundGraphicsByBoundsCompletedEventHandler2 != (object)GetBackgroundGraphicsByBoundsCompletedEventHandler3);
            }
            // Removal for GetBackgroundGraphicsByBoundsCompleted follows the same three steps:
            // snapshot, rebuild, swap.
            remove {
                GetBackgroundGraphicsByBoundsCompletedEventHandler GetBackgroundGraphicsByBoundsCompletedEventHandler2 = this.getBackgroundGraphicsByBoundsCompleted;
                GetBackgroundGraphicsByBoundsCompletedEventHandler GetBackgroundGraphicsByBoundsCompletedEventHandler3;
                do {
                    GetBackgroundGraphicsByBoundsCompletedEventHandler3 = GetBackgroundGraphicsByBoundsCompletedEventHandler2;
                    // A multicast value is removed only as one contiguous run. [A, B, C] minus [A,
                    // B] gives [C], but [A, B, C] minus [A, C] leaves the list unchanged.
                    GetBackgroundGraphicsByBoundsCompletedEventHandler GetBackgroundGraphicsByBoundsCompletedEventHandler4 = ((GetBackgroundGraphicsByBoundsCompletedEventHandler)(System.Delegate.Remove(GetBackgroundGraphicsByBoundsCompletedEventHandler3, value)));
                    GetBackgroundGraphicsByBoundsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetBackgroundGraphicsByBoundsCompletedEventHandler>(ref this.getBackgroundGraphicsByBoundsCompleted, GetBackgroundGraphicsByBoundsCompletedEventHandler4, GetBackgroundGraphicsByBoundsCompletedEventHandler3);
                } while ((object)GetBackgroundGraphicsByBoundsCompletedEventHandler2 != (object)GetBackgroundGraphicsByBoundsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetSpatialFeatureGroupsByBoundsCompletedEventHandler GetSpatialFeatureGroupsByBoundsCompleted {
            // Subscription for GetSpatialFeatureGroupsByBoundsCompleted. It keeps the invariant
            // that the field holds either null or a non-empty list.
            add {
                GetSpatialFeatureGroupsByBoundsCompletedEventHandler GetSpatialFeatureGroupsByBoundsCompletedEventHandler2 = this.getSpatialFeatureGroupsByBoundsCompleted;
                GetSpatialFeatureGroupsByBoundsCompletedEventHandler GetSpatialFeatureGroupsByBoundsCompletedEventHandler3;
                do {
                    GetSpatialFeatureGroupsByBoundsCompletedEventHandler3 = GetSpatialFeatureGroupsByBoundsCompletedEventHandler2;
                    // A multicast value has all of its handlers appended in their own order: [A]
                    // plus [B, C] gives [A, B, C].
                    GetSpatialFeatureGroupsByBoundsCompletedEventHandler GetSpatialFeatureGroupsByBoundsCompletedEventHandler4 = ((GetSpatialFeatureGroupsByBoundsCompletedEventHandler)(System.Delegate.Combine(GetSpatialFeatureGroupsByBoundsCompletedEventHandler3, value)));
                    // When another thread got in first, the returned list replaces the snapshot,
                    // and the next pass combines onto it so that thread's handlers are kept.
                    GetSpatialFeatureGroupsByBoundsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetSpatialFeatureGroupsByBoundsCompletedEventHandler>(ref this.getSpatialFeatureGroupsByBoundsCompleted, GetSpatialFeatureGroupsByBoundsCompletedEventHandler4, GetSpatialFeatureGroupsByBoundsCompletedEventHandler3);
                } while ((object)GetSpatialFeatureGroupsByBoundsCompletedEventHandler2 != (object)GetSpatialFeatureGroupsByBoundsCompletedEventHandler3);
            }
            // Removal for GetSpatialFeatureGroupsByBoundsCompleted. Unsubscribing a handler that
            // is not present is a no-op, not an error.
            remove {
                GetSpatialFeatureGroupsByBoundsCompletedEventHandler GetSpatialFeatureGroupsByBoundsCompletedEventHandler2 = this.getSpatialFeatureGroupsByBoundsCompleted;
                GetSpatialFeatureGroupsByBoundsCompletedEventHandler GetSpatialFeatureGroupsByBoundsCompletedEventHandler3;
                do {
                    GetSpatialFeatureGroupsByBoundsCompletedEventHandler3 = GetSpatialFeatureGroupsByBoundsCompletedEventHandler2;
                    // Example with duplicates: [A, A, B] minus A gives [A, B]. The later A is the
                    // one removed, so one copy remains subscribed.
                    GetSpatialFeatureGroupsByBoundsCompletedEventHandler GetSpatialFeatureGroupsByBoundsCompletedEventHandler4 = ((GetSpatialFeatureGroupsByBoundsCompletedEventHandler)(System.Delegate.Remove(GetSpatialFeatureGroupsByBoundsCompletedEventHandler3, value)));
                    GetSpatialFeatureGroupsByBoundsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetSpatialFeatureGroupsByBoundsCompletedEventHandler>(ref this.getSpatialFeatureGroupsByBoundsCompleted, GetSpatialFeatureGroupsByBoundsCompletedEventHandler4, GetSpatialFeatureGroupsByBoundsCompletedEventHandler3);
                } while ((object)GetSpatialFeatureGroupsByBoundsCompletedEventHandler2 != (object)GetSpatialFeatureGroupsByBoundsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetSpatialFeatureGroupByObjectIDCompletedEventHandler GetSpatialFeatureGroupByObjectIDCompleted {
            // Subscription for GetSpatialFeatureGroupByObjectIDCompleted, with the same lock-free
            // loop.
            add {
                // This local carries the most recent field value across passes. It starts from a
                // plain read and is later overwritten by each CompareExchange result.
                GetSpatialFeatureGroupByObjectIDCompletedEventHandler GetSpatialFeatureGroupByObjectIDCompletedEventHandler2 = this.getSpatialFeatureGroupByObjectIDCompleted;
                GetSpatialFeatureGroupByObjectIDCompletedEventHandler GetSpatialFeatureGroupByObjectIDCompletedEventHandler3;
                do {
                    GetSpatialFeatureGroupByObjectIDCompletedEventHandler3 = GetSpatialFeatureGroupByObjectIDCompletedEventHandler2;
                    // With an empty field the result is value itself, not a wrapper. After the
                    // first subscription the field references the caller's own delegate instance.
                    GetSpatialFeatureGroupByObjectIDCompletedEventHandler GetSpatialFeatureGroupByObjectIDCompletedEventHandler4 = ((GetSpatialFeatureGroupByObjectIDCompletedEventHandler)(System.Delegate.Combine(GetSpatialFeatureGroupByObjectIDCompletedEventHandler3, value)));
                    GetSpatialFeatureGroupByObjectIDCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetSpatialFeatureGroupByObjectIDCompletedEventHandler>(ref this.getSpatialFeatureGroupByObjectIDCompleted, GetSpatialFeatureGroupByObjectIDCompletedEventHandler4, GetSpatialFeatureGroupByObjectIDCompletedEventHandler3);
                } while ((object)GetSpatialFeatureGroupByObjectIDCompletedEventHandler2 != (object)GetSpatialFeatureGroupByObjectIDCompletedEventHandler3);
            }
            // Removal for GetSpatialFeatureGroupByObjectIDCompleted. The loop exits as soon as the
            // field still held the expected snapshot at swap time.
            remove {
                GetSpatialFeatureGroupByObjectIDCompletedEventHandler GetSpatialFeatureGroupByObjectIDCompletedEventHandler2 = this.getSpatialFeatureGroupByObjectIDCompleted;
                GetSpatialFeatureGroupByObjectIDCompletedEventHandler GetSpatialFeatureGroupByObjectIDCompletedEventHandler3;
                do {
                    GetSpatialFeatureGroupByObjectIDCompletedEventHandler3 = GetSpatialFeatureGroupByObjectIDCompletedEventHandler2;
                    // Removing the caller's own instance after it was the only subscriber gives
                    // null, so the field goes back to empty rather than holding an empty list.
                    GetSpatialFeatureGroupByObjectIDCompletedEventHandler GetSpatialFeatureGroupByObjectIDCompletedEventHandler4 = ((GetSpatialFeatureGroupByObjectIDCompletedEventHandler)(System.Delegate.Remove(GetSpatialFeatureGroupByObjectIDCompletedEventHandler3, value)));
                    GetSpatialFeatureGroupByObjectIDCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetSpatialFeatureGroupByObjectIDCompletedEventHandler>(ref this.getSpatialFeatureGroupByObjectIDCompleted, GetSpatialFeatureGroupByObjectIDCompletedEventHandler4, GetSpatialFeatureGroupByObjectIDCompletedEventHandler3);
                } while ((object)GetSpatialFeatureGroupByObjectIDCompletedEventHandler2 != (object)GetSpatialFeatureGroupByObjectIDCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetSubstationNamesCompletedEventHandler GetSubstationNamesCompleted {
            // Subscription for GetSubstationNamesCompleted. No lock on this instance is taken, so
            // code elsewhere that locks the client object cannot deadlock against subscription.
            add {
                GetSubstationNamesCompletedEventHandler GetSubstationNamesCompletedEventHandler2 = this.getSubstationNamesCompleted;
                GetSubstationNamesCompletedEventHandler GetSubstationNamesCompletedEventHandler3;
                do {
                    // On the first pass the expected value and the snapshot are the same
                    // reference. They can differ only after a failed swap.
                    GetSubstationNamesCompletedEventHandler3 = GetSubstationNamesCompletedEventHandler2;
                    GetSubstationNamesCompletedEventHandler GetSubstationNamesCompletedEventHandler4 = ((GetSubstationNamesCompletedEventHandler)(System.Delegate.Combine(GetSubstationNamesCompletedEventHandler3, value)));
                    // The three arguments are the field, the new list and the expected old list,
                    // in that order. Swapping the last two would make the swap almost always fail
                    // or overwrite the wrong state.
                    GetSubstationNamesCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetSubstationNamesCompletedEventHandler>(ref this.getSubstationNamesCompleted, GetSubstationNamesCompletedEventHandler4, GetSubstationNamesCompletedEventHandler3);
                } while ((object)GetSubstationNamesCompletedEventHandler2 != (object)GetSubstationNamesCompletedEventHandler3);
            }
            // Removal for GetSubstationNamesCompleted, symmetric with the add accessor.
            remove {
                GetSubstationNamesCompletedEventHandler GetSubstationNamesCompletedEventHandler2 = this.getSubstationNamesCompleted;
                GetSubstationNamesCompletedEventHandler GetSubstationNamesCompletedEventHandler3;
                do {
                    GetSubstationNamesCompletedEventHandler3 = GetSubstationNamesCompletedEventHandler2;
                    // Passing null as value returns the snapshot unchanged, so removing a null
                    // handler swaps the field with itself and does nothing.
                    GetSubstationNamesCompletedEventHandler GetSubstationNamesCompletedEventHandler4 = ((GetSubstationNamesCompletedEventHandler)(System.Delegate.Remove(GetSubstationNamesCompletedEventHandler3, value)));
                    GetSubstationNamesCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetSubstationNamesCompletedEventHandler>(ref this.getSubstationNamesCompleted, GetSubstationNamesCompletedEventHandler4, GetSubstationNamesCompletedEventHandler3);
                } while ((object)GetSubstationNamesCompletedEventHandler2 != (object)GetSubstationNamesCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetElectricalEquipmentCompletedEventHandler GetElectricalEquipmentCompleted {
            // Subscription for GetElectricalEquipmentCompleted follows the same pattern as the
            // other events.
            add {
                GetElectricalEquipmentCompletedEventHandler GetElectricalEquipmentCompletedEventHandler2 = this.getElectricalEquipmentCompleted;
                GetElectricalEquipmentCompletedEventHandler GetElectricalEquipmentCompletedEventHandler3;
                do {
                    GetElectricalEquipmentCompletedEventHandler3 = GetElectricalEquipmentCompletedEventHandler2;
                    // Example with three subscribers in sequence: null plus A gives A, A plus B
                    // gives [A, B], and [A, B] plus C gives [A, B, C]. Each step publishes a new
                    // delegate and leaves the previous one intact for anyone still holding it.
                    GetElectricalEquipmentCompletedEventHandler GetElectricalEquipmentCompletedEventHandler4 = ((GetElectricalEquipmentCompletedEventHandler)(System.Delegate.Combine(GetElectricalEquipmentCompletedEventHandler3, value)));
                    GetElectricalEquipmentCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetElectricalEquipmentCompletedEventHandler>(ref this.getElectricalEquipmentCompleted, GetElectricalEquipmentCompletedEventHandler4, GetElectricalEquipmentCompletedEventHandler3);
                } while ((object)GetElectricalEquipmentCompletedEventHandler2 != (object)GetElectricalEquipmentCompletedEventHandler3);
            }
            // Removal for GetElectricalEquipmentCompleted. As with every remove accessor here, it
            // changes only this event's field.
            remove {
                GetElectricalEquipmentCompletedEventHandler GetElectricalEquipmentCompletedEventHandler2 = this.getElectricalEquipmentCompleted;
                GetElectricalEquipmentCompletedEventHandler GetElectricalEquipmentCompletedEventHandler3;
                do {
                    GetElectricalEquipmentCompletedEventHandler3 = GetElectricalEquipmentCompletedEventHandler2;
                    // Continuing the example, [A, B, C] minus B gives [A, C]. A reader that copied
                    // [A, B, C] before this swap still calls B once more.
                    GetElectricalEquipmentCompletedEventHandler GetElectricalEquipmentCompletedEventHandler4 = ((GetElectricalEquipmentCompletedEventHandler)(System.Delegate.Remove(GetElectricalEquipmentCompletedEventHandler3, value)));
                    GetElectricalEquipmentCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetElectricalEquipmentCompletedEventHandler>(ref this.getElectricalEquipmentCompleted, GetElectricalEquipmentCompletedEventHandler4, GetElectricalEquipmentCompletedEventHandler3);
                } while ((object)GetElectricalEquipmentCompletedEventHandler2 != (object)GetElectricalEquipmentCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetDownlineConnectivityCompletedEventHandler GetDownlineConnectivityCompleted {
            // Subscription for GetDownlineConnectivityCompleted, with the same lock-free loop.
            add {
                GetDownlineConnectivityCompletedEventHandler GetDownlineConnectivityCompletedEventHandler2 = this.getDownlineConnectivityCompleted;
                GetDownlineConnectivityCompletedEventHandler GetDownlineConnectivityCompletedEventHandler3;
                // The loop has no retry limit. It keeps going while other threads keep winning,
                // and under normal contention it finishes within a few passes.
                do {
                    GetDownlineConnectivityCompletedEventHandler3 = GetDownlineConnectivityCompletedEventHandler2;
                    GetDownlineConnectivityCompletedEventHandler GetDownlineConnectivityCompletedEventHandler4 = ((GetDownlineConnectivityCompletedEventHandler)(System.Delegate.Combine(GetDownlineConnectivityCompletedEventHandler3, value)));
                    // Success is detected only from this return value. The field is not read again
                    // after the swap.
                    GetDownlineConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetDownlineConnectivityCompletedEventHandler>(ref this.getDownlineConnectivityCompleted, GetDownlineConnectivityCompletedEventHandler4, GetDownlineConnectivityCompletedEventHandler3);
                } while ((object)GetDownlineConnectivityCompletedEventHandler2 != (object)GetDownlineConnectivityCompletedEventHandler3);
            }
            // Removal for GetDownlineConnectivityCompleted uses the same retry loop.
            remove {
                GetDownlineConnectivityCompletedEventHandler GetDownlineConnectivityCompletedEventHandler2 = this.getDownlineConnectivityCompleted;
                GetDownlineConnectivityCompletedEventHandler GetDownlineConnectivityCompletedEventHandler3;
                do {
                    GetDownlineConnectivityCompletedEventHandler3 = GetDownlineConnectivityCompletedEventHandler2;
                    // The new list is computed entirely from the local snapshot. Changes made
                    // meanwhile by other threads are picked up only through a failed swap and a
                    // retry.
                    GetDownlineConnectivityCompletedEventHandler GetDownlineConnectivityCompletedEventHandler4 = ((GetDownlineConnectivityCompletedEventHandler)(System.Delegate.Remove(GetDownlineConnectivityCompletedEventHandler3, value)));
                    GetDownlineConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetDownlineConnectivityCompletedEventHandler>(ref this.getDownlineConnectivityCompleted, GetDownlineConnectivityCompletedEventHandler4, GetDownlineConnectivityCompletedEventHandler3);
                } while ((object)GetDownlineConnectivityCompletedEventHandler2 != (object)GetDownlineConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetUplineConnectivityCompletedEventHandler GetUplineConnectivityCompleted {
            // Subscription for GetUplineConnectivityCompleted, in the same form as the other
            // accessors.
            add {
                GetUplineConnectivityCompletedEventHandler GetUplineConnectivityCompletedEventHandler2 = this.getUplineConnectivityCompleted;
                GetUplineConnectivityCompletedEventHandler GetUplineConnectivityCompletedEventHandler3;
                do {
                    GetUplineConnectivityCompletedEventHandler3 = GetUplineConnectivityCompletedEventHandler2;
                    // Combining never changes the snapshot delegate itself. A failed pass
                    // therefore leaves nothing behind except an unused new delegate.
                    GetUplineConnectivityCompletedEventHandler GetUplineConnectivityCompletedEventHandler4 = ((GetUplineConnectivityCompletedEventHandler)(System.Delegate.Combine(GetUplineConnectivityCompletedEventHandler3, value)));
                    GetUplineConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetUplineConnectivityCompletedEventHandler>(ref this.getUplineConnectivityCompleted, GetUplineConnectivityCompletedEventHandler4, GetUplineConnectivityCompletedEventHandler3);
                } while ((object)GetUplineConnectivityCompletedEventHandler2 != (object)GetUplineConnectivityCompletedEventHandler3);
            }
            // Removal for GetUplineConnectivityCompleted. A handler subscribed several times needs
            // the same number of removals.
            remove {
                GetUplineConnectivityCompletedEventHandler GetUplineConnectivityCompletedEventHandler2 = this.getUplineConnectivityCompleted;
                GetUplineConnectivityCompletedEventHandler GetUplineConnectivityCompletedEventHandler3;
                do {
                    GetUplineConnectivityCompletedEventHandler3 = GetUplineConnectivityCompletedEventHandler2;
                    // Example: [A, A] minus A gives [A], and a second removal gives null.
                    GetUplineConnectivityCompletedEventHandler GetUplineConnectivityCompletedEventHandler4 = ((GetUplineConnectivityCompletedEventHandler)(System.Delegate.Remove(GetUplineConnectivityCompletedEventHandler3, value)));
                    GetUplineConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetUplineConnectivityCompletedEventHandler>(ref this.getUplineConnectivityCompleted, GetUplineConnectivityCompletedEventHandler4, GetUplineConnectivityCompletedEventHandler3);
                } while ((object)GetUplineConnectivityCompletedEventHandler2 != (object)GetUplineConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetChildConnectivityCompletedEventHandler GetChildConnectivityCompleted {
            // Subscription for GetChildConnectivityCompleted, again using the snapshot, combine
            // and swap cycle.
            add {
                GetChildConnectivityCompletedEventHandler GetChildConnectivityCompletedEventHandler2 = this.getChildConnectivityCompleted;
                GetChildConnectivityCompletedEventHandler GetChildConnectivityCompletedEventHandler3;
                do {
                    // Reassigning the expected value at the top of each pass keeps it in step with
                    // the snapshot used for combining. If the two drifted apart, a success could
                    // publish a list built from a different state.
                    GetChildConnectivityCompletedEventHandler3 = GetChildConnectivityCompletedEventHandler2;
                    GetChildConnectivityCompletedEventHandler GetChildConnectivityCompletedEventHandler4 = ((GetChildConnectivityCompletedEventHandler)(System.Delegate.Combine(GetChildConnectivityCompletedEventHandler3, value)));
                    // Only the field given by reference is affected. Each event's accessors target
                    // their own field, so the lists cannot cross over.
                    GetChildConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetChildConnectivityCompletedEventHandler>(ref this.getChildConnectivityCompleted, GetChildConnectivityCompletedEventHandler4, GetChildConnectivityCompletedEventHandler3);
                } while ((object)GetChildConnectivityCompletedEventHandler2 != (object)GetChildConnectivityCompletedEventHandler3);
            }
            // Removal for GetChildConnectivityCompleted mirrors the add accessor.
            remove {
                GetChildConnectivityCompletedEventHandler GetChildConnectivityCompletedEventHandler2 = this.getChildConnectivityCompleted;
                GetChildConnectivityCompletedEventHandler GetChildConnectivityCompletedEventHandler3;
                do {
                    GetChildConnectivityCompletedEventHandler3 = GetChildConnectivityCompletedEventHandler2;
                    // If the field changed between read and swap, the removal is recomputed on the
                    // new list, so a handler added meanwhile by another thread survives this
                    // removal.
                    GetChildConnectivityCompletedEventHandler GetChildConnectivityCompletedEventHandler4 = ((GetChildConnectivityCompletedEventHandler)(System.Delegate.Remove(GetChildConnectivityCompletedEventHandler3, value)));
                    GetChildConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetChildConnectivityCompletedEventHandler>(ref this.getChildConnectivityCompleted, GetChildConnectivityCompletedEventHandler4, GetChildConnectivityCompletedEventHandler3);
                } while ((object)GetChildConnectivityCompletedEventHandler2 != (object)GetChildConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetParentConnectivityCompletedEventHandler GetParentConnectivityCompleted {
            // Subscription for GetParentConnectivityCompleted, with the same lock-free update.
            add {
                GetParentConnectivityCompletedEventHandler GetParentConnectivityCompletedEventHandler2 = this.getParentConnectivityCompleted;
                GetParentConnectivityCompletedEventHandler GetParentConnectivityCompletedEventHandler3;
                do {
                    GetParentConnectivityCompletedEventHandler3 = GetParentConnectivityCompletedEventHandler2;
                    // Order matters for invocation. Handlers added earlier sit earlier in the
                    // list, so they run before handlers added later.
                    GetParentConnectivityCompletedEventHandler GetParentConnectivityCompletedEventHandler4 = ((GetParentConnectivityCompletedEventHandler)(System.Delegate.Combine(GetParentConnectivityCompletedEventHandler3, value)));
                    // A single successful swap makes the whole new list visible at once. No reader
                    // sees only part of a subscription.
                    GetParentConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetParentConnectivityCompletedEventHandler>(ref this.getParentConnectivityCompleted, GetParentConnectivityCompletedEventHandler4, GetParentConnectivityCompletedEventHandler3);
                } while ((object)GetParentConnectivityCompletedEventHandler2 != (object)GetParentConnectivityCompletedEventHandler3);
            }
            // Removal for GetParentConnectivityCompleted follows the same loop.
            remove {
                GetParentConnectivityCompletedEventHandler GetParentConnectivityCompletedEventHandler2 = this.getParentConnectivityCompleted;
                GetParentConnectivityCompletedEventHandler GetParentConnectivityCompletedEventHandler3;
                do {
                    GetParentConnectivityCompletedEventHandler3 = GetParentConnectivityCompletedEventHandler2;
                    // Example: [A, B] minus [B, A] leaves [A, B], because the removed value must
                    // match as the same contiguous sequence in the same order.
                    GetParentConnectivityCompletedEventHandler GetParentConnectivityCompletedEventHandler4 = ((GetParentConnectivityCompletedEventHandler)(System.Delegate.Remove(GetParentConnectivityCompletedEventHandler3, value)));
                    GetParentConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetParentConnectivityCompletedEventHandler>(ref this.getParentConnectivityCompleted, GetParentConnectivityCompletedEventHandler4, GetParentConnectivityCompletedEventHandler3);
                } while ((object)GetParentConnectivityCompletedEventHandler2 != (object)GetParentConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetAllConnectivityCompletedEventHandler GetAllConnectivityCompleted {
            // Subscription for GetAllConnectivityCompleted, in the same form as the other events.
            add {
                // A plain read is enough as a starting point. Correctness rests on the swap, not
                // on this read being current.
                GetAllConnectivityCompletedEventHandler GetAllConnectivityCompletedEventHandler2 = this.getAllConnectivityCompleted;
                GetAllConnectivityCompletedEventHandler GetAllConnectivityCompletedEventHandler3;
                do {
                    GetAllConnectivityCompletedEventHandler3 = GetAllConnectivityCompletedEventHandler2;
                    // A null value leaves the list unchanged, and the swap then succeeds with the
                    // same reference. Subscribing null is accepted and has no effect.
                    GetAllConnectivityCompletedEventHandler GetAllConnectivityCompletedEventHandler4 = ((GetAllConnectivityCompletedEventHandler)(System.Delegate.Combine(GetAllConnectivityCompletedEventHandler3, value)));
                    GetAllConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetAllConnectivityCompletedEventHandler>(ref this.getAllConnectivityCompleted, GetAllConnectivityCompletedEventHandler4, GetAllConnectivityCompletedEventHandler3);
                } while ((object)GetAllConnectivityCompletedEventHandler2 != (object)GetAllConnectivityCompletedEventHandler3);
            }
            // Removal for GetAllConnectivityCompleted uses the same retry loop.
            remove {
                GetAllConnectivityCompletedEventHandler GetAllConnectivityCompletedEventHandler2 = this.getAllConnectivityCompleted;
                GetAllConnectivityCompletedEventHandler GetAllConnectivityCompletedEventHandler3;
                do {
                    GetAllConnectivityCompletedEventHandler3 = GetAllConnectivityCompletedEventHandler2;
                    // The result is always a new delegate or an existing reference: the shortened
                    // list, the unchanged snapshot, or null when nothing is left.
                    GetAllConnectivityCompletedEventHandler GetAllConnectivityCompletedEventHandler4 = ((GetAllConnectivityCompletedEventHandler)(System.Delegate.Remove(GetAllConnectivityCompletedEventHandler3, value)));
                    GetAllConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetAllConnectivityCompletedEventHandler>(ref this.getAllConnectivityCompleted, GetAllConnectivityCompletedEventHandler4, GetAllConnectivityCompletedEventHandler3);
                } while ((object)GetAllConnectivityCompletedEventHandler2 != (object)GetAllConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetModifiedConnectivityCompletedEventHandler GetModifiedConnectivityCompleted {
            // Subscription for GetModifiedConnectivityCompleted, using the same lock-free loop.
            add {
                GetModifiedConnectivityCompletedEventHandler GetModifiedConnectivityCompletedEventHandler2 = this.getModifiedConnectivityCompleted;
                GetModifiedConnectivityCompletedEventHandler GetModifiedConnectivityCompletedEventHandler3;
                do {
                    // After a failed swap, this line moves the expectation to the list that was
                    // actually in the field, so the next comparison tests against the right
                    // reference.
                    GetModifiedConnectivityCompletedEventHandler3 = GetModifiedConnectivityCompletedEventHandler2;
                    GetModifiedConnectivityCompletedEventHandler GetModifiedConnectivityCompletedEventHandler4 = ((GetModifiedConnectivityCompletedEventHandler)(System.Delegate.Combine(GetModifiedConnectivityCompletedEventHandler3, value)));
                    // Interlocked.CompareExchange on a reference compares by identity, never by
                    // delegate equality. That is why the loop condition also compares identities.
                    GetModifiedConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetModifiedConnectivityCompletedEventHandler>(ref this.getModifiedConnectivityCompleted, GetModifiedConnectivityCompletedEventHandler4, GetModifiedConnectivityCompletedEventHandler3);
                } while ((object)GetModifiedConnectivityCompletedEventHandler2 != (object)GetModifiedConnectivityCompletedEventHandler3);
            }
            // Removal for GetModifiedConnectivityCompleted applies the same steps.
            remove {
                GetModifiedConnectivityCompletedEventHandler GetModifiedConnectivityCompletedEventHandler2 = this.getModifiedConnectivityCompleted;
                GetModifiedConnectivityCompletedEventHandler GetModifiedConnectivityCompletedEventHandler3;
                do {
                    GetModifiedConnectivityCompletedEventHandler3 = GetModifiedConnectivityCompletedEventHandler2;
                    // Removing from a list of one handler that does not match, such as [A] minus
                    // B, returns [A] unchanged.
                    GetModifiedConnectivityCompletedEventHandler GetModifiedConnectivityCompletedEventHandler4 = ((GetModifiedConnectivityCompletedEventHandler)(System.Delegate.Remove(GetModifiedConnectivityCompletedEventHandler3, value)));
                    GetModifiedConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetModifiedConnectivityCompletedEventHandler>(ref this.getModifiedConnectivityCompleted, GetModifiedConnectivityCompletedEventHandler4, GetModifiedConnectivityCompletedEventHandler3);
                } while ((object)GetModifiedConnectivityCompletedEventHandler2 != (object)GetModifiedConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetDownlineCircuitElementsCompletedEventHandler GetDownlineCircuitElementsCompleted {
            // Subscription for GetDownlineCircuitElementsCompleted, with the same retry loop.
            add {
                GetDownlineCircuitElementsCompletedEventHandler GetDownlineCircuitElementsCompletedEventHandler2 = this.getDownlineCircuitElementsCompleted;
                GetDownlineCircuitElementsCompletedEventHandler GetDownlineCircuitElementsCompletedEventHandler3;
                do {
                    GetDownlineCircuitElementsCompletedEventHandler3 = GetDownlineCircuitElementsCompletedEventHandler2;
                    // The previous list stays valid and unchanged after this call. Anything still
                    // iterating or invoking it is unaffected by the new subscription.
                    GetDownlineCircuitElementsCompletedEventHandler GetDownlineCircuitElementsCompletedEventHandler4 = ((GetDownlineCircuitElementsCompletedEventHandler)(System.Delegate.Combine(GetDownlineCircuitElementsCompletedEventHandler3, value)));
                    GetDownlineCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetDownlineCircuitElementsCompletedEventHandler>(ref this.getDownlineCircuitElementsCompleted, GetDownlineCircuitElementsCompletedEventHandler4, GetDownlineCircuitElementsCompletedEventHandler3);
                } while ((object)GetDownlineCircuitElementsCompletedEventHandler2 != (object)GetDownlineCircuitElementsCompletedEventHandler3);
            }
            // Removal for GetDownlineCircuitElementsCompleted uses the same compare-and-swap loop.
            remove {
                GetDownlineCircuitElementsCompletedEventHandler GetDownlineCircuitElementsCompletedEventHandler2 = this.getDownlineCircuitElementsCompleted;
                GetDownlineCircuitElementsCompletedEventHandler GetDownlineCircuitElementsCompletedEventHandler3;
                do {
                    GetDownlineCircuitElementsCompletedEventHandler3 = GetDownlineCircuitElementsCompletedEventHandler2;
                    GetDownlineCircuitElementsCompletedEventHandler GetDownlineCircuitElementsCompletedEventHandler4 = ((GetDownlineCircuitElementsCompletedEventHandler)(System.Delegate.Remove(GetDownlineCircuitElementsCompletedEventHandler3, value)));
                    // A removal that matched nothing still performs a swap, of the snapshot for
                    // itself, and ends the loop if no other thread intervened.
                    GetDownlineCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetDownlineCircuitElementsCompletedEventHandler>(ref this.getDownlineCircuitElementsCompleted, GetDownlineCircuitElementsCompletedEventHandler4, GetDownlineCircuitElementsCompletedEventHandler3);
                } while ((object)GetDownlineCircuitElementsCompletedEventHandler2 != (object)GetDownlineCircuitElementsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetUplineCircuitElementsCompletedEventHandler GetUplineCircuitElementsCompleted {
            // Subscription for GetUplineCircuitElementsCompleted, in the same form as the other
            // accessors.
            add {
                GetUplineCircuitElementsCompletedEventHandler GetUplineCircuitElementsCompletedEventHandler2 = this.getUplineCircuitElementsCompleted;
                GetUplineCircuitElementsCompletedEventHandler GetUplineCircuitElementsCompletedEventHandler3;
                do {
                    GetUplineCircuitElementsCompletedEventHandler3 = GetUplineCircuitElementsCompletedEventHandler2;
                    // Example with interleaving: the field holds [A]. This thread builds [A, B],
                    // but another thread first publishes [A, C]. The swap fails and the next pass
                    // builds [A, C, B].
                    GetUplineCircuitElementsCompletedEventHandler GetUplineCircuitElementsCompletedEventHandler4 = ((GetUplineCircuitElementsCompletedEventHandler)(System.Delegate.Combine(GetUplineCircuitElementsCompletedEventHandler3, value)));
                    GetUplineCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetUplineCircuitElementsCompletedEventHandler>(ref this.getUplineCircuitElementsCompleted, GetUplineCircuitElementsCompletedEventHandler4, GetUplineCircuitElementsCompletedEventHandler3);
                } while ((object)GetUplineCircuitElementsCompletedEventHandler2 != (object)GetUplineCircuitElementsCompletedEventHandler3);
            }
            // Removal for GetUplineCircuitElementsCompleted, symmetric with its add accessor.
            remove {
                GetUplineCircuitElementsCompletedEventHandler GetUplineCircuitElementsCompletedEventHandler2 = this.getUplineCircuitElementsCompleted;
                GetUplineCircuitElementsCompletedEventHandler GetUplineCircuitElementsCompletedEventHandler3;
                do {
                    GetUplineCircuitElementsCompletedEventHandler3 = GetUplineCircuitElementsCompletedEventHandler2;
                    // Example with interleaving: this thread removes A from [A, B] while another
                    // thread appends C. If the append lands first, the retry removes A from [A, B,
                    // C], leaving [B, C].
                    GetUplineCircuitElementsCompletedEventHandler GetUplineCircuitElementsCompletedEventHandler4 = ((GetUplineCircuitElementsCompletedEventHandler)(System.Delegate.Remove(GetUplineCircuitElementsCompletedEventHandler3, value)));
                    GetUplineCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetUplineCircuitElementsCompletedEventHandler>(ref this.getUplineCircuitElementsCompleted, GetUplineCircuitElementsCompletedEventHandler4, GetUplineCircuitElementsCompletedEventHandler3);
                } while ((object)GetUplineCircuitElementsCompletedEventHandler2 != (object)GetUplineCircuitElementsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetChildCircuitElementsCompletedEventHandler GetChildCircuitElementsCompleted {
            // Subscription for GetChildCircuitElementsCompleted, using the same snapshot, combine
            // and swap cycle.
            add {
                GetChildCircuitElementsCompletedEventHandler GetChildCircuitElementsCompletedEventHandler2 = this.getChildCircuitElementsCompleted;
                GetChildCircuitElementsCompletedEventHandler GetChildCircuitElementsCompletedEventHandler3;
                do {
                    GetChildCircuitElementsCompletedEventHandler3 = GetChildCircuitElementsCompletedEventHandler2;
                    // The combined delegate is built before the swap, outside any critical
                    // section. Allocation and list copying therefore never hold up other threads.
                    GetChildCircuitElementsCompletedEventHandler GetChildCircuitElementsCompletedEventHandler4 = ((GetChildCircuitElementsCompletedEventHandler)(System.Delegate.Combine(GetChildCircuitElementsCompletedEventHandler3, value)));
                    GetChildCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetChildCircuitElementsCompletedEventHandler>(ref this.getChildCircuitElementsCompleted, GetChildCircuitElementsCompletedEventHandler4, GetChildCircuitElementsCompletedEventHandler3);
                } while ((object)GetChildCircuitElementsCompletedEventHandler2 != (object)GetChildCircuitElementsCompletedEventHandler3);
            }
            // Removal for GetChildCircuitElementsCompleted follows the same pattern.
            remove {
                GetChildCircuitElementsCompletedEventHandler GetChildCircuitElementsCompletedEventHandler2 = this.getChildCircuitElementsCompleted;
                GetChildCircuitElementsCompletedEventHandler GetChildCircuitElementsCompletedEventHandler3;
                do {
                    GetChildCircuitElementsCompletedEventHandler3 = GetChildCircuitElementsCompletedEventHandler2;
                    // Removing from a null field or a non-matching list performs no allocation,
                    // because Remove returns an existing reference.
                    GetChildCircuitElementsCompletedEventHandler GetChildCircuitElementsCompletedEventHandler4 = ((GetChildCircuitElementsCompletedEventHandler)(System.Delegate.Remove(GetChildCircuitElementsCompletedEventHandler3, value)));
                    GetChildCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetChildCircuitElementsCompletedEventHandler>(ref this.getChildCircuitElementsCompleted, GetChildCircuitElementsCompletedEventHandler4, GetChildCircuitElementsCompletedEventHandler3);
                } while ((object)GetChildCircuitElementsCompletedEventHandler2 != (object)GetChildCircuitElementsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetParentCircuitElementsCompletedEventHandler GetParentCircuitElementsCompleted {
            // Subscription for GetParentCircuitElementsCompleted, with the same lock-free update.
            add {
                GetParentCircuitElementsCompletedEventHandler GetParentCircuitElementsCompletedEventHandler2 = this.getParentCircuitElementsCompleted;
                GetParentCircuitElementsCompletedEventHandler GetParentCircuitElementsCompletedEventHandler3;
                do {
                    GetParentCircuitElementsCompletedEventHandler3 = GetParentCircuitElementsCompletedEventHandler2;
                    GetParentCircuitElementsCompletedEventHandler GetParentCircuitElementsCompletedEventHandler4 = ((GetParentCircuitElementsCompletedEventHandler)(System.Delegate.Combine(GetParentCircuitElementsCompletedEventHandler3, value)));
                    // The expected value passed here is the exact reference that was combined on
                    // this pass. A match proves that no other update slipped in between.
                    GetParentCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetParentCircuitElementsCompletedEventHandler>(ref this.getParentCircuitElementsCompleted, GetParentCircuitElementsCompletedEventHandler4, GetParentCircuitElementsCompletedEventHandler3);
                } while ((object)GetParentCircuitElementsCompletedEventHandler2 != (object)GetParentCircuitElementsCompletedEventHandler3);
            }
            // Removal for GetParentCircuitElementsCompleted applies the same retry loop.
            remove {
                GetParentCircuitElementsCompletedEventHandler GetParentCircuitElementsCompletedEventHandler2 = this.getParentCircuitElementsCompleted;
                GetParentCircuitElementsCompletedEventHandler GetParentCircuitElementsCompletedEventHandler3;
                do {
                    GetParentCircuitElementsCompletedEventHandler3 = GetParentCircuitElementsCompletedEventHandler2;
                    // As in every remove accessor here, the last matching occurrence is taken, so
                    // the earliest subscriptions of a repeated handler are kept longest.
                    GetParentCircuitElementsCompletedEventHandler GetParentCircuitElementsCompletedEventHandler4 = ((GetParentCircuitElementsCompletedEventHandler)(System.Delegate.Remove(GetParentCircuitElementsCompletedEventHandler3, value)));
                    GetParentCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetParentCircuitElementsCompletedEventHandler>(ref this.getParentCircuitElementsCompleted, GetParentCircuitElementsCompletedEventHandler4, GetParentCircuitElementsCompletedEventHandler3);
                } while ((object)GetParentCircuitElementsCompletedEventHandler2 != (object)GetParentCircuitElementsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetAllCircuitElementsCompletedEventHandler GetAllCircuitElementsCompleted {
            // Subscription for GetAllCircuitElementsCompleted, in the same form as the other
            // events.
            add {
                GetAllCircuitElementsCompletedEventHandler GetAllCircuitElementsCompletedEventHandler2 = this.getAllCircuitElementsCompleted;
                GetAllCircuitElementsCompletedEventHandler GetAllCircuitElementsCompletedEventHandler3;
                do {
                    GetAllCircuitElementsCompletedEventHandler3 = GetAllCircuitElementsCompletedEventHandler2;
                    // Each successful add grows the invocation list by the number of handlers in
                    // value. Example: [A] plus B gives two entries.
                    GetAllCircuitElementsCompletedEventHandler GetAllCircuitElementsCompletedEventHandler4 = ((GetAllCircuitElementsCompletedEventHandler)(System.Delegate.Combine(GetAllCircuitElementsCompletedEventHandler3, value)));
                    GetAllCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetAllCircuitElementsCompletedEventHandler>(ref this.getAllCircuitElementsCompleted, GetAllCircuitElementsCompletedEventHandler4, GetAllCircuitElementsCompletedEventHandler3);
                } while ((object)GetAllCircuitElementsCompletedEventHandler2 != (object)GetAllCircuitElementsCompletedEventHandler3);
            }
            // Removal for GetAllCircuitElementsCompleted uses the same compare-and-swap loop.
            remove {
                GetAllCircuitElementsCompletedEventHandler GetAllCircuitElementsCompletedEventHandler2 = this.getAllCircuitElementsCompleted;
                GetAllCircuitElementsCompletedEventHandler GetAllCircuitElementsCompletedEventHandler3;
                do {
                    GetAllCircuitElementsCompletedEventHandler3 = GetAllCircuitElementsCompletedEventHandler2;
                    // Each successful removal shrinks the list by the length of value's invocation
                    // list when matched, or by nothing when not matched.
                    GetAllCircuitElementsCompletedEventHandler GetAllCircuitElementsCompletedEventHandler4 = ((GetAllCircuitElementsCompletedEventHandler)(System.Delegate.Remove(GetAllCircuitElementsCompletedEventHandler3, value)));
                    GetAllCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetAllCircuitElementsCompletedEventHandler>(ref this.getAllCircuitElementsCompleted, GetAllCircuitElementsCompletedEventHandler4, GetAllCircuitElementsCompletedEventHandler3);
                } while ((object)GetAllCircuitElementsCompletedEventHandler2 != (object)GetAllCircuitElementsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetModifiedCircuitElementsCompletedEventHandler GetModifiedCircuitElementsCompleted {
            // Subscription for GetModifiedCircuitElementsCompleted, using the same retry loop.
            add {
                GetModifiedCircuitElementsCompletedEventHandler GetModifiedCircuitElementsCompletedEventHandler2 = this.getModifiedCircuitElementsCompleted;
                GetModifiedCircuitElementsCompletedEventHandler GetModifiedCircuitElementsCompletedEventHandler3;
                do {
                    GetModifiedCircuitElementsCompletedEventHandler3 = GetModifiedCircuitElementsCompletedEventHandler2;
                    // The snapshot may be null or a multicast list. Combine handles both, so no
                    // special case is needed for the first subscriber.
                    GetModifiedCircuitElementsCompletedEventHandler GetModifiedCircuitElementsCompletedEventHandler4 = ((GetModifiedCircuitElementsCompletedEventHandler)(System.Delegate.Combine(GetModifiedCircuitElementsCompletedEventHandler3, value)));
                    GetModifiedCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetModifiedCircuitElementsCompletedEventHandler>(ref this.getModifiedCircuitElementsCompleted, GetModifiedCircuitElementsCompletedEventHandler4, GetModifiedCircuitElementsCompletedEventHandler3);
                } while ((object)GetModifiedCircuitElementsCompletedEventHandler2 != (object)GetModifiedCircuitElementsCompletedEventHandler3);
            }
            // Removal for GetModifiedCircuitElementsCompleted mirrors the add accessor.
            remove {
                GetModifiedCircuitElementsCompletedEventHandler GetModifiedCircuitElementsCompletedEventHandler2 = this.getModifiedCircuitElementsCompleted;
                GetModifiedCircuitElementsCompletedEventHandler GetModifiedCircuitElementsCompletedEventHandler3;
                do {
                    GetModifiedCircuitElementsCompletedEventHandler3 = GetModifiedCircuitElementsCompletedEventHandler2;
                    // Removal never raises an error for an absent handler. Callers can unsubscribe
                    // defensively without checking whether they were subscribed.
                    GetModifiedCircuitElementsCompletedEventHandler GetModifiedCircuitElementsCompletedEventHandler4 = ((GetModifiedCircuitElementsCompletedEventHandler)(System.Delegate.Remove(GetModifiedCircuitElementsCompletedEventHandler3, value)));
                    GetModifiedCircuitElementsCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetModifiedCircuitElementsCompletedEventHandler>(ref this.getModifiedCircuitElementsCompleted, GetModifiedCircuitElementsCompletedEventHandler4, GetModifiedCircuitElementsCompletedEventHandler3);
                } while ((object)GetModifiedCircuitElementsCompletedEventHandler2 != (object)GetModifiedCircuitElementsCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetDownlineMeterConnectivityCompletedEventHandler GetDownlineMeterConnectivityCompleted {
            // Subscription for GetDownlineMeterConnectivityCompleted, with the same lock-free
            // loop.
            add {
                GetDownlineMeterConnectivityCompletedEventHandler GetDownlineMeterConnectivityCompletedEventHandler2 = this.getDownlineMeterConnectivityCompleted;
                GetDownlineMeterConnectivityCompletedEventHandler GetDownlineMeterConnectivityCompletedEventHandler3;
                do {
                    // The loop's only exit is a successful swap. An exception from Combine would
                    // leave the field exactly as it was.
                    GetDownlineMeterConnectivityCompletedEventHandler3 = GetDownlineMeterConnectivityCompletedEventHandler2;
                    GetDownlineMeterConnectivityCompletedEventHandler GetDownlineMeterConnectivityCompletedEventHandler4 = ((GetDownlineMeterConnectivityCompletedEventHandler)(System.Delegate.Combine(GetDownlineMeterConnectivityCompletedEventHandler3, value)));
                    // After success, this local and the expected value hold the same reference,
                    // which is what ends the loop.
                    GetDownlineMeterConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetDownlineMeterConnectivityCompletedEventHandler>(ref this.getDownlineMeterConnectivityCompleted, GetDownlineMeterConnectivityCompletedEventHandler4, GetDownlineMeterConnectivityCompletedEventHandler3);
                } while ((object)GetDownlineMeterConnectivityCompletedEventHandler2 != (object)GetDownlineMeterConnectivityCompletedEventHandler3);
            }
            // Removal for GetDownlineMeterConnectivityCompleted uses the same retry loop.
            remove {
                GetDownlineMeterConnectivityCompletedEventHandler GetDownlineMeterConnectivityCompletedEventHandler2 = this.getDownlineMeterConnectivityCompleted;
                GetDownlineMeterConnectivityCompletedEventHandler GetDownlineMeterConnectivityCompletedEventHandler3;
                do {
                    GetDownlineMeterConnectivityCompletedEventHandler3 = GetDownlineMeterConnectivityCompletedEventHandler2;
                    // Example: [A, B, C] minus C gives [A, B], and the swap publishes that
                    // two-handler list.
                    GetDownlineMeterConnectivityCompletedEventHandler GetDownlineMeterConnectivityCompletedEventHandler4 = ((GetDownlineMeterConnectivityCompletedEventHandler)(System.Delegate.Remove(GetDownlineMeterConnectivityCompletedEventHandler3, value)));
                    GetDownlineMeterConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetDownlineMeterConnectivityCompletedEventHandler>(ref this.getDownlineMeterConnectivityCompleted, GetDownlineMeterConnectivityCompletedEventHandler4, GetDownlineMeterConnectivityCompletedEventHandler3);
                } while ((object)GetDownlineMeterConnectivityCompletedEventHandler2 != (object)GetDownlineMeterConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetUplineMeterConnectivityCompletedEventHandler GetUplineMeterConnectivityCompleted {
            // Subscription for GetUplineMeterConnectivityCompleted, in the same form as the other
            // events.
            add {
                GetUplineMeterConnectivityCompletedEventHandler GetUplineMeterConnectivityCompletedEventHandler2 = this.getUplineMeterConnectivityCompleted;
                GetUplineMeterConnectivityCompletedEventHandler GetUplineMeterConnectivityCompletedEventHandler3;
                do {
                    GetUplineMeterConnectivityCompletedEventHandler3 = GetUplineMeterConnectivityCompletedEventHandler2;
                    // Concurrent adds of different handlers all end up in the list, but their
                    // final order follows whichever swap landed first, not which call started
                    // first.
                    GetUplineMeterConnectivityCompletedEventHandler GetUplineMeterConnectivityCompletedEventHandler4 = ((GetUplineMeterConnectivityCompletedEventHandler)(System.Delegate.Combine(GetUplineMeterConnectivityCompletedEventHandler3, value)));
                    GetUplineMeterConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetUplineMeterConnectivityCompletedEventHandler>(ref this.getUplineMeterConnectivityCompleted, GetUplineMeterConnectivityCompletedEventHandler4, GetUplineMeterConnectivityCompletedEventHandler3);
                } while ((object)GetUplineMeterConnectivityCompletedEventHandler2 != (object)GetUplineMeterConnectivityCompletedEventHandler3);
            }
            // Removal for GetUplineMeterConnectivityCompleted follows the same pattern.
            remove {
                GetUplineMeterConnectivityCompletedEventHandler GetUplineMeterConnectivityCompletedEventHandler2 = this.getUplineMeterConnectivityCompleted;
                GetUplineMeterConnectivityCompletedEventHandler GetUplineMeterConnectivityCompletedEventHandler3;
                do {
                    GetUplineMeterConnectivityCompletedEventHandler3 = GetUplineMeterConnectivityCompletedEventHandler2;
                    // Concurrent removals of different handlers each succeed in turn. The loser of
                    // each race recomputes on the already shortened list.
                    GetUplineMeterConnectivityCompletedEventHandler GetUplineMeterConnectivityCompletedEventHandler4 = ((GetUplineMeterConnectivityCompletedEventHandler)(System.Delegate.Remove(GetUplineMeterConnectivityCompletedEventHandler3, value)));
                    GetUplineMeterConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetUplineMeterConnectivityCompletedEventHandler>(ref this.getUplineMeterConnectivityCompleted, GetUplineMeterConnectivityCompletedEventHandler4, GetUplineMeterConnectivityCompletedEventHandler3);
                } while ((object)GetUplineMeterConnectivityCompletedEventHandler2 != (object)GetUplineMeterConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetSiblingMeterConnectivityCompletedEventHandler GetSiblingMeterConnectivityCompleted {
            // Subscription for GetSiblingMeterConnectivityCompleted, using the same snapshot,
            // combine and swap cycle.
            add {
                GetSiblingMeterConnectivityCompletedEventHandler GetSiblingMeterConnectivityCompletedEventHandler2 = this.getSiblingMeterConnectivityCompleted;
                GetSiblingMeterConnectivityCompletedEventHandler GetSiblingMeterConnectivityCompletedEventHandler3;
                do {
                    GetSiblingMeterConnectivityCompletedEventHandler3 = GetSiblingMeterConnectivityCompletedEventHandler2;
                    // Example: with the field at [A, B], adding A again gives [A, B, A]. A then
                    // runs both first and last.
                    GetSiblingMeterConnectivityCompletedEventHandler GetSiblingMeterConnectivityCompletedEventHandler4 = ((GetSiblingMeterConnectivityCompletedEventHandler)(System.Delegate.Combine(GetSiblingMeterConnectivityCompletedEventHandler3, value)));
                    GetSiblingMeterConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetSiblingMeterConnectivityCompletedEventHandler>(ref this.getSiblingMeterConnectivityCompleted, GetSiblingMeterConnectivityCompletedEventHandler4, GetSiblingMeterConnectivityCompletedEventHandler3);
                } while ((object)GetSiblingMeterConnectivityCompletedEventHandler2 != (object)GetSiblingMeterConnectivityCompletedEventHandler3);
            }
            // Removal for GetSiblingMeterConnectivityCompleted applies the same retry loop.
            remove {
                GetSiblingMeterConnectivityCompletedEventHandler GetSiblingMeterConnectivityCompletedEventHandler2 = this.getSiblingMeterConnectivityCompleted;
                GetSiblingMeterConnectivityCompletedEventHandler GetSiblingMeterConnectivityCompletedEventHandler3;
                do {
                    GetSiblingMeterConnectivityCompletedEventHandler3 = GetSiblingMeterConnectivityCompletedEventHandler2;
                    // Continuing the example, [A, B, A] minus A gives [A, B], dropping the
                    // trailing copy and keeping the first.
                    GetSiblingMeterConnectivityCompletedEventHandler GetSiblingMeterConnectivityCompletedEventHandler4 = ((GetSiblingMeterConnectivityCompletedEventHandler)(System.Delegate.Remove(GetSiblingMeterConnectivityCompletedEventHandler3, value)));
                    GetSiblingMeterConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetSiblingMeterConnectivityCompletedEventHandler>(ref this.getSiblingMeterConnectivityCompleted, GetSiblingMeterConnectivityCompletedEventHandler4, GetSiblingMeterConnectivityCompletedEventHandler3);
                } while ((object)GetSiblingMeterConnectivityCompletedEventHandler2 != (object)GetSiblingMeterConnectivityCompletedEventHandler3);
            }
        }
        
        /// <remarks/>
        public event GetDeviceTreeConnectivityCompletedEventHandler GetDeviceTreeConnectivityCompleted {
            // Subscription for GetDeviceTreeConnectivityCompleted, with the same lock-free update
            // as the other events.
            add {
                GetDeviceTreeConnectivityCompletedEventHandler GetDeviceTreeConnectivityCompletedEventHandler2 = this.getDeviceTreeConnectivityCompleted;
                GetDeviceTreeConnectivityCompletedEventHandler GetDeviceTreeConnectivityCompletedEventHandler3;
                do {
                    GetDeviceTreeConnectivityCompletedEventHandler3 = GetDeviceTreeConnectivityCompletedEventHandler2;
                    // The event's field is replaced only by a fully built delegate, never by a
                    // partly combined one.
                    GetDeviceTreeConnectivityCompletedEventHandler GetDeviceTreeConnectivityCompletedEventHandler4 = ((GetDeviceTreeConnectivityCompletedEventHandler)(System.Delegate.Combine(GetDeviceTreeConnectivityCompletedEventHandler3, value)));
                    // A failed swap returns the newer list, and the loop test then sends control
                    // back to combine onto it.
                    GetDeviceTreeConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetDeviceTreeConnectivityCompletedEventHandler>(ref this.getDeviceTreeConnectivityCompleted, GetDeviceTreeConnectivityCompletedEventHandler4, GetDeviceTreeConnectivityCompletedEventHandler3);
                } while ((object)GetDeviceTreeConnectivityCompletedEventHandler2 != (object)GetDeviceTreeConnectivityCompletedEventHandler3);
            }
            // Removal for GetDeviceTreeConnectivityCompleted, the last of the symmetric accessor
            // pairs.
            remove {
                GetDeviceTreeConnectivityCompletedEventHandler GetDeviceTreeConnectivityCompletedEventHandler2 = this.getDeviceTreeConnectivityCompleted;
                GetDeviceTreeConnectivityCompletedEventHandler GetDeviceTreeConnectivityCompletedEventHandler3;
                do {
                    GetDeviceTreeConnectivityCompletedEventHandler3 = GetDeviceTreeConnectivityCompletedEventHandler2;
                    // When this removal takes out the final handler, the field becomes null again,
                    // the same state it had before any subscription.
                    GetDeviceTreeConnectivityCompletedEventHandler GetDeviceTreeConnectivityCompletedEventHandler4 = ((GetDeviceTreeConnectivityCompletedEventHandler)(System.Delegate.Remove(GetDeviceTreeConnectivityCompletedEventHandler3, value)));
                    GetDeviceTreeConnectivityCompletedEventHandler2 = System.Threading.Interlocked.CompareExchange<GetDeviceTreeConnectivityCompletedEventHandler>(ref this.getDeviceTreeConnectivityCompleted, GetDeviceTreeConnectivityCompletedEventHandler4, GetDeviceTreeConnectivityCompletedEventHandler3);
                } while ((object)GetDeviceTreeConnectivityCompletedEventHandler2 != (object)GetDeviceTreeConnectivityCompletedEventHandler3);
            }
        }
    }
}
