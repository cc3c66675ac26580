/*
 * Exercises the collection layer without the UI. AssessHelper.NetAssessConnectionOperation logs
 * into a device, runs its commands, reports progress and live output through two callbacks, and
 * writes a log into the workspace named by m_fileName. Further tests check the slot command lists
 * used by the mgmt and serial checks. Another test appends to a file while it is being read, to
 * show that FileHelper keeps every chunk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using ZenveLin.NetDetect.Core;

namespace ZenveLin.Tests
{
    [Collection(ProgramRun.Name)]
    public class DeviceSessionTests
    {
        /// <summary>
        /// Collects one collection's result state, device record and the text of both callbacks.
        /// </summary>
        class Run
        {
            public NetAssessState State;
            public BatchdataInfo Data;
            public List<string> Progress = new List<string>();
            public List<string> Live = new List<string>();
            /// <summary>
            /// Reads the log only after the collection has set m_fileName, using the program's
            /// encoding.
            /// </summary>
            public string Log => File.ReadAllText(Path.Combine(TestHelper.AppPath, "workspace", Data.m_fileName), EncodingHelper.GetEncoding());
        }

        static Run Collect(string port, string devType, string user = "admin", string password = "admin", string enable = "")
        {
            var run = new Run { Data = new BatchdataInfo { m_ipAddress = "127.0.0.1", m_port = port, m_devType = devType, m_userName = user, m_password = password, m_enablePwd = enable } };
            // The callbacks may run on other threads, so each adds under lock(run). Progress
            // records obj[0]/obj[1], and the test below expects 5/1 to 5/5. Live records
            // address:port:text.
            run.State = new AssessHelper().NetAssessConnectionOperation(run.Data,
                obj => { lock (run) run.Progress.Add(obj[0] + "/" + obj[1]); },
                obj => { lock (run) run.Live.Add(obj[0] + ":" + obj[1] + ":" + obj[2]); }, "");
            return run;
        }

        /// <summary>
        /// A session appends each chunk to its log while the log is read (IsEndCollection waits for
        /// the last commands in it): no chunk is lost.
        /// </summary>
        [Fact]
        public void LogReadWhileWrittenKeepsEveryChunk()
        {
            string log = Path.Combine(TestHelper.NewFolder(), "session.txt");
            FileHelper.WriteFile(log, false, "");
            bool writing = true;
            // A second thread keeps reading the file until the writer loop is done, so reads and
            // appends overlap.
            var reader = new System.Threading.Thread(() => { while (writing) FileHelper.ReadFileString(log); });
            reader.Start();
            for (int i = 0; i < 500; i++) FileHelper.WriteFile(log, true, i + ";");
            writing = false;
            reader.Join();
            // All 500 chunks, each ending in ';', must be in the file; RemoveEmptyEntries drops
            // the empty piece after the last ';'.
            Assert.Equal(500, FileHelper.ReadFileString(log).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        /// <summary>
        /// A slot of device 2 in the chassis listing adds device 2's debug step to the mgmt and
        /// serial checks of a high-end switch.
        /// </summary>
        [Fact]
        public void SlotOfTheSecondDeviceAddsItsDebugStep()
        {
            // The second entry begins with 2, which is the device 2 slot.
            var slots = new List<string> { "1/1/M18000-40GX16GT-CF", "2/3/M18000-40GX16GT-CF" };

            Assert.Contains("debug-ssa 31", DutInfoHepler.mgmtGetSlotCmdList(slots, false));
            Assert.Contains(DutInfoHepler.comGetSlotCmdList(slots, false), cmd => cmd.cmd == "debug-ssa 31");
            // With only the first entry there is no device 2 slot, so no debug-ssa 31.
            Assert.DoesNotContain("debug-ssa 31", DutInfoHepler.mgmtGetSlotCmdList(slots.GetRange(0, 1), false));
        }

        [Fact]
        public void TelnetWritesTheRuleCommandsAnswersToTheLog()
        {
            // The device asks for an enable password, which is passed as m_enablePwd.
            var device = TestHelper.StartDevice("--enable", "en-pw");
            try
            {
                var run = Collect("Telnet(23)", DevType.str_low, enable: "en-pw");

                Assert.Equal(NetAssessState.Success, run.State);
                Assert.Contains("11.0(5)B9", run.Log);
                Assert.Contains("hostname Core-SW", run.Log);
                Assert.Contains("CPU utilization in five seconds", run.Log);
                Assert.Equal(new[] { "5/1", "5/2", "5/3", "5/4", "5/5" }, run.Progress);
                Assert.Contains(run.Live, text => text.StartsWith("127.0.0.1:23:") && text.Contains("Syslog logging"));
                // The collection sets the log name itself, as address_port_ followed by more text.
                Assert.StartsWith("127.0.0.1_23_", run.Data.m_fileName);
            }
            finally { device.Kill(); }
        }

        [Fact]
        public void WrongPasswordIsARefusedLoginAndNoDeviceIsAConnectionFailure()
        {
            var device = TestHelper.StartDevice("--password", "right-pw");
            try
            {
                Assert.Equal(NetAssessState.UsernameorPasswordCheckFail, Collect("Telnet(23)", DevType.str_low, password: "wrong-pw").State);
            }
            finally { device.Kill(); }
            // Waits until the killed device has exited, so the next Telnet login finds nothing
            // listening and fails to connect.
            device.WaitForExit();
            Assert.Equal(NetAssessState.ConnectionFail, Collect("Telnet(23)", DevType.str_low).State);
            // This needs an SSH server that refuses the wrong password.
            Assert.Equal(NetAssessState.UsernameorPasswordCheckFail, Collect("SSH(22)", DevType.str_router, "device", "wrong-pw").State);
        }
    }
}
