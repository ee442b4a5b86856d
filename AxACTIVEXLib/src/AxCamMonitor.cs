/*
 * Hosts a COM ActiveX control in a Windows Forms AxHost, so managed code can set its int options,
 * call its connection and camera-display methods, and handle its events. AxHost creates the COM
 * object from the class id passed to the base constructor. It then calls AttachInterfaces, which
 * stores the typed interface in ocx, and CreateSink, which registers an event sink; DetachSink
 * removes that sink. Every property and method forwards to ocx and throws
 * InvalidActiveXStateException while ocx is null, so callers must wait until the control exists.
 * Incoming events reach .NET subscribers through the internal Raise methods, whose arguments are
 * the plain field-holder classes at the end.
 */
namespace AxACTIVEXLib
{
	using System.Runtime.InteropServices;
	using System.ComponentModel;
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// A designer double-click on the control wires a handler for OnMsgReceive. The class id below
    /// is the same string given to the base constructor.
    /// </summary>
    [DefaultEvent("OnMsgReceive")]
    [ClsidAttribute("{3a41b075-e368-4f94-9e59-5f26dc102bf4}")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    public class AxCamMonitor : AxHost
    {
        
        /// <summary>
        /// Typed COM interface for the live control. It stays null until AttachInterfaces succeeds,
        /// and every public member checks it before forwarding.
        /// </summary>
        private ACTIVEXLib._DCamMonitor ocx;
        
        /// <summary>
        /// Created in CreateSink and registered with the control as the receiver for its
        /// _DCamMonitorEvents interface.
        /// </summary>
        private AxCamMonitorEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Connection returned when the sink is registered; DetachSink calls Disconnect on it to
        /// stop event delivery. It stays null if the registration in CreateSink threw.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// AxHost uses this class id to create the COM object later rather than here, so ocx is
        /// still null when the constructor returns.
        /// </summary>
        public AxCamMonitor() : 
                base("3a41b075-e368-4f94-9e59-5f26dc102bf4")
        {
            // Registers AboutBox as the designer's About action. Like the other members, it throws
            // if the control has not been created yet.
            SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
        }
        
        /// <summary>
        /// DispId 1 binds this property to the control's dispatch member. Hidden stops the designer
        /// from writing its value into InitializeComponent, so set it in code once the control
        /// exists.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual int OverlayMode
        {
            // Each read goes straight to the COM object; this class caches no value.
            get
            {
                if ((ocx == null))
                {
                    // PropertyGet tells the exception which kind of access failed. Setters use
                    // PropertySet and methods use MethodInvoke in the same guard.
                    throw new AxHost.InvalidActiveXStateException("OverlayMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.OverlayMode;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("OverlayMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.OverlayMode = value;
            }
        }
        
        /// <summary>
        /// Same forwarding pattern as OverlayMode, under dispatch id 2. The int passes through
        /// unchanged and no range is checked on this side.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual int CamMenuOptions
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CamMenuOptions", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.CamMenuOptions;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CamMenuOptions", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.CamMenuOptions = value;
            }
        }
        
        /// <summary>
        /// Dispatch id 3, forwarded the same way. Any value the control rejects surfaces only as an
        /// exception from the COM call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual int CamButtonsOptions
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CamButtonsOptions", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.CamButtonsOptions;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CamButtonsOptions", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.CamButtonsOptions = value;
            }
        }
        
