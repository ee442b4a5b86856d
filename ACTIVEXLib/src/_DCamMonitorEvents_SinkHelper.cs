/*
 * Receives callbacks through the _DCamMonitorEvents interface and forwards each one to a matching
 * delegate field, one field per callback. Whoever creates the object assigns those public fields.
 * Each interface method then checks its field and, if it is set, invokes it with the same
 * arguments. A callback with no handler assigned therefore does nothing. Apart from the delegates,
 * the object holds only an integer cookie field.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ACTIVEXLib
{
  /// <summary>
  /// FHidden marks the type as hidden in the type library. ClassInterfaceType.None means COM sees
  /// only the interfaces the class implements, with no generated class interface.
  /// </summary>
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  [ClassInterface(ClassInterfaceType.None)]
  public sealed class _DCamMonitorEvents_SinkHelper : _DCamMonitorEvents
  {
    /// <summary>
    /// Each delegate field may hold a multicast delegate. Assigning to the field directly replaces
    /// every handler already stored there, so to keep existing handlers, combine the new one with
    /// the current value.
    /// </summary>
    public _DCamMonitorEvents_ReadyStateChangeEventHandler m_ReadyStateChangeDelegate;

    public _DCamMonitorEvents_OnMsgReceiveEventHandler m_OnMsgReceiveDelegate;

    public _DCamMonitorEvents_OnCamListChangeEventHandler m_OnCamListChangeDelegate;

    public _DCamMonitorEvents_OnConnectStateChangedEventHandler m_OnConnectStateChangedDelegate;

    public _DCamMonitorEvents_DblClickEventHandler m_DblClickDelegate;

    public _DCamMonitorEvents_MouseDownEventHandler m_MouseDownDelegate;

    public _DCamMonitorEvents_OnVideoFrameEventHandler m_OnVideoFrameDelegate;

    public _DCamMonitorEvents_MouseUpEventHandler m_MouseUpDelegate;

    public _DCamMonitorEvents_MouseMoveEventHandler m_MouseMoveDelegate;

    public _DCamMonitorEvents_OnMonitorEventEventHandler m_OnMonitorEventDelegate;

    public _DCamMonitorEvents_OnMsgReceiveExEventHandler m_OnMsgReceiveExDelegate;

    public _DCamMonitorEvents_OnVideoFrameExEventHandler m_OnVideoFrameExDelegate;

    public _DCamMonitorEvents_OnUserTimeEnterEventHandler m_OnUserTimeEnterDelegate;

    /// <summary>
    /// Set to zero in the constructor; nothing in this class reads it.
    /// </summary>
    public int m_dwCookie;

    public void ReadyStateChange(int ReadyState)
    {
      // The null check turns a callback with no handler into a no-op instead of a
      // NullReferenceException. Every forwarding method below follows the same pattern.
      if (m_ReadyStateChangeDelegate != null)
        m_ReadyStateChangeDelegate(ReadyState);
    }

    public void OnMsgReceive(string Message)
    {
      if (m_OnMsgReceiveDelegate != null)
        m_OnMsgReceiveDelegate(Message);
    }

    public void OnCamListChange(int Index, int State)
    {
      if (m_OnCamListChangeDelegate != null)
        m_OnCamListChangeDelegate(Index, State);
    }

    public void OnConnectStateChanged(int State)
    {
      if (m_OnConnectStateChangedDelegate != null)
        m_OnConnectStateChangedDelegate(State);
    }

    public void DblClick(short Button, short Shift, int x, int y)
    {
      if (m_DblClickDelegate != null)
        m_DblClickDelegate(Button, Shift, x, y);
    }

    public void MouseDown(short Button, short Shift, int x, int y)
    {
      if (m_MouseDownDelegate != null)
        m_MouseDownDelegate(Button, Shift, x, y);
    }

    /// <summary>
    /// data is passed by ref, so if the handler replaces it, the caller of this method sees the new
    /// object after it returns.
    /// </summary>
    public void OnVideoFrame(int Index, DateTime timestamp, int length, ref object data)
    {
      if (m_OnVideoFrameDelegate != null)
        m_OnVideoFrameDelegate(Index, timestamp, length, ref data);
    }

    public void MouseUp(short Button, short Shift, int x, int y)
    {
      if (m_MouseUpDelegate != null)
        m_MouseUpDelegate(Button, Shift, x, y);
    }

    public void MouseMove(short Button, short Shift, int x, int y)
    {
      if (m_MouseMoveDelegate != null)
        m_MouseMoveDelegate(Button, Shift, x, y);
    }

    public void OnMonitorEvent(int CameraIndex, int Event, int Param)
    {
      if (m_OnMonitorEventDelegate != null)
        m_OnMonitorEventDelegate(CameraIndex, Event, Param);
    }

    /// <summary>
    /// Param3 is forwarded by ref, like data in OnVideoFrame, so a handler can pass a value back to
    /// the caller.
    /// </summary>
    public void OnMsgReceiveEx(string CallerID, string CallerIP, string Param1, string Param2, ref object Param3)
    {
      if (m_OnMsgReceiveExDelegate != null)
        m_OnMsgReceiveExDelegate(CallerID, CallerIP, Param1, Param2, ref Param3);
    }

    public void OnVideoFrameEx(int CameraIndex, DateTime timestamp, int width, int height, string pixfmt, int length, int flag, string ExtInfo, ref object data)
    {
      if (m_OnVideoFrameExDelegate != null)
        m_OnVideoFrameExDelegate(CameraIndex, timestamp, width, height, pixfmt, length, flag, ExtInfo, ref data);
    }

    public void OnUserTimeEnter(int lCamIndex, DateTime time)
    {
      if (m_OnUserTimeEnterDelegate != null)
        m_OnUserTimeEnterDelegate(lCamIndex, time);
    }

    /// <summary>
    /// The constructor is internal, so only code in this assembly can create the sink. All delegate
    /// fields start empty.
    /// </summary>
    internal _DCamMonitorEvents_SinkHelper()
    {
      m_dwCookie = 0;
      m_ReadyStateChangeDelegate = null;
      m_OnMsgReceiveDelegate = null;
      m_OnCamListChangeDelegate = null;
      m_OnConnectStateChangedDelegate = null;
      m_DblClickDelegate = null;
      m_MouseDownDelegate = null;
      m_OnVideoFrameDelegate = null;
      m_MouseUpDelegate = null;
      m_MouseMoveDelegate = null;
      m_OnMonitorEventDelegate = null;
      m_OnMsgReceiveExDelegate = null;
      m_OnVideoFrameExDelegate = null;
      m_OnUserTimeEnterDelegate = null;
    }
  }
}
