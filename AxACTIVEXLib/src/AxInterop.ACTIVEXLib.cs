/*
 * Relays callbacks from a COM camera-monitor event source to .NET handlers. Each callback on
 * AxCamMonitorEventMulticaster packs its arguments into a matching event object. It then passes
 * that object to a RaiseOn method on the owning AxCamMonitor, with the parent as sender. The
 * delegate types declared below give the handler signatures, and the classes below hold the event
 * data. Two callbacks take a ref argument and copy the event object's field back after raising, so
 * a handler can change the value the caller gets back.
 */
namespace AxACTIVEXLib
{
    using Microsoft.Win32;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// With ClassInterfaceType.None, COM sees no generated class interface, only
    /// _DCamMonitorEvents, the interface the event source calls into.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxCamMonitorEventMulticaster : ACTIVEXLib._DCamMonitorEvents
    {
        /// <summary>
        /// Every callback forwards to this owner and passes it as the sender. The sink keeps no
        /// other state, and a null parent makes each callback throw on its first dereference.
        /// </summary>
        private AxCamMonitor parent;

        public AxCamMonitorEventMulticaster(AxCamMonitor parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Each callback follows one pattern: it builds a fresh event object per call, so handlers
        /// never see data left over from an earlier call.
        /// </summary>
        public virtual void ReadyStateChange(int readyState)
        {
            _DCamMonitorEvents_ReadyStateChangeEvent e = new _DCamMonitorEvents_ReadyStateChangeEvent(readyState);
            this.parent.RaiseOnReadyStateChange(this.parent, e);
        }

        public virtual void OnMsgReceive(string msg)
        {
            _DCamMonitorEvents_OnMsgReceiveEvent e = new _DCamMonitorEvents_OnMsgReceiveEvent(msg);
            this.parent.RaiseOnOnMsgReceive(this.parent, e);
        }

        public virtual void OnCamListChange(int cam_id, int action)
        {
            _DCamMonitorEvents_OnCamListChangeEvent e = new _DCamMonitorEvents_OnCamListChangeEvent(cam_id, action);
            this.parent.RaiseOnOnCamListChange(this.parent, e);
        }

        public virtual void OnConnectStateChanged(int state)
        {
            _DCamMonitorEvents_OnConnectStateChangedEvent e = new _DCamMonitorEvents_OnConnectStateChangedEvent(state);
            this.parent.RaiseOnOnConnectStateChanged(this.parent, e);
        }

        public virtual void DblClick(short button, short shift, int x, int y)
        {
            _DCamMonitorEvents_DblClickEvent e = new _DCamMonitorEvents_DblClickEvent(button, shift, x, y);
            this.parent.RaiseOnDblClick(this.parent, e);
        }

        public virtual void MouseDown(short button, short shift, int x, int y)
        {
            _DCamMonitorEvents_MouseDownEvent e = new _DCamMonitorEvents_MouseDownEvent(button, shift, x, y);
            this.parent.RaiseOnMouseDownEvent(this.parent, e);
        }

        /// <summary>
        /// frame is passed by ref. The event object holds it while the handlers run, and afterwards
        /// whatever is in e.frame is written back to the caller, including any replacement a
        /// handler set. If no handler assigns it, the same reference the caller passed in goes
        /// back.
        /// </summary>
        public virtual void OnVideoFrame(int cam_id, DateTime date, int fraction, ref object frame)
        {
            _DCamMonitorEvents_OnVideoFrameEvent e = new _DCamMonitorEvents_OnVideoFrameEvent(cam_id, date, fraction, frame);
            this.parent.RaiseOnOnVideoFrame(this.parent, e);
            // The copy-back must come after raising; if it came before, changes made by handlers
            // would be lost.
            frame = e.frame;
        }

        public virtual void MouseUp(short button, short shift, int x, int y)
        {
            _DCamMonitorEvents_MouseUpEvent e = new _DCamMonitorEvents_MouseUpEvent(button, shift, x, y);
            this.parent.RaiseOnMouseUpEvent(this.parent, e);
        }

        public virtual void MouseMove(short button, short shift, int x, int y)
        {
            _DCamMonitorEvents_MouseMoveEvent e = new _DCamMonitorEvents_MouseMoveEvent(button, shift, x, y);
            this.parent.RaiseOnMouseMoveEvent(this.parent, e);
        }

        public virtual void OnMonitorEvent(int event_type, int param1, int param2)
        {
            _DCamMonitorEvents_OnMonitorEventEvent e = new _DCamMonitorEvents_OnMonitorEventEvent(event_type, param1, param2);
            this.parent.RaiseOnOnMonitorEvent(this.parent, e);
        }

        public virtual void OnMsgReceiveEx(string type, string id, string action, string paramsFormat, ref object @params)
        {
            _DCamMonitorEvents_OnMsgReceiveExEvent e = new _DCamMonitorEvents_OnMsgReceiveExEvent(type, id, action, paramsFormat, @params);
            this.parent.RaiseOnOnMsgReceiveEx(this.parent, e);
            @params = e.@params;
        }

        /// <summary>
        /// Uses the same copy-back of frame as OnVideoFrame, with the extra arguments carried as
        /// read-only data alongside it.
        /// </summary>
        public virtual void OnVideoFrameEx(int cam_id, DateTime date, int fraction, int milliseconds, string filename, int frameNumber, int totalFrames, string subtitles, ref object frame)
        {
            _DCamMonitorEvents_OnVideoFrameExEvent e = new _DCamMonitorEvents_OnVideoFrameExEvent(cam_id, date, fraction, milliseconds, filename, frameNumber, totalFrames, subtitles, frame);
            this.parent.RaiseOnOnVideoFrameEx(this.parent, e);
            frame = e.frame;
        }

        public virtual void OnUserTimeEnter(int cam_id, DateTime date)
        {
            _DCamMonitorEvents_OnUserTimeEnterEvent e = new _DCamMonitorEvents_OnUserTimeEnterEvent(cam_id, date);
            this.parent.RaiseOnOnUserTimeEnter(this.parent, e);
        }
    }

    /// <summary>
    /// Each handler delegate takes the sender supplied by the raise call and the event object built
    /// for that callback.
    /// </summary>
    public delegate void _DCamMonitorEvents_DblClickEventHandler(object sender, _DCamMonitorEvents_DblClickEvent e);

    public delegate void _DCamMonitorEvents_MouseDownEventHandler(object sender, _DCamMonitorEvents_MouseDownEvent e);

    public delegate void _DCamMonitorEvents_MouseMoveEventHandler(object sender, _DCamMonitorEvents_MouseMoveEvent e);

    public delegate void _DCamMonitorEvents_MouseUpEventHandler(object sender, _DCamMonitorEvents_MouseUpEvent e);

    public delegate void _DCamMonitorEvents_OnCamListChangeEventHandler(object sender, _DCamMonitorEvents_OnCamListChangeEvent e);

    public delegate void _DCamMonitorEvents_OnConnectStateChangedEventHandler(object sender, _DCamMonitorEvents_OnConnectStateChangedEvent e);

    /// <summary>
    /// Holds the three integers passed to OnMonitorEvent. Nothing in this code interprets param1 or
    /// param2 by event_type; they are passed through as received.
    /// </summary>
    public class _DCamMonitorEvents_OnMonitorEventEvent
    {
        public int event_type;
        public int param1;
        public int param2;

        public _DCamMonitorEvents_OnMonitorEventEvent(int event_type, int param1, int param2)
        {
            this.event_type = event_type;
            this.param1 = param1;
            this.param2 = param2;
        }
    }

    public delegate void _DCamMonitorEvents_OnMonitorEventEventHandler(object sender, _DCamMonitorEvents_OnMonitorEventEvent e);

    public delegate void _DCamMonitorEvents_OnMsgReceiveEventHandler(object sender, _DCamMonitorEvents_OnMsgReceiveEvent e);

    public class _DCamMonitorEvents_OnMsgReceiveExEvent
    {
        public string type;
        public string id;
        public string action;
        public string paramsFormat;
        public object @params;

        public _DCamMonitorEvents_OnMsgReceiveExEvent(string type, string id, string action, string paramsFormat, object @params)
        {
            this.type = type;
            this.id = id;
            this.action = action;
            this.paramsFormat = paramsFormat;
            this.@params = @params;
        }
    }

    public delegate void _DCamMonitorEvents_OnMsgReceiveExEventHandler(object sender, _DCamMonitorEvents_OnMsgReceiveExEvent e);

    /// <summary>
    /// Holds the camera id and time passed to OnUserTimeEnter. Nothing is copied back, so writes to
    /// these fields stay inside the event object.
    /// </summary>
    public class _DCamMonitorEvents_OnUserTimeEnterEvent
    {
        public int cam_id;
        public DateTime date;

        public _DCamMonitorEvents_OnUserTimeEnterEvent(int cam_id, DateTime date)
        {
            this.cam_id = cam_id;
            this.date = date;
        }
    }

    public delegate void _DCamMonitorEvents_OnUserTimeEnterEventHandler(object sender, _DCamMonitorEvents_OnUserTimeEnterEvent e);

    public delegate void _DCamMonitorEvents_OnVideoFrameEventHandler(object sender, _DCamMonitorEvents_OnVideoFrameEvent e);

    /// <summary>
    /// OnVideoFrameEx reads only frame back after raising. The other eight fields are copies of
    /// by-value arguments, so handler writes to them reach no caller.
    /// </summary>
    public class _DCamMonitorEvents_OnVideoFrameExEvent
    {
        public int cam_id;
        public DateTime date;
        public int fraction;
        public int milliseconds;
        public string filename;
        public int frameNumber;
        public int totalFrames;
        public string subtitles;
        public object frame;

        public _DCamMonitorEvents_OnVideoFrameExEvent(int cam_id, DateTime date, int fraction, int milliseconds, string filename, int frameNumber, int totalFrames, string subtitles, object frame)
        {
            this.cam_id = cam_id;
            this.date = date;
            this.fraction = fraction;
            this.milliseconds = milliseconds;
            this.filename = filename;
            this.frameNumber = frameNumber;
            this.totalFrames = totalFrames;
            this.subtitles = subtitles;
            this.frame = frame;
        }
    }

    /// <summary>
    /// Handlers of this type may assign e.frame to change the object returned through the ref
    /// argument of OnVideoFrameEx.
    /// </summary>
    public delegate void _DCamMonitorEvents_OnVideoFrameExEventHandler(object sender, _DCamMonitorEvents_OnVideoFrameExEvent e);

    public delegate void _DCamMonitorEvents_ReadyStateChangeEventHandler(object sender, _DCamMonitorEvents_ReadyStateChangeEvent e);
}
