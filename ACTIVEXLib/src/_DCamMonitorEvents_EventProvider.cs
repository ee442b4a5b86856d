/*
 * Each event's add accessor passes Advise a lambda that stores the handler in one delegate field
 * of a fresh sink, and its remove accessor passes Unadvise a lambda that reads that same field
 * back. The connection point and the sink list are the only shared state: both are created on the
 * first add, dropped when the last sink goes, and guarded by a lock on the provider. Each add
 * gives its own sink and its own COM connection, so adding one handler twice advises twice, and
 * each remove unadvises one of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace ACTIVEXLib
{
  /// <summary>
  /// Event provider that _DCamMonitorEvents_Event names: adding a handler finds the control's
  /// _DCamMonitorEvents connection point, advises a new sink holding that handler and keeps the
  /// cookie in the sink; removing it unadvises that sink.
  /// </summary>
  public sealed class _DCamMonitorEvents_EventProvider : _DCamMonitorEvents_Event
  {
    private IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Null before the first add and after the last remove; it is set and cleared together with
    /// m_aEventSinkHelpers, so both are null or neither is.
    /// </summary>
    private IConnectionPoint m_ConnectionPoint;
    /// <summary>
    /// One sink per add, in the order added, so Find in Unadvise returns the earliest sink that
    /// matches.
    /// </summary>
    private List<_DCamMonitorEvents_SinkHelper> m_aEventSinkHelpers;

    public _DCamMonitorEvents_EventProvider(object obj)
    {
      // The cast throws InvalidCastException at construction when the object is not a connection
      // point container.
      m_ConnectionPointContainer = (IConnectionPointContainer)obj;
    }

    /// <summary>
    /// attach fills the handler field before Advise, so any event the control raises once advised
    /// already finds its delegate.
    /// </summary>
    private void Advise(Action<_DCamMonitorEvents_SinkHelper> attach)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
        {
          // The type's GUID is the IID that the control's connection point for these events is
          // looked up by.
          Guid iid = typeof(_DCamMonitorEvents).GUID;
          m_ConnectionPointContainer.FindConnectionPoint(ref iid, out m_ConnectionPoint);
          m_aEventSinkHelpers = new List<_DCamMonitorEvents_SinkHelper>();
        }
        var sink = new _DCamMonitorEvents_SinkHelper();
        attach(sink);
        // Advise writes the cookie straight into the sink; if Advise throws, the sink is never
        // added to the list.
        m_ConnectionPoint.Advise(sink, out sink.m_dwCookie);
        m_aEventSinkHelpers.Add(sink);
      }
    }

    private void Unadvise(Delegate handler, Func<_DCamMonitorEvents_SinkHelper, Delegate> held)
    {
      // Only a sink holding this very handler is unadvised. A null handler would match a sink
      // holding none: removing null changes nothing.
      if (handler == null)
        return;
      lock (this)
      {
        // Delegate equality compares method and target, so a new delegate for the same method on
        // the same object also finds the sink.
        var sink = m_aEventSinkHelpers == null ? null : m_aEventSinkHelpers.Find(s => held(s) == handler);
        if (sink == null)
          return;
        // The cookie is the one Advise wrote into this sink when it was added.
        m_ConnectionPoint.Unadvise(sink.m_dwCookie);
        m_aEventSinkHelpers.Remove(sink);
        // The connection point is released with the last sink and looked up again by the next add.
        if (m_aEventSinkHelpers.Count == 0)
        {
          m_ConnectionPoint = null;
          m_aEventSinkHelpers = null;
        }
      }
    }

    /// <summary>
    /// The add and remove lambdas of each event must name the same sink field, or remove never
    /// finds the sink that add made.
    /// </summary>
    public event _DCamMonitorEvents_ReadyStateChangeEventHandler ReadyStateChange
    {
      add { Advise(s => s.m_ReadyStateChangeDelegate = value); }
      remove { Unadvise(value, s => s.m_ReadyStateChangeDelegate); }
    }

    public event _DCamMonitorEvents_OnMsgReceiveEventHandler OnMsgReceive
    {
      add { Advise(s => s.m_OnMsgReceiveDelegate = value); }
      remove { Unadvise(value, s => s.m_OnMsgReceiveDelegate); }
    }

    public event _DCamMonitorEvents_OnCamListChangeEventHandler OnCamListChange
    {
      add { Advise(s => s.m_OnCamListChangeDelegate = value); }
      remove { Unadvise(value, s => s.m_OnCamListChangeDelegate); }
    }

    public event _DCamMonitorEvents_OnConnectStateChangedEventHandler OnConnectStateChanged
    {
      add { Advise(s => s.m_OnConnectStateChangedDelegate = value); }
      remove { Unadvise(value, s => s.m_OnConnectStateChangedDelegate); }
    }

    public event _DCamMonitorEvents_DblClickEventHandler DblClick
    {
      add { Advise(s => s.m_DblClickDelegate = value); }
      remove { Unadvise(value, s => s.m_DblClickDelegate); }
    }

    public event _DCamMonitorEvents_MouseDownEventHandler MouseDown
    {
      add { Advise(s => s.m_MouseDownDelegate = value); }
      remove { Unadvise(value, s => s.m_MouseDownDelegate); }
    }

    public event _DCamMonitorEvents_OnVideoFrameEventHandler OnVideoFrame
    {
      add { Advise(s => s.m_OnVideoFrameDelegate = value); }
      remove { Unadvise(value, s => s.m_OnVideoFrameDelegate); }
    }

    public event _DCamMonitorEvents_MouseUpEventHandler MouseUp
    {
      add { Advise(s => s.m_MouseUpDelegate = value); }
      remove { Unadvise(value, s => s.m_MouseUpDelegate); }
    }

    public event _DCamMonitorEvents_MouseMoveEventHandler MouseMove
    {
      add { Advise(s => s.m_MouseMoveDelegate = value); }
      remove { Unadvise(value, s => s.m_MouseMoveDelegate); }
    }

    public event _DCamMonitorEvents_OnMonitorEventEventHandler OnMonitorEvent
    {
      add { Advise(s => s.m_OnMonitorEventDelegate = value); }
      remove { Unadvise(value, s => s.m_OnMonitorEventDelegate); }
    }

    public event _DCamMonitorEvents_OnMsgReceiveExEventHandler OnMsgReceiveEx
    {
      add { Advise(s => s.m_OnMsgReceiveExDelegate = value); }
      remove { Unadvise(value, s => s.m_OnMsgReceiveExDelegate); }
    }

    public event _DCamMonitorEvents_OnVideoFrameExEventHandler OnVideoFrameEx
    {
      add { Advise(s => s.m_OnVideoFrameExDelegate = value); }
      remove { Unadvise(value, s => s.m_OnVideoFrameExDelegate); }
    }

    public event _DCamMonitorEvents_OnUserTimeEnterEventHandler OnUserTimeEnter
    {
      add { Advise(s => s.m_OnUserTimeEnterDelegate = value); }
      remove { Unadvise(value, s => s.m_OnUserTimeEnterDelegate); }
    }
  }
}
