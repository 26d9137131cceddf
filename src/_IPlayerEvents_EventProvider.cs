/*
 * Bridges events raised by a COM player object to .NET delegates. The provider wraps the object's
 * connection point container. The first handler added for any event looks up the connection point
 * for the _IPlayerEvents interface. Every add then creates a fresh _IPlayerEvents_SinkHelper,
 * advises it on that connection point and stores it, with its cookie, in one shared list. When COM
 * calls a method on a sink, the sink forwards the arguments to the one delegate it holds, if any.
 * Removing a handler finds its sink and unadvises it by cookie; once the list empties, the
 * connection point is released so the next add starts over.
 */
namespace APlayerLib
{
    #pragma warning disable 1591

    /// <summary>
    /// Sink object handed to the connection point: COM calls its _IPlayerEvents methods, and each
    /// one forwards to the matching delegate field. With ClassInterfaceType.None no class interface
    /// is exposed, so COM reaches it only through the interfaces it implements. Each add on the
    /// provider makes a new helper and sets exactly one delegate field, so one helper stands for
    /// one subscribed handler of one event.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IPlayerEvents_SinkHelper : _IPlayerEvents
    {
        /// <summary>
        /// One delegate slot per event method. They are public so the provider can set one after
        /// advising and read it when matching a handler to remove. A slot left null makes that
        /// event method do nothing on this helper.
        /// </summary>
        public _IPlayerEvents_OnMessageEventHandler m_OnMessageDelegate;
        public _IPlayerEvents_OnOpenSuccessEventHandler m_OnOpenSuccessDelegate;
        public _IPlayerEvents_OnOpenFailedEventHandler m_OnOpenFailedDelegate;
        public _IPlayerEvents_OnBufferEventHandler m_OnBufferDelegate;
        public _IPlayerEvents_OnPlayingEventHandler m_OnPlayingDelegate;
        public _IPlayerEvents_OnPlayCompleteEventHandler m_OnPlayCompleteDelegate;
        public _IPlayerEvents_OnPlayFailedEventHandler m_OnPlayFailedDelegate;
        public _IPlayerEvents_OnNeedLicenseEventHandler m_OnNeedLicenseDelegate;
        public _IPlayerEvents_OnDownloadCodecsEventHandler m_OnDownloadCodecsDelegate;
        public _IPlayerEvents_OnDvdEventEventHandler m_OnDvdEventDelegate;
        public _IPlayerEvents_OnVideoSizeChangedEventHandler m_OnVideoSizeChangedDelegate;
        public _IPlayerEvents_OnStateChangedEventHandler m_OnStateChangedDelegate;
        public _IPlayerEvents_OnAskOpenChainEventHandler m_OnAskOpenChainDelegate;
        public _IPlayerEvents_OnSeekCompletedEventHandler m_OnSeekCompletedDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this helper. The provider passes it back
        /// to Unadvise to disconnect exactly this sink. It is zero until Advise has returned.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards the four arguments unchanged. The null check matters because a helper only ever
        /// has one slot filled, so calls for any other event simply return here.
        /// </summary>
        public void OnMessage(int nPlayerId, int nMessage, uint wParam, int lParam)
        {
            if (m_OnMessageDelegate != null)
                m_OnMessageDelegate(nPlayerId, nMessage, wParam, lParam);
        }

        /// <summary>
        /// Takes only the player id. Like every method here, it does nothing when its slot is null,
        /// including a call that arrives after Advise but before the provider has set the slot.
        /// </summary>
        public void OnOpenSuccess(int nPlayerId)
        {
            if (m_OnOpenSuccessDelegate != null)
                m_OnOpenSuccessDelegate(nPlayerId);
        }

        /// <summary>
        /// The reason code is passed through as received; nothing here interprets it.
        /// </summary>
        public void OnOpenFailed(int nPlayerId, int nReason)
        {
            if (m_OnOpenFailedDelegate != null)
                m_OnOpenFailedDelegate(nPlayerId, nReason);
        }

        /// <summary>
        /// nPercent is forwarded without range checks or clamping.
        /// </summary>
        public void OnBuffer(int nPlayerId, int nPercent)
        {
            if (m_OnBufferDelegate != null)
                m_OnBufferDelegate(nPlayerId, nPercent);
        }

        public void OnPlaying(int nPlayerId)
        {
            if (m_OnPlayingDelegate != null)
                m_OnPlayingDelegate(nPlayerId);
        }

        public void OnPlayComplete(int nPlayerId)
        {
            if (m_OnPlayCompleteDelegate != null)
                m_OnPlayCompleteDelegate(nPlayerId);
        }

        public void OnPlayFailed(int nPlayerId, int nReason)
        {
            if (m_OnPlayFailedDelegate != null)
                m_OnPlayFailedDelegate(nPlayerId, nReason);
        }

        public void OnNeedLicense(int nPlayerId)
        {
            if (m_OnNeedLicenseDelegate != null)
                m_OnNeedLicenseDelegate(nPlayerId);
        }

        /// <summary>
        /// The two strings arrive already marshalled from COM and are handed on as they are.
        /// </summary>
        public void OnDownloadCodecs(int nPlayerId, string pCodecPath, string pDescription)
        {
            if (m_OnDownloadCodecsDelegate != null)
                m_OnDownloadCodecsDelegate(nPlayerId, pCodecPath, pDescription);
        }

        /// <summary>
        /// The event code and parameter string are forwarded unchanged; nothing here interprets the
        /// code.
        /// </summary>
        public void OnDvdEvent(int nPlayerId, int nEventCode, string pEventParameter)
        {
            if (m_OnDvdEventDelegate != null)
                m_OnDvdEventDelegate(nPlayerId, nEventCode, pEventParameter);
        }

        public void OnVideoSizeChanged(int nPlayerId)
        {
            if (m_OnVideoSizeChangedDelegate != null)
                m_OnVideoSizeChangedDelegate(nPlayerId);
        }

        /// <summary>
        /// Both states are forwarded in their incoming order, old then new, so handlers see the
        /// transition.
        /// </summary>
        public void OnStateChanged(int nPlayerId, int nOldState, int nNewState)
        {
            if (m_OnStateChangedDelegate != null)
                m_OnStateChangedDelegate(nPlayerId, nOldState, nNewState);
        }

        public void OnAskOpenChain(int nPlayerId, int nErrorCode)
        {
            if (m_OnAskOpenChainDelegate != null)
                m_OnAskOpenChainDelegate(nPlayerId, nErrorCode);
        }

        /// <summary>
        /// The position is passed as the int received; no unit conversion happens here.
        /// </summary>
        public void OnSeekCompleted(int nPlayerId, int nPosition)
        {
            if (m_OnSeekCompletedDelegate != null)
                m_OnSeekCompletedDelegate(nPlayerId, nPosition);
        }

        /// <summary>
        /// Internal, so only code in this assembly can create helpers. The explicit assignments
        /// match the field defaults: a new helper has cookie 0 and no handler until an add sets one
        /// after Advise.
        /// </summary>
        internal _IPlayerEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnMessageDelegate = null;
            m_OnOpenSuccessDelegate = null;
            m_OnOpenFailedDelegate = null;
            m_OnBufferDelegate = null;
            m_OnPlayingDelegate = null;
            m_OnPlayCompleteDelegate = null;
            m_OnPlayFailedDelegate = null;
            m_OnNeedLicenseDelegate = null;
            m_OnDownloadCodecsDelegate = null;
            m_OnDvdEventDelegate = null;
            m_OnVideoSizeChangedDelegate = null;
            m_OnStateChangedDelegate = null;
            m_OnAskOpenChainDelegate = null;
            m_OnSeekCompletedDelegate = null;
        }
    }

    internal sealed partial class _IPlayerEvents_EventProvider : _IPlayerEvents_Event, System.IDisposable
    {
        /// <summary>
        /// The player object viewed as an IConnectionPointContainer. The constructor sets it once,
        /// and only Init uses it, to find the event connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Every live helper for all fourteen events, in one list in the order added. It is null
        /// before the first add and again after the last helper is removed. It is non-null exactly
        /// when m_ConnectionPoint is, because Init sets both fields and the last remove clears
        /// both.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the event interface, on which every helper is advised. Null means
        /// not connected, which each add checks to decide whether to run Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;        

        /// <summary>
        /// Connects the provider lazily. The add methods call it only while they hold the lock, and
        /// only when m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
            // typeof(...).GUID reads the interface's IID from its type metadata, so the lookup
            // uses whatever GUID the _IPlayerEvents declaration carries.
            System.Guid g_IID_IPlayerEvents = typeof(_IPlayerEvents).GUID;
            // Asks the container from the constructor for the connection point of the event
            // interface whose IID is read above. If this throws, both fields keep their old
            // values, so the add fails and a later add tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref g_IID_IPlayerEvents, out tmp);
            m_ConnectionPoint = tmp;
            // A fresh list each time. Init only runs when the previous list was also null, so no
            // helpers are discarded.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscribes a message handler. It connects on first use, advises a new helper, records
        /// the cookie and delegate on it, then appends it to the list. Adding the same delegate
        /// twice creates two helpers, so it is called twice per message. Passing null still advises
        /// a helper, but its slot stays null, so it forwards nothing and remove cannot match it.
        /// </summary>
        public void add_OnMessage(_IPlayerEvents_OnMessageEventHandler handling)
        {
            // Locks the provider instance itself, so adds and removes for all events on one
            // provider run one at a time. Enter sits outside the try, so the finally's Exit only
            // runs once the lock is held. The sink methods take no lock.
            System.Threading.Monitor.Enter(this);
            try
            {
                // The first add after construction, or after the last remove, finds no connection
                // point and rebuilds it along with an empty list.
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                // If Advise throws, the helper has not yet been stored, so the list is unchanged
                // and the exception leaves the method after the lock is released.
                m_ConnectionPoint.Advise(helper, out cookie);
                // Cookie and handler are set only after Advise returns; a call from COM before
                // then finds the slot null and the sink ignores it.
                helper.m_dwCookie = cookie;
                helper.m_OnMessageDelegate = handling;
                // Only now does the helper become findable by the remove methods.
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes one message handler. It scans the shared list for the first helper whose
        /// message slot equals the given delegate, then drops and unadvises it. A handler never
        /// added, or a call before any add, changes nothing and raises nothing.
        /// </summary>
        public void remove_OnMessage(_IPlayerEvents_OnMessageEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no helper exists: either nothing was added yet or the last
                // remove tore the connection down.
                if (m_aEventSinkHelpers != null)
                {
                    // cnt is the count before removal. Example: list [message A, buffer B];
                    // removing A gives cnt 2 and a match at index 0, leaving [B], and since cnt is
                    // not 1 the connection point stays for B. The break right after the match
                    // keeps the loop from indexing the shortened list.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Helpers for other events have this slot null and fail the first test.
                        // Delegate Equals compares target and method (the whole invocation list
                        // for a combined delegate), so a new delegate built from the same instance
                        // method still matches. Only the first match goes; after two adds of one
                        // handler, two removes are needed.
                        if ((helper.m_OnMessageDelegate != null) && (helper.m_OnMessageDelegate.Equals(handling)))
                        {
                            // The helper leaves the list before Unadvise runs. If Unadvise throws,
                            // the helper is already out of the list, and the exception passes out
                            // after the lock is released.
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // cnt equal to 1 means the helper just removed was the last one for
                            // any event, so the connection is torn down. While any handler of any
                            // event remains, the connection point stays.
                            if (cnt == 1)
                            {
                                // Releases the runtime wrapper's reference to the connection
                                // point. Nulling both fields then makes the next add call Init and
                                // fetch the connection point again from the container.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same add sequence as for messages, filling the open-success slot. Each call, even for a
        /// handler already subscribed, costs one more Advise and one more list entry.
        /// </summary>
        public void add_OnOpenSuccess(_IPlayerEvents_OnOpenSuccessEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnOpenSuccessDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Matches only helpers whose open-success slot is set. A helper made by add_OnMessage is
        /// never removed here, even when the list holds nothing else.
        /// </summary>
        public void remove_OnOpenSuccess(_IPlayerEvents_OnOpenSuccessEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnOpenSuccessDelegate != null) && (helper.m_OnOpenSuccessDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same steps as the other adds, for open failure. The handler is set on the helper only
        /// after Advise succeeds, so a failing Advise leaves no trace of it.
        /// </summary>
        public void add_OnOpenFailed(_IPlayerEvents_OnOpenFailedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnOpenFailedDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Example: after add_OnOpenFailed(h) twice, the list holds two helpers with h. One call
        /// here removes the first and unadvises its cookie, and h still runs once per open failure
        /// through the second.
        /// </summary>
        public void remove_OnOpenFailed(_IPlayerEvents_OnOpenFailedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnOpenFailedDelegate != null) && (helper.m_OnOpenFailedDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Buffer subscription follows the same path. The cookie recorded here is what the matching
        /// remove later passes to Unadvise.
        /// </summary>
        public void add_OnBuffer(_IPlayerEvents_OnBufferEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnBufferDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Example with three helpers [message A, buffer B, playing C]: removing B captures cnt 3.
        /// Index 0 is skipped because its buffer slot is null, and index 1 matches. The list
        /// becomes [A, C], B's cookie is unadvised, and the connection stays.
        /// </summary>
        public void remove_OnBuffer(_IPlayerEvents_OnBufferEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnBufferDelegate != null) && (helper.m_OnBufferDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Playing handlers are added the same way. If Init fails here, the exception surfaces from
        /// the add and no helper is created.
        /// </summary>
        public void add_OnPlaying(_IPlayerEvents_OnPlayingEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnPlayingDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Example: with one playing helper as the only entry, cnt is 1. After the Unadvise the
        /// connection point is released and both fields go null, so the next add of any event
        /// reconnects.
        /// </summary>
        public void remove_OnPlaying(_IPlayerEvents_OnPlayingEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnPlayingDelegate != null) && (helper.m_OnPlayingDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// The helper stores the delegate as given, so a combined delegate is invoked as one unit
        /// and must be removed with an equal combined delegate.
        /// </summary>
        public void add_OnPlayComplete(_IPlayerEvents_OnPlayCompleteEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnPlayCompleteDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// A handler removed twice finds no match the second time, and the call returns without
        /// change.
        /// </summary>
        public void remove_OnPlayComplete(_IPlayerEvents_OnPlayCompleteEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnPlayCompleteDelegate != null) && (helper.m_OnPlayCompleteDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Play-failed handlers go through the same Init, Advise and list steps. All adds on one
        /// provider share a single connection point, each advising its own helper on it.
        /// </summary>
        public void add_OnPlayFailed(_IPlayerEvents_OnPlayFailedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnPlayFailedDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removing a play-failed handler while other events still have helpers leaves the
        /// connection point in place, since cnt counts helpers of every event.
        /// </summary>
        public void remove_OnPlayFailed(_IPlayerEvents_OnPlayFailedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnPlayFailedDelegate != null) && (helper.m_OnPlayFailedDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// License subscription uses the same lock, connect, advise, record and append steps as
        /// every other add.
        /// </summary>
        public void add_OnNeedLicense(_IPlayerEvents_OnNeedLicenseEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnNeedLicenseDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Identical to the other removes apart from the slot it compares; the break keeps it to
        /// one helper per call.
        /// </summary>
        public void remove_OnNeedLicense(_IPlayerEvents_OnNeedLicenseEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnNeedLicenseDelegate != null) && (helper.m_OnNeedLicenseDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Codec-download handlers receive a player id and two strings. Adding one wires a helper
        /// that forwards them.
        /// </summary>
        public void add_OnDownloadCodecs(_IPlayerEvents_OnDownloadCodecsEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDownloadCodecsDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Testing the slot for null first avoids calling Equals on a null slot, which every helper
        /// of another event has.
        /// </summary>
        public void remove_OnDownloadCodecs(_IPlayerEvents_OnDownloadCodecsEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnDownloadCodecsDelegate != null) && (helper.m_OnDownloadCodecsDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Like every add, the whole DVD-event subscription runs under the provider lock, so two
        /// threads adding at once cannot both run Init.
        /// </summary>
        public void add_OnDvdEvent(_IPlayerEvents_OnDvdEventEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDvdEventDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Compares only the DVD-event slot; helpers for other events are passed over.
        /// </summary>
        public void remove_OnDvdEvent(_IPlayerEvents_OnDvdEventEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnDvdEventDelegate != null) && (helper.m_OnDvdEventDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Video-size handlers take only the player id; the add path is otherwise the same.
        /// </summary>
        public void add_OnVideoSizeChanged(_IPlayerEvents_OnVideoSizeChangedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnVideoSizeChangedDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Example: list [video-size V]; removing V gives cnt 1. After the Unadvise the connection
        /// point is released, and a later add_OnVideoSizeChanged calls Init again.
        /// </summary>
        public void remove_OnVideoSizeChanged(_IPlayerEvents_OnVideoSizeChangedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnVideoSizeChangedDelegate != null) && (helper.m_OnVideoSizeChangedDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// State-change subscription; the helper it advises forwards old and new state to this
        /// handler.
        /// </summary>
        public void add_OnStateChanged(_IPlayerEvents_OnStateChangedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStateChangedDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Compares only the state-change slot; removal order within the list does not matter since
        /// the first equal helper is taken.
        /// </summary>
        public void remove_OnStateChanged(_IPlayerEvents_OnStateChangedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnStateChangedDelegate != null) && (helper.m_OnStateChangedDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Ask-open-chain handlers are added like the rest; each call carries an error code that is
        /// passed through unchanged.
        /// </summary>
        public void add_OnAskOpenChain(_IPlayerEvents_OnAskOpenChainEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnAskOpenChainDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Compares only the ask-open-chain slot, with the same single removal and teardown on the
        /// last helper.
        /// </summary>
        public void remove_OnAskOpenChain(_IPlayerEvents_OnAskOpenChainEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnAskOpenChainDelegate != null) && (helper.m_OnAskOpenChainDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The seek-completed add follows the same sequence: lock, Init if needed, Advise, record,
        /// append.
        /// </summary>
        public void add_OnSeekCompleted(_IPlayerEvents_OnSeekCompletedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IPlayerEvents_SinkHelper helper = new _IPlayerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnSeekCompletedDelegate = handling;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// When this removes the final helper, the provider returns to its freshly constructed
        /// state, with only the container reference set.
        /// </summary>
        public void remove_OnSeekCompleted(_IPlayerEvents_OnSeekCompletedEventHandler handling)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if ((helper.m_OnSeekCompletedDelegate != null) && (helper.m_OnSeekCompletedDelegate.Equals(handling)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the player object as a connection point container. The cast throws
        /// InvalidCastException if the object does not support that interface. No connection is
        /// made until the first add.
        /// </summary>
        public _IPlayerEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;
        }
        /// <summary>
        /// Looks up the non-public instance method named Finalize on the runtime type through
        /// reflection and invokes it. It then suppresses finalization so the runtime does not call
        /// Finalize a second time.
        /// </summary>
        public void Dispose()
        {
            GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
    #pragma warning restore 1591
}