        /// <summary>
        /// Dispatch id 4, with the same null guard on both the get and set paths.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual int MainPanelOptions
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MainPanelOptions", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MainPanelOptions;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MainPanelOptions", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MainPanelOptions = value;
            }
        }
        
        /// <summary>
        /// Dispatch id 5, the last property. Like the others, it is hidden from designer
        /// serialization.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual int CamMenuProcessingOptions
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CamMenuProcessingOptions", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.CamMenuProcessingOptions;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CamMenuProcessingOptions", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.CamMenuProcessingOptions = value;
            }
        }
        
        /// <summary>
        /// Forwards all five arguments unchanged and returns void, so at this layer only an
        /// exception from the COM call reports a failure.
        /// </summary>
        public virtual void Connect(string ip, string login, string password, string arch_password, int param)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Connect", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Connect(ip, login, password, arch_password, param);
        }
        
        /// <summary>
        /// Returns the control's int as is; this class gives the value no meaning of its own.
        /// </summary>
        public virtual int IsConnected()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("IsConnected", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.IsConnected();
        }
        
        /// <summary>
        /// The message string goes to the control verbatim, and the returned int comes straight
        /// back from it.
        /// </summary>
        public virtual int SendRawMessage(string msg)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SendRawMessage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.SendRawMessage(msg);
        }
        
        /// <summary>
        /// The string is passed through without any parsing or validation here.
        /// </summary>
        public virtual int DoReactMonitor(string react_string)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("DoReactMonitor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.DoReactMonitor(react_string);
        }
        
        /// <summary>
        /// All three ints reach the control untouched, and the result is whatever the control
        /// returns.
        /// </summary>
        public virtual int ShowCam(int cam_id, int compress, int show)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ShowCam", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.ShowCam(cam_id, compress, show);
        }
        
        public virtual int Disconnect()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Disconnect", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.Disconnect();
        }
        
        public virtual int RemoveAllCams()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("RemoveAllCams", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.RemoveAllCams();
        }
        
        /// <summary>
        /// The string is marshalled back from the COM call on each invocation and is not stored in
        /// this class.
        /// </summary>
        public virtual string GetCurIP()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCurIP", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.GetCurIP();
        }
        
        /// <summary>
        /// Void like Connect, so the wrapper passes back no status.
        /// </summary>
        public virtual void SetCallBackOptions(int cam_id, int options)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCallBackOptions", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCallBackOptions(cam_id, options);
        }
        
        public virtual int SendRawMessageEx(string type, string id, string action, string paramsFormat, ref object @params)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SendRawMessageEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.SendRawMessageEx(type, id, action, paramsFormat, ref @params);
        }
        
        /// <summary>
        /// value is passed in by value even though this is a Get call, so any result comes back
        /// only through the returned int.
        /// </summary>
        public virtual int GetCamProcessing(int cam, int property, int value)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetCamProcessing", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.GetCamProcessing(cam, property, value);
        }
        
        public virtual int SetCamProcessing(int cam, int property, int value)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCamProcessing", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.SetCamProcessing(cam, property, value);
        }
        
        /// <summary>
        /// Width and height are forwarded without checks; zero or negative sizes are left for the
        /// control to handle.
        /// </summary>
        public virtual int SetCamSize(int cam, int w, int h)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetCamSize", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.SetCamSize(cam, w, h);
        }
        
        /// <summary>
        /// Also reached through the designer delegate registered in the constructor.
        /// </summary>
        public virtual void AboutBox()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AboutBox();
        }
        
        /// <summary>
        /// Any exception here is swallowed. If the control cannot accept the sink, the control
        /// still works, but no event below is ever raised.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxCamMonitorEventMulticaster(this);
                // Uses the object that AttachInterfaces stored in ocx as the event source and the
                // multicaster as the receiver for the _DCamMonitorEvents interface.
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(ACTIVEXLib._DCamMonitorEvents));
            }
            catch (System.Exception)
            {
            }
        }
        
        protected override void DetachSink()
        {
            try
            {
                // If CreateSink failed, cookie is null and the resulting exception is caught, so
                // detaching never throws to the caller.
                this.cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }
        
        protected override void AttachInterfaces()
        {
            try
            {
                // If the COM object does not implement _DCamMonitor, the cast fails and the
                // exception is swallowed. ocx then stays null, so every property and method throws
                // InvalidActiveXStateException.
                this.ocx = ((ACTIVEXLib._DCamMonitor)(this.GetOcx()));
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// Handlers added here receive the argument object built for each ReadyStateChange call.
        /// With no handlers registered, the Raise method drops the event.
        /// </summary>
        public event _DCamMonitorEvents_ReadyStateChangeEventHandler ReadyStateChange;

        /// <summary>
        /// Passes sender and e through unchanged; the null test skips invocation when nothing is
        /// subscribed.
        /// </summary>
        internal void RaiseOnReadyStateChange(object sender, _DCamMonitorEvents_ReadyStateChangeEvent e)
        {
            if ((this.ReadyStateChange != null))
            {
                this.ReadyStateChange(sender, e);
            }
        }
        
        /// <summary>
        /// The designer's default event, as set on the class. Handlers read the text from the msg
        /// field of the argument.
        /// </summary>
        public event _DCamMonitorEvents_OnMsgReceiveEventHandler OnMsgReceive;

        internal void RaiseOnOnMsgReceive(object sender, _DCamMonitorEvents_OnMsgReceiveEvent e)
        {
            if ((this.OnMsgReceive != null))
            {
                this.OnMsgReceive(sender, e);
            }
        }
        
        public event _DCamMonitorEvents_OnCamListChangeEventHandler OnCamListChange;

        internal void RaiseOnOnCamListChange(object sender, _DCamMonitorEvents_OnCamListChangeEvent e)
        {
            if ((this.OnCamListChange != null))
            {
                this.OnCamListChange(sender, e);
            }
        }
        
        public event _DCamMonitorEvents_OnConnectStateChangedEventHandler OnConnectStateChanged;

        internal void RaiseOnOnConnectStateChanged(object sender, _DCamMonitorEvents_OnConnectStateChangedEvent e)
        {
            if ((this.OnConnectStateChanged != null))
            {
                this.OnConnectStateChanged(sender, e);
            }
        }
        
        public event _DCamMonitorEvents_DblClickEventHandler DblClick;

        internal void RaiseOnDblClick(object sender, _DCamMonitorEvents_DblClickEvent e)
        {
            if ((this.DblClick != null))
            {
                this.DblClick(sender, e);
            }
        }
        
        /// <summary>
        /// This event is separate from the MouseDown event that Control already has, so handlers
        /// added to one do not receive the other's calls.
        /// </summary>
        public event _DCamMonitorEvents_MouseDownEventHandler MouseDownEvent;

        internal void RaiseOnMouseDownEvent(object sender, _DCamMonitorEvents_MouseDownEvent e)
        {
            if ((this.MouseDownEvent != null))
            {
                this.MouseDownEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Handlers run synchronously inside RaiseOnOnVideoFrame, so a slow handler delays whatever
        /// thread delivered the frame.
        /// </summary>
        public event _DCamMonitorEvents_OnVideoFrameEventHandler OnVideoFrame;

        internal void RaiseOnOnVideoFrame(object sender, _DCamMonitorEvents_OnVideoFrameEvent e)
        {
            if ((this.OnVideoFrame != null))
            {
                this.OnVideoFrame(sender, e);
            }
        }
        
        /// <summary>
        /// Distinct from the inherited Control.MouseUp, just as MouseDownEvent is distinct from
        /// Control.MouseDown.
        /// </summary>
        public event _DCamMonitorEvents_MouseUpEventHandler MouseUpEvent;

        internal void RaiseOnMouseUpEvent(object sender, _DCamMonitorEvents_MouseUpEvent e)
        {
            if ((this.MouseUpEvent != null))
            {
                this.MouseUpEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Distinct from the inherited Control.MouseMove. Each move passes button, shift and x, y
        /// in its own argument object.
        /// </summary>
        public event _DCamMonitorEvents_MouseMoveEventHandler MouseMoveEvent;

        internal void RaiseOnMouseMoveEvent(object sender, _DCamMonitorEvents_MouseMoveEvent e)
        {
            if ((this.MouseMoveEvent != null))
            {
                this.MouseMoveEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Same null-checked pass-through as the other events.
        /// </summary>
        public event _DCamMonitorEvents_OnMonitorEventEventHandler OnMonitorEvent;

        internal void RaiseOnOnMonitorEvent(object sender, _DCamMonitorEvents_OnMonitorEventEvent e)
        {
            if ((this.OnMonitorEvent != null))
            {
                this.OnMonitorEvent(sender, e);
            }
        }
        
        public event _DCamMonitorEvents_OnMsgReceiveExEventHandler OnMsgReceiveEx;

        internal void RaiseOnOnMsgReceiveEx(object sender, _DCamMonitorEvents_OnMsgReceiveExEvent e)
        {
            if ((this.OnMsgReceiveEx != null))
            {
                this.OnMsgReceiveEx(sender, e);
            }
        }
        
        public event _DCamMonitorEvents_OnVideoFrameExEventHandler OnVideoFrameEx;

        internal void RaiseOnOnVideoFrameEx(object sender, _DCamMonitorEvents_OnVideoFrameExEvent e)
        {
            if ((this.OnVideoFrameEx != null))
            {
                this.OnVideoFrameEx(sender, e);
            }
        }
        
        /// <summary>
        /// Same null-checked pass-through as the other events, and the last one this class exposes.
        /// </summary>
        public event _DCamMonitorEvents_OnUserTimeEnterEventHandler OnUserTimeEnter;

        internal void RaiseOnOnUserTimeEnter(object sender, _DCamMonitorEvents_OnUserTimeEnterEvent e)
        {
            if ((this.OnUserTimeEnter != null))
            {
                this.OnUserTimeEnter(sender, e);
            }
        }
    }
    
    /// <summary>
    /// Holds the value handed to the constructor in a public mutable field. Every handler of one
    /// raise receives this same object, so a change made by one handler is visible to the handlers
    /// after it.
    /// </summary>
    public class _DCamMonitorEvents_ReadyStateChangeEvent
    {
        public System.Int32 readyState;

        public _DCamMonitorEvents_ReadyStateChangeEvent(System.Int32 readyState)
        {
            this.readyState = readyState;
        }
    }
    
    /// <summary>
    /// msg is stored exactly as received, and a null string is kept as null.
    /// </summary>
    public class _DCamMonitorEvents_OnMsgReceiveEvent
    {
        public string msg;

        public _DCamMonitorEvents_OnMsgReceiveEvent(string msg)
        {
            this.msg = msg;
        }
    }
    
    /// <summary>
    /// cam_id and action are copied as given; nothing here interprets action.
    /// </summary>
    public class _DCamMonitorEvents_OnCamListChangeEvent
    {
        public System.Int32 cam_id;
        
        public System.Int32 action;

        public _DCamMonitorEvents_OnCamListChangeEvent(System.Int32 cam_id, System.Int32 action)
        {
            this.cam_id = cam_id;
            this.action = action;
        }
    }
    
    /// <summary>
    /// state is stored unchanged and is not mapped to any enumeration in this class.
    /// </summary>
    public class _DCamMonitorEvents_OnConnectStateChangedEvent
    {
        public System.Int32 state;

        public _DCamMonitorEvents_OnConnectStateChangedEvent(System.Int32 state)
        {
            this.state = state;
        }
    }
    
    /// <summary>
    /// button and shift are 16-bit and x and y are 32-bit, each copied as given.
    /// </summary>
    public class _DCamMonitorEvents_DblClickEvent
    {
        public System.Int16 button;
        
        public System.Int16 shift;
        
        public System.Int32 x;
        
        public System.Int32 y;

        public _DCamMonitorEvents_DblClickEvent(System.Int16 button, System.Int16 shift, System.Int32 x, System.Int32 y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    /// Same four fields and layout as the double-click argument.
    /// </summary>
    public class _DCamMonitorEvents_MouseDownEvent
    {
        public System.Int16 button;
        
        public System.Int16 shift;
        
        public System.Int32 x;
        
        public System.Int32 y;

        public _DCamMonitorEvents_MouseDownEvent(System.Int16 button, System.Int16 shift, System.Int32 x, System.Int32 y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    public class _DCamMonitorEvents_MouseUpEvent
    {
        public System.Int16 button;
        
        public System.Int16 shift;
        
        public System.Int32 x;
        
        public System.Int32 y;

        public _DCamMonitorEvents_MouseUpEvent(System.Int16 button, System.Int16 shift, System.Int32 x, System.Int32 y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    public class _DCamMonitorEvents_MouseMoveEvent
    {
        public System.Int16 button;
        
        public System.Int16 shift;
        
        public System.Int32 x;
        
        public System.Int32 y;

        public _DCamMonitorEvents_MouseMoveEvent(System.Int16 button, System.Int16 shift, System.Int32 x, System.Int32 y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    /// frame is typed object, so handlers must cast it to whatever the control actually delivers.
    /// date and fraction are kept in separate fields and are not combined here.
    /// </summary>
    public class _DCamMonitorEvents_OnVideoFrameEvent
    {
        public System.Int32 cam_id;
        
        public System.DateTime date;
        
        public System.Int32 fraction;
        
        public object frame;

        public _DCamMonitorEvents_OnVideoFrameEvent(System.Int32 cam_id, System.DateTime date, System.Int32 fraction, object frame)
        {
            this.cam_id = cam_id;
            this.date = date;
            this.fraction = fraction;
            this.frame = frame;
        }
    }
}
