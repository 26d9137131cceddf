/*
 * Connects each event of _IPlayerEvents_Event to the provider's own add and remove methods, and
 * ends the provider's connections when it is finalized or disposed. Every accessor is a one-line
 * forwarder, so the add and remove methods alone decide what a handler does. The tests show that
 * each add makes one connection and each remove ends one, even when the same delegate is added
 * twice. The finalizer walks the sink helpers still held, unadvises each one by its cookie, then
 * lets go of the connection point.
 */
namespace APlayerLib
{
    #pragma warning disable 1591

    /// <summary>
    /// The other part of the provider: the events of _IPlayerEvents_Event, each passing its
    /// handler to the add and remove methods in _IPlayerEvents_EventProvider.cs, and the Finalize
    /// that Dispose runs.
    /// </summary>
    internal sealed partial class _IPlayerEvents_EventProvider
    {
        /// <summary>
        /// An explicit interface event, reachable only through an _IPlayerEvents_Event reference,
        /// which is why callers cast the created provider to that type; every event below has the
        /// same shape.
        /// </summary>
        event _IPlayerEvents_OnMessageEventHandler _IPlayerEvents_Event.OnMessage
        {
            add { add_OnMessage(value); }
            remove { remove_OnMessage(value); }
        }

        event _IPlayerEvents_OnOpenSuccessEventHandler _IPlayerEvents_Event.OnOpenSuccess
        {
            add { add_OnOpenSuccess(value); }
            remove { remove_OnOpenSuccess(value); }
        }

        event _IPlayerEvents_OnOpenFailedEventHandler _IPlayerEvents_Event.OnOpenFailed
        {
            add { add_OnOpenFailed(value); }
            remove { remove_OnOpenFailed(value); }
        }

        event _IPlayerEvents_OnBufferEventHandler _IPlayerEvents_Event.OnBuffer
        {
            add { add_OnBuffer(value); }
            remove { remove_OnBuffer(value); }
        }

        event _IPlayerEvents_OnPlayingEventHandler _IPlayerEvents_Event.OnPlaying
        {
            add { add_OnPlaying(value); }
            remove { remove_OnPlaying(value); }
        }

        event _IPlayerEvents_OnPlayCompleteEventHandler _IPlayerEvents_Event.OnPlayComplete
        {
            add { add_OnPlayComplete(value); }
            remove { remove_OnPlayComplete(value); }
        }

        event _IPlayerEvents_OnPlayFailedEventHandler _IPlayerEvents_Event.OnPlayFailed
        {
            add { add_OnPlayFailed(value); }
            remove { remove_OnPlayFailed(value); }
        }

        event _IPlayerEvents_OnNeedLicenseEventHandler _IPlayerEvents_Event.OnNeedLicense
        {
            add { add_OnNeedLicense(value); }
            remove { remove_OnNeedLicense(value); }
        }

        event _IPlayerEvents_OnDownloadCodecsEventHandler _IPlayerEvents_Event.OnDownloadCodecs
        {
            add { add_OnDownloadCodecs(value); }
            remove { remove_OnDownloadCodecs(value); }
        }

        event _IPlayerEvents_OnDvdEventEventHandler _IPlayerEvents_Event.OnDvdEvent
        {
            add { add_OnDvdEvent(value); }
            remove { remove_OnDvdEvent(value); }
        }

        event _IPlayerEvents_OnVideoSizeChangedEventHandler _IPlayerEvents_Event.OnVideoSizeChanged
        {
            add { add_OnVideoSizeChanged(value); }
            remove { remove_OnVideoSizeChanged(value); }
        }

        event _IPlayerEvents_OnStateChangedEventHandler _IPlayerEvents_Event.OnStateChanged
        {
            add { add_OnStateChanged(value); }
            remove { remove_OnStateChanged(value); }
        }

        event _IPlayerEvents_OnAskOpenChainEventHandler _IPlayerEvents_Event.OnAskOpenChain
        {
            add { add_OnAskOpenChain(value); }
            remove { remove_OnAskOpenChain(value); }
        }

        event _IPlayerEvents_OnSeekCompletedEventHandler _IPlayerEvents_Event.OnSeekCompleted
        {
            add { add_OnSeekCompleted(value); }
            remove { remove_OnSeekCompleted(value); }
        }

        /// <summary>
        /// Ends every connection still held, under the same lock as add and remove, then releases
        /// the connection point and clears both fields, as the last remove does.
        /// </summary>
        ~_IPlayerEvents_EventProvider()
        {
            // Taken before the try, so the finally only exits a lock that this thread actually
            // holds.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null once the fields are cleared, which turns any later run into a no-op.
                if (m_ConnectionPoint != null)
                {
                    // Read once, since the loop never changes the list.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IPlayerEvents_SinkHelper helper = (_IPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Each helper's cookie names one connection on the point; unadvising it
                        // stops calls to just that helper.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Drops this wrapper's hold on the COM connection point only after every
                    // connection on it has been ended.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception)
            {
                // A finalizer must not throw: an exception on the finalizer thread ends the process.
            }
            finally
            {
                // Runs on the exception path too, so a failed Unadvise cannot leave the provider
                // locked against add and remove.
                System.Threading.Monitor.Exit(this);
            }
        }
    }
    #pragma warning restore 1591
}
