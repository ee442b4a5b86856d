/*
 * Declares the managed view of a COM ActiveX control so that .NET code can create it, call it and
 * receive its events. Calls go from CamMonitorClass, or from the CamMonitor and _DCamMonitor
 * interfaces it implements, into the control through IDispatch.Invoke. Each member is found by its
 * DISPID, strings travel as BSTRs and untyped values as VARIANTs. Events go the other way: the
 * control calls the _DCamMonitorEvents dispinterface on a sink, and _DCamMonitorEvents_Event
 * exposes those calls as thirteen .NET events, each typed by one of the delegates at the end of
 * the namespace. No managed state is kept here, since every property value lives in the COM
 * object, so the DISPIDs must stay identical across the interface, the class and the control.
 */
namespace ACTIVEXLib
{
    /// <summary>
    /// Dispatch-only interface: each call goes through IDispatch.Invoke by the DISPID on its
    /// member, so the ids, not the order of declaration, decide which control method runs.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("330FF951-5ACE-4D72-A6BC-ED847790E793")]
    public interface _DCamMonitor
    {
        
        /// <summary>
        /// The get and set share DISPID 1, and the invoke flag tells them apart. Writing
        /// OverlayMode = 3 becomes Invoke on id 1 with DISPATCH_PROPERTYPUT and the value 3, and
        /// reading it is Invoke on id 1 with DISPATCH_PROPERTYGET. Any int is passed through, and
        /// the wrapper keeps no copy of the value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int OverlayMode { get; set; }
        
        /// <summary>
        /// Int property at DISPID 2, under the same get and put pairing as OverlayMode. Which
        /// values the control accepts is decided by the control, not by this declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int CamMenuOptions { get; set; }
        
        /// <summary>
        /// Int property at DISPID 3. A value written here is not cached on the managed side, so a
        /// later read asks the control again.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int CamButtonsOptions { get; set; }
        
        /// <summary>
        /// Int property at DISPID 4. Like the other four properties it is a plain int with no enum
        /// type, so callers pass raw numbers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int MainPanelOptions { get; set; }
        
        /// <summary>
        /// Last of the five properties, at DISPID 5, which is why the first method, Connect, starts
        /// at 6. These ids must match the control's own type information; renumbering one would
        /// send the call to a different member or to none.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int CamMenuProcessingOptions { get; set; }
        
        /// <summary>
        /// All four strings go out as BSTRs; param is passed to the control unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Connect([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ip, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string login, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string password, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string arch_password, int param);
        
        /// <summary>
        /// Returns an int and not a bool; the wrapper does not define which values mean connected.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int IsConnected();
        
        /// <summary>
        /// Sends one BSTR and returns the control's int result untouched. Its single string
        /// parameter mirrors the OnMsgReceive event, and SendRawMessageEx at DISPID 15 is the
        /// multi-field form.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SendRawMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);
        
        /// <summary>
        /// The reaction string is marshalled as a BSTR and passed through as is.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int DoReactMonitor([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string react_string);
        
        /// <summary>
        /// compress and show are plain ints forwarded to the control; the wrapper places no range
        /// on them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int ShowCam(int cam_id, int compress, int show);
        
        /// <summary>
        /// Takes no arguments and returns an int at DISPID 11. As with IsConnected, the meaning of
        /// the returned values is left to the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int Disconnect();
        
        /// <summary>
        /// No arguments and an int result at DISPID 12. The managed side holds no list to clear, so
        /// any effect is entirely inside the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int RemoveAllCams();
        
        /// <summary>
        /// The result is returned as a BSTR and turned into a managed string by the marshaller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCurIP();
        
