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
    private IConnectionPoint m_ConnectionPoint;
    private List<_DCamMonitorEvents_SinkHelper> m_aEventSinkHelpers;

    public _DCamMonitorEvents_EventProvider(object obj)
    {
      m_ConnectionPointContainer = (IConnectionPointContainer)obj;
    }

    private void Advise(Action<_DCamMonitorEvents_SinkHelper> attach)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
        {
          Guid iid = typeof(_DCamMonitorEvents).GUID;
          m_ConnectionPointContainer.FindConnectionPoint(ref iid, out m_ConnectionPoint);
          m_aEventSinkHelpers = new List<_DCamMonitorEvents_SinkHelper>();
        }
        var sink = new _DCamMonitorEvents_SinkHelper();
        attach(sink);
        m_ConnectionPoint.Advise(sink, out sink.m_dwCookie);
        m_aEventSinkHelpers.Add(sink);
      }
    }

    private void Unadvise(Predicate<_DCamMonitorEvents_SinkHelper> holds)
    {
      // Only a sink holding this very handler is unadvised. A null handler would match a sink
      // without one, as an empty sink does: removing null changes nothing.
      if (holds(new _DCamMonitorEvents_SinkHelper()))
        return;
      lock (this)
      {
        var sink = m_aEventSinkHelpers == null ? null : m_aEventSinkHelpers.Find(holds);
        if (sink == null)
          return;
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

    public event _DCamMonitorEvents_ReadyStateChangeEventHandler ReadyStateChange
    {
      add { Advise(s => s.m_ReadyStateChangeDelegate = value); }
      remove { Unadvise(s => s.m_ReadyStateChangeDelegate == value); }
    }

    public event _DCamMonitorEvents_OnMsgReceiveEventHandler OnMsgReceive
    {
      add { Advise(s => s.m_OnMsgReceiveDelegate = value); }
      remove { Unadvise(s => s.m_OnMsgReceiveDelegate == value); }
    }

    public event _DCamMonitorEvents_OnCamListChangeEventHandler OnCamListChange
    {
      add { Advise(s => s.m_OnCamListChangeDelegate = value); }
      remove { Unadvise(s => s.m_OnCamListChangeDelegate == value); }
    }

    public event _DCamMonitorEvents_OnConnectStateChangedEventHandler OnConnectStateChanged
    {
      add { Advise(s => s.m_OnConnectStateChangedDelegate = value); }
      remove { Unadvise(s => s.m_OnConnectStateChangedDelegate == value); }
    }

    public event _DCamMonitorEvents_DblClickEventHandler DblClick
    {
      add { Advise(s => s.m_DblClickDelegate = value); }
      remove { Unadvise(s => s.m_DblClickDelegate == value); }
    }

    public event _DCamMonitorEvents_MouseDownEventHandler MouseDown
    {
      add { Advise(s => s.m_MouseDownDelegate = value); }
      remove { Unadvise(s => s.m_MouseDownDelegate == value); }
    }

    public event _DCamMonitorEvents_OnVideoFrameEventHandler OnVideoFrame
    {
      add { Advise(s => s.m_OnVideoFrameDelegate = value); }
      remove { Unadvise(s => s.m_OnVideoFrameDelegate == value); }
    }

    public event _DCamMonitorEvents_MouseUpEventHandler MouseUp
    {
      add { Advise(s => s.m_MouseUpDelegate = value); }
      remove { Unadvise(s => s.m_MouseUpDelegate == value); }
    }

    public event _DCamMonitorEvents_MouseMoveEventHandler MouseMove
    {
      add { Advise(s => s.m_MouseMoveDelegate = value); }
      remove { Unadvise(s => s.m_MouseMoveDelegate == value); }
    }

    public event _DCamMonitorEvents_OnMonitorEventEventHandler OnMonitorEvent
    {
      add { Advise(s => s.m_OnMonitorEventDelegate = value); }
      remove { Unadvise(s => s.m_OnMonitorEventDelegate == value); }
    }

    public event _DCamMonitorEvents_OnMsgReceiveExEventHandler OnMsgReceiveEx
    {
      add { Advise(s => s.m_OnMsgReceiveExDelegate = value); }
      remove { Unadvise(s => s.m_OnMsgReceiveExDelegate == value); }
    }

    public event _DCamMonitorEvents_OnVideoFrameExEventHandler OnVideoFrameEx
    {
      add { Advise(s => s.m_OnVideoFrameExDelegate = value); }
      remove { Unadvise(s => s.m_OnVideoFrameExDelegate == value); }
    }

    public event _DCamMonitorEvents_OnUserTimeEnterEventHandler OnUserTimeEnter
    {
      add { Advise(s => s.m_OnUserTimeEnterDelegate = value); }
      remove { Unadvise(s => s.m_OnUserTimeEnterDelegate == value); }
    }
  }
}
