// Stand-in for the camera monitor ActiveX control, which needs Windows and COM: a managed object
// with the control's _DCamMonitor surface and its _DCamMonitorEvents connection point. Fire calls
// every advised sink, as the control does when it raises an event.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using ACTIVEXLib;

namespace CamMonitorControl
{
    public class CamMonitorControl : _DCamMonitor, IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, _DCamMonitorEvents> _sinks = new Dictionary<int, _DCamMonitorEvents>();
        private int _nextCookie = 1;
        private string _ip;

        public int AdvisedCount { get { return _sinks.Count; } }

        public void Fire(Action<_DCamMonitorEvents> raise)
        {
            foreach (var sink in new List<_DCamMonitorEvents>(_sinks.Values))
                raise(sink);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_DCamMonitorEvents).GUID)
                throw new COMException("CONNECT_E_NOCONNECTION", unchecked((int)0x80040200));
            ppCP = this;
        }

        /// <summary>
        /// Enumerating connection points here, or connections on the next member, throws
        /// NotImplementedException in this stub, whereas COM's IConnectionPointContainer and
        /// IConnectionPoint contracts have these calls hand back an enumerator.
        /// </summary>
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
        public void GetConnectionInterface(out Guid pIID) { pIID = typeof(_DCamMonitorEvents).GUID; }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
        public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = _nextCookie++;
            _sinks.Add(pdwCookie, (_DCamMonitorEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            _sinks.Remove(dwCookie);
        }

        public int OverlayMode { get; set; }
        public int CamMenuOptions { get; set; }
        public int CamButtonsOptions { get; set; }
        public int MainPanelOptions { get; set; }
        public int CamMenuProcessingOptions { get; set; }

        public void Connect(string ip, string login, string password, string arch_password, int param)
        {
            _ip = ip;
            Fire(s => s.OnConnectStateChanged(1));
        }

        public int IsConnected() { return _ip == null ? 0 : 1; }
        public int SendRawMessage(string msg) { Fire(s => s.OnMsgReceive(msg)); return 0; }
        public int DoReactMonitor(string react_string) { return 0; }
        public int ShowCam(int cam_id, int compress, int show) { return 0; }
        public int Disconnect() { _ip = null; Fire(s => s.OnConnectStateChanged(0)); return 0; }
        public int RemoveAllCams() { return 0; }
        public string GetCurIP() { return _ip; }
        public void SetCallBackOptions(int cam_id, int options) { }
        public int SendRawMessageEx(string type, string id, string action, string paramsFormat, ref object @params) { return 0; }
        public int GetCamProcessing(int cam, int property, int value) { return 0; }
        public int SetCamProcessing(int cam, int property, int value) { return 0; }
        public int SetCamSize(int cam, int w, int h) { return 0; }
        public void AboutBox() { }
    }
}