        /// <summary>
        /// Along with Connect and AboutBox, this is one of the three methods that return void, so
        /// the caller gets no status value from it. cam_id and options are forwarded as plain ints
        /// under DISPID 14.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetCallBackOptions(int cam_id, int options);
        
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SendRawMessageEx([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string type, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string id, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string action, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string paramsFormat, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object @params);
        
        /// <summary>
        /// value is passed by value, so it can only be an input here; the result comes back as the
        /// int return value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetCamProcessing(int cam, int property, int value);
        
        /// <summary>
        /// Same argument layout as GetCamProcessing, at the next DISPID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SetCamProcessing(int cam, int property, int value);
        
        /// <summary>
        /// All three ints are forwarded unchecked. For example, SetCamSize(1, 640, 480) sends 1,
        /// 640 and 480 under DISPID 18, so zero or negative sizes reach the control as they are.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SetCamSize(int cam, int w, int h);
        
        /// <summary>
        /// DISPID -552 is the standard OLE Automation DISPID_ABOUTBOX, so callers reach this
        /// through the usual About-box slot and not through a custom id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AboutBox();
    }
    
    /// <summary>
    /// Outgoing event interface for the control; its DISPIDs are separate from those of
    /// _DCamMonitor, so ids 6 to 9 here are not the same members as ids 6 to 9 there.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("47B729DF-C557-46CD-9E7D-2B773BBBA9E6")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DCamMonitorEvents
    {
        
        /// <summary>
        /// DISPID -609 is the standard DISPID_READYSTATECHANGE, so containers that watch
        /// ready-state changes receive this event without knowing the control's own ids.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-609)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ReadyStateChange(int ReadyState);
        
        /// <summary>
        /// Raised with one BSTR message; OnMsgReceiveEx below carries the same message split into
        /// type, id, action and format with a VARIANT payload.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnMsgReceive([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);
        
        /// <summary>
        /// Two raw ints per change. action is not turned into an enum here, so a handler receives
        /// exactly the number the control sends.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnCamListChange(int cam_id, int action);
        
        /// <summary>
        /// One int per change at DISPID 3. No mapping of state values exists at this layer, so
        /// handlers compare raw numbers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnConnectStateChanged(int state);
        
        /// <summary>
        /// Button and Shift are 16-bit shorts, and x and y are in pixels as shown by the stdole
        /// OLE_XPOS_PIXELS and OLE_YPOS_PIXELS aliases.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DblClick(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        /// <summary>
        /// DISPID -605 is the standard DISPID_MOUSEDOWN; together with -606 and -607 below, the
        /// mouse events use the stock OLE ids, while DblClick uses the custom id 4 and not the
        /// stock double-click id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-605)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MouseDown(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        /// <summary>
        /// The frame comes as a VARIANT by reference; its contents are whatever the control puts in
        /// it and are not typed at this layer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnVideoFrame(int cam_id, System.DateTime date, int fraction, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object frame);
        
        /// <summary>
        /// DISPID -607 is the standard DISPID_MOUSEUP, paired with MouseDown at -605.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-607)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MouseUp(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        /// <summary>
        /// DISPID -606 is the standard DISPID_MOUSEMOVE.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-606)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MouseMove(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        /// <summary>
        /// Three plain ints whose meaning depends on event_type; the wrapper does not decode them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnMonitorEvent(int event_type, int param1, int param2);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnMsgReceiveEx([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string type, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string id, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string action, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string paramsFormat, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object @params);
        
        /// <summary>
        /// Extended frame event that adds milliseconds, file name, frame position and subtitles to
        /// the fields of OnVideoFrame; keep the argument order, since dispatch arguments are
        /// matched by position.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnVideoFrameEx(int cam_id, System.DateTime date, int fraction, int milliseconds, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string filename, int frameNumber, int totalFrames, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string subtitles, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object frame);
        
        /// <summary>
        /// Raised with a camera id and a DateTime; the date arrives as an OLE DATE converted by the
        /// marshaller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnUserTimeEnter(int cam_id, System.DateTime date);
    }
    
    /// <summary>
    /// Coclass interface of the control: its methods come from _DCamMonitor and its events from
    /// _DCamMonitorEvents_Event, and CamMonitorClass is what creating it makes.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("330FF951-5ACE-4D72-A6BC-ED847790E793")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(CamMonitorClass))]
    public interface CamMonitor : _DCamMonitor, _DCamMonitorEvents_Event
    {
    }
    
