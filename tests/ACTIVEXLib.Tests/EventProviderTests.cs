/*
 * Checks that handlers attached through the event provider wrapped around a CamMonitorControl get
 * the control's events with their arguments. It also checks that values a handler assigns to ref
 * parameters reach the caller, and that removing handlers ends delivery and leaves the control
 * with no advised sinks.
 */
using System;
using ACTIVEXLib;
using Xunit;

namespace ACTIVEXLib.Tests
{
    public class EventProviderTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own control and starts
        /// with no handlers advised on it.
        /// </summary>
        private readonly CamMonitorControl.CamMonitorControl _control = new CamMonitorControl.CamMonitorControl();
        private readonly _DCamMonitorEvents_Event _events;

        public EventProviderTests()
        {
            _events = new _DCamMonitorEvents_EventProvider(_control);
        }

        [Fact]
        public void EventReachesHandlerWithArguments()
        {
            string received = null;
            _events.OnMsgReceive += msg => received = msg;
            int? cam = null, action = null;
            _events.OnCamListChange += (c, a) => { cam = c; action = a; };

            _control.SendRawMessage("hello");
            _control.Fire(s => s.OnCamListChange(3, 7));

            Assert.Equal("hello", received);
            Assert.Equal(3, cam);
            Assert.Equal(7, action);
        }

        [Fact]
        public void RefFrameSetByHandlerComesBackToControl()
        {
            // Each handler assigns its ref parameter, and the asserts expect that value in the
            // local passed by ref to Fire. So the provider must pass the ref through to the
            // handler, not a copy.
            _events.OnVideoFrame += (int cam_id, DateTime date, int fraction, ref object f) => f = "replaced";
            _events.OnMsgReceiveEx += (string type, string id, string action, string format, ref object p) => p = type + id;

            object frame = "original";
            _control.Fire(s => s.OnVideoFrame(1, DateTime.Now, 0, ref frame));
            object @params = null;
            _control.Fire(s => s.OnMsgReceiveEx("cam", "5", "on", "", ref @params));

            Assert.Equal("replaced", frame);
            Assert.Equal("cam5", @params);
        }

        [Fact]
        public void RemovedHandlerIsNoLongerCalled()
        {
            int kept = 0, removed = 0;
            _DCamMonitorEvents_OnConnectStateChangedEventHandler keptHandler = state => kept++;
            _DCamMonitorEvents_OnConnectStateChangedEventHandler removedHandler = state => removed++;
            _events.OnConnectStateChanged += keptHandler;
            _events.OnConnectStateChanged += removedHandler;

            // With only keptHandler left, the state change that Connect raises is counted once in
            // kept. Removing keptHandler before Disconnect means any later state change reaches no
            // one, so kept stays at 1.
            _events.OnConnectStateChanged -= removedHandler;
            // Neither null nor a handler never added unadvises the other event's sink.
            _events.OnMsgReceive -= null;
            _events.OnMsgReceive -= msg => { };
            _control.Connect("127.0.0.1", "", "", "", 0);
            _events.OnConnectStateChanged -= keptHandler;
            _control.Disconnect();

            Assert.Equal(1, kept);
            Assert.Equal(0, removed);
            // Zero advised sinks at the end expects the last removal on an event to unadvise its
            // sink.
            Assert.Equal(0, _control.AdvisedCount);
        }
    }
}
