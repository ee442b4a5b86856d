/*
 * Blocks the calling thread until a process with a given name has appeared and then gone away. It
 * works by polling the process list and logging each step.
 */
using System.Diagnostics;
using System.Threading;

namespace Setup
{
    class ProcessController
    {
        private string _procName { get; set; }

        public ProcessController(string procName, string procPath)
        {
            // The name is matched with GetProcessesByName, which expects it without the .exe
            // extension.
            _procName = procName;
        }

        public void WaitForExit()
        {
            var processes = Process.GetProcessesByName(_procName);
            Program.Logger.Info("Wait for starting process " + _procName);

            int i = 0;
            // First phase: up to 50 polls 100 ms apart, about 5 seconds, waiting for exactly one
            // matching process. Zero matches, or two or more, keep it polling.
            while (processes.Length != 1 && i < 50)
            {
                Thread.Sleep(100);
                Program.Logger.Info("process wait : sleep " + i);
                processes = Process.GetProcessesByName(_procName);
                i++;
            }
            if (processes.Length == 1)
            {
                Program.Logger.Info("Waiting process started: " + _procName);
                int wtm = 0;
                // Second phase: polls once a second while exactly one instance exists. It ends
                // when the count becomes zero or more than one, or after 50000 polls, about 13.9
                // hours.
                while (processes.Length == 1)
                {
                    Thread.Sleep(1000);
                    Program.Logger.Info("process wait : " + processes.Length);
                    processes = Process.GetProcessesByName(_procName);
                    wtm++;
                    if (wtm >= 50000)
                        break;
                }
            }
            else
                Program.Logger.Info("Waiting process not started: " + _procName);

            return;
        }

    }
}