    /// <summary>
    /// The control's events as .NET events; adding a handler goes through
    /// _DCamMonitorEvents_EventProvider, which advises a sink on the control's connection point.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_DCamMonitorEvents), typeof(_DCamMonitorEvents_EventProvider))]
    public interface _DCamMonitorEvents_Event
    {
        /// <summary>
        /// Mirrors _DCamMonitorEvents.ReadyStateChange at DISPID -609 and keeps its name and single
        /// int parameter, so the event and the source method line up one to one.
        /// </summary>
        event _DCamMonitorEvents_ReadyStateChangeEventHandler ReadyStateChange;
        
        /// <summary>
        /// Paired with the source method OnMsgReceive at DISPID 1. Its delegate takes the one BSTR
        /// message as a string.
        /// </summary>
        event _DCamMonitorEvents_OnMsgReceiveEventHandler OnMsgReceive;
        
        /// <summary>
        /// Paired with OnCamListChange at DISPID 2. The handler gets cam_id and action in that
        /// order.
        /// </summary>
        event _DCamMonitorEvents_OnCamListChangeEventHandler OnCamListChange;
        
        /// <summary>
        /// Paired with OnConnectStateChanged at DISPID 3. A handler gets only the int state and no
        /// sender argument.
        /// </summary>
        event _DCamMonitorEvents_OnConnectStateChangedEventHandler OnConnectStateChanged;
        
        /// <summary>
        /// Paired with DblClick at custom DISPID 4, not the stock id used by the other mouse
        /// events. The delegate keeps the short Button and Shift.
        /// </summary>
        event _DCamMonitorEvents_DblClickEventHandler DblClick;
        
        /// <summary>
        /// Paired with MouseDown at the stock id -605. It shares its four-argument shape with
        /// DblClick, MouseUp and MouseMove.
        /// </summary>
        event _DCamMonitorEvents_MouseDownEventHandler MouseDown;
        
        /// <summary>
        /// Paired with OnVideoFrame at DISPID 5. Its delegate passes frame by ref, so it keeps the
        /// VARIANT-by-reference form of the source method.
        /// </summary>
        event _DCamMonitorEvents_OnVideoFrameEventHandler OnVideoFrame;
        
        /// <summary>
        /// Paired with MouseUp at the stock id -607. It has the same short, short, int, int
        /// arguments as MouseDown.
        /// </summary>
        event _DCamMonitorEvents_MouseUpEventHandler MouseUp;
        
        /// <summary>
        /// Paired with MouseMove at the stock id -606. It can fire far more often than the click
        /// events, since the control raises it for each reported move.
        /// </summary>
        event _DCamMonitorEvents_MouseMoveEventHandler MouseMove;
        
        /// <summary>
        /// Paired with OnMonitorEvent at DISPID 6. The delegate has the same three ints, and their
        /// meaning depends on event_type.
        /// </summary>
        event _DCamMonitorEvents_OnMonitorEventEventHandler OnMonitorEvent;
        
        /// <summary>
        /// Paired with OnMsgReceiveEx at DISPID 7. It is the only event besides the two frame
        /// events whose delegate has a ref object parameter.
        /// </summary>
        event _DCamMonitorEvents_OnMsgReceiveExEventHandler OnMsgReceiveEx;
        
        /// <summary>
        /// Paired with OnVideoFrameEx at DISPID 8, the event with the longest argument list, nine
        /// in all.
        /// </summary>
        event _DCamMonitorEvents_OnVideoFrameExEventHandler OnVideoFrameEx;
        
        /// <summary>
        /// Paired with OnUserTimeEnter at DISPID 9, the last of the thirteen events. It carries a
        /// camera id and a DateTime.
        /// </summary>
        event _DCamMonitorEvents_OnUserTimeEnterEventHandler OnUserTimeEnter;
    }
    
    /// <summary>
    /// Creatable ActiveX control class: FControl marks it as a control, so it is meant to be hosted
    /// in a container and not used as a plain object.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("3A41B075-E368-4F94-9E59-5F26DC102BF4")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("ACTIVEXLib._DCamMonitorEvents\0\0")]
    public class CamMonitorClass : _DCamMonitor, CamMonitor, _DCamMonitorEvents_Event
    {
        
        /// <summary>
        /// extern with no body: the runtime supplies the accessors and forwards them to the COM
        /// object. Both accessors carry DISPID 1, the same id _DCamMonitor.OverlayMode uses, so a
        /// call through the class and a call through the interface invoke the same member.
        /// </summary>
        public extern virtual int OverlayMode { [System.Runtime.InteropServices.DispIdAttribute(1)] get; [System.Runtime.InteropServices.DispIdAttribute(1)] set; }
        
        /// <summary>
        /// Same forwarding as OverlayMode, at DISPID 2. The id on the get and the set must match
        /// each other and the interface.
        /// </summary>
        public extern virtual int CamMenuOptions { [System.Runtime.InteropServices.DispIdAttribute(2)] get; [System.Runtime.InteropServices.DispIdAttribute(2)] set; }
        
        /// <summary>
        /// Forwarded to the control at DISPID 3, and virtual so that it can implement both
        /// _DCamMonitor and CamMonitor.
        /// </summary>
        public extern virtual int CamButtonsOptions { [System.Runtime.InteropServices.DispIdAttribute(3)] get; [System.Runtime.InteropServices.DispIdAttribute(3)] set; }
        
        /// <summary>
        /// Forwarded to the control at DISPID 4. Nothing is stored in the managed object.
        /// </summary>
        public extern virtual int MainPanelOptions { [System.Runtime.InteropServices.DispIdAttribute(4)] get; [System.Runtime.InteropServices.DispIdAttribute(4)] set; }
        
        /// <summary>
        /// Forwarded to the control at DISPID 5, the last property id before the methods.
        /// </summary>
        public extern virtual int CamMenuProcessingOptions { [System.Runtime.InteropServices.DispIdAttribute(5)] get; [System.Runtime.InteropServices.DispIdAttribute(5)] set; }
        
        /// <summary>
        /// extern event: the runtime handles adding and removing handlers through the event
        /// interface declared on _DCamMonitorEvents_Event, and the class holds no delegate field of
        /// its own.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_ReadyStateChangeEventHandler ReadyStateChange;
        
        /// <summary>
        /// Handlers added here are called when the control raises OnMsgReceive through the sink.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_OnMsgReceiveEventHandler OnMsgReceive;
        
        /// <summary>
        /// Handlers added here receive OnCamListChange with the same cam_id and action the control
        /// sends.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_OnCamListChangeEventHandler OnCamListChange;
        
        /// <summary>
        /// Handlers added here receive the control's raw int state.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_OnConnectStateChangedEventHandler OnConnectStateChanged;
        
        /// <summary>
        /// Handlers added here run for the control's DblClick at DISPID 4.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_DblClickEventHandler DblClick;
        
        /// <summary>
        /// Handlers added here run for the stock MouseDown event.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_MouseDownEventHandler MouseDown;
        
        /// <summary>
        /// Handlers added here receive each OnVideoFrame with its frame VARIANT by reference.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_OnVideoFrameEventHandler OnVideoFrame;
        
        /// <summary>
        /// Handlers added here run for the stock MouseUp event.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_MouseUpEventHandler MouseUp;
        
        /// <summary>
        /// Handlers added here run for each MouseMove the control raises.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_MouseMoveEventHandler MouseMove;
        
        /// <summary>
        /// Handlers added here receive OnMonitorEvent's three raw ints.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_OnMonitorEventEventHandler OnMonitorEvent;
        
        /// <summary>
        /// Handlers added here receive OnMsgReceiveEx with its by-reference VARIANT payload.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_OnMsgReceiveExEventHandler OnMsgReceiveEx;
        
        /// <summary>
        /// Handlers added here receive OnVideoFrameEx's nine arguments in declaration order.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_OnVideoFrameExEventHandler OnVideoFrameEx;
        
        /// <summary>
        /// Handlers added here receive OnUserTimeEnter's camera id and date.
        /// </summary>
        public virtual extern event _DCamMonitorEvents_OnUserTimeEnterEventHandler OnUserTimeEnter;
        
        /// <summary>
        /// Same DISPID 6 and the same BSTR marshalling as _DCamMonitor.Connect. The class and the
        /// interface must agree on both, or the two paths into the control would differ.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Connect([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ip, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string login, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string password, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string arch_password, int param);
        
        /// <summary>
        /// Forwarded at DISPID 7. The int result reaches the caller unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int IsConnected();
        
        /// <summary>
        /// Forwarded at DISPID 8, with msg marshalled as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int SendRawMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);
        
        /// <summary>
        /// Forwarded at DISPID 9, with react_string marshalled as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int DoReactMonitor([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string react_string);
        
        /// <summary>
        /// Forwarded at DISPID 10, with its three ints in the same order as on the interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int ShowCam(int cam_id, int compress, int show);
        
        /// <summary>
        /// Forwarded at DISPID 11, with no arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int Disconnect();
        
        /// <summary>
        /// Forwarded at DISPID 12, with no arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int RemoveAllCams();
        
        /// <summary>
        /// Forwarded at DISPID 13. The returned BSTR becomes a new managed string, and the return
        /// MarshalAs matches the interface declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public extern virtual string GetCurIP();
        
        /// <summary>
        /// Forwarded at DISPID 14. It is void, so no result comes back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void SetCallBackOptions(int cam_id, int options);
        
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int SendRawMessageEx([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string type, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string id, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string action, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string paramsFormat, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object @params);
        
        /// <summary>
        /// Forwarded at DISPID 16. value goes in by value and the result comes back as the return
        /// value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int GetCamProcessing(int cam, int property, int value);
        
        /// <summary>
        /// Forwarded at DISPID 17, with the same three-int layout as GetCamProcessing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int SetCamProcessing(int cam, int property, int value);
        
        /// <summary>
        /// Forwarded at DISPID 18. w and h are not checked before the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual int SetCamSize(int cam, int w, int h);
        
        /// <summary>
        /// Forwarded at the stock About-box id -552.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void AboutBox();
    }
    
    /// <summary>
    /// ComVisible(false): these delegates exist only for the managed event sink and are never
    /// exposed to COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_ReadyStateChangeEventHandler(int ReadyState);
    
    /// <summary>
    /// Matches OnMsgReceive: one string marshalled as a BSTR, and no return value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_OnMsgReceiveEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg);
    
    /// <summary>
    /// Matches OnCamListChange: cam_id first, then action.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_OnCamListChangeEventHandler(int cam_id, int action);
    
    /// <summary>
    /// Matches OnConnectStateChanged: one int and nothing else.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_OnConnectStateChangedEventHandler(int state);
    
    /// <summary>
    /// Matches DblClick: Button and Shift stay short, and x and y keep their stdole pixel aliases.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_DblClickEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    
    /// <summary>
    /// Matches MouseDown, with the same argument shape as the DblClick delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_MouseDownEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    
    /// <summary>
    /// ref object matches the VARIANT-by-reference frame of the event, so a handler can change the
    /// value the sink holds.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_OnVideoFrameEventHandler(int cam_id, System.DateTime date, int fraction, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object frame);
    
    /// <summary>
    /// Matches MouseUp, with the same four arguments in the same order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_MouseUpEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    
    /// <summary>
    /// Matches MouseMove, with the same four arguments in the same order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_MouseMoveEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    
    /// <summary>
    /// Matches OnMonitorEvent: event_type, param1, param2, all plain ints.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_OnMonitorEventEventHandler(int event_type, int param1, int param2);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_OnMsgReceiveExEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string type, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string id, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string action, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string paramsFormat, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object @params);
    
    /// <summary>
    /// The parameter list must match OnVideoFrameEx exactly, because the event sink forwards the
    /// arguments in order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_OnVideoFrameExEventHandler(int cam_id, System.DateTime date, int fraction, int milliseconds, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string filename, int frameNumber, int totalFrames, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string subtitles, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object frame);
    
    /// <summary>
    /// Matches OnUserTimeEnter: a camera id and a DateTime, with no ref parameters.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCamMonitorEvents_OnUserTimeEnterEventHandler(int cam_id, System.DateTime date);
}
