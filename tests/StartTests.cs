/*
 * Checks Program.Main, which uses two ini flags to decide whether the service window (no
 * arguments) or the management window (argument "中控管理") may open. The first test sets both flags
 * and expects Main to refuse each window. The second starts the real executable under mono and
 * waits for each mode's log marker. It then checks which flag each mode set and kills the process.
 * Both tests put the flags back to "false" at the end, so later starts are not refused.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using 金回中控服务系统;
using 金回中控服务系统.src;

namespace Tests
{
    [Collection("stand-ins")]
    public class StartTests
    {
        private readonly IniService ini = new IniService();

        [Fact]
        public void MainRefusesAWindowThatIsAlreadyStarted()
        {
            // Program is looked up by name in the assembly that holds MainForm and called through
            // reflection.
            Type program = typeof(MainForm).Assembly.GetType("金回中控服务系统.Program");
            ini.IniWriteValue("金回中控服务系统", "中控服务是否已经启动", "true");
            ini.IniWriteValue("金回中控服务系统", "中控管理是否已经启动", "true");
            UI.Run(() =>
            {
                // An empty argument array takes the service path, and "中控管理" takes the management
                // path.
                UI.Call(program, "Main", (object)new string[0]);
                UI.Call(program, "Main", (object)new[] { "中控管理" });
                Assert.True(UI.Said("中控服务已经启动") && UI.Said("中控管理已经启动"));
            });
            ini.IniWriteValue("金回中控服务系统", "中控服务是否已经启动", "false");
            ini.IniWriteValue("金回中控服务系统", "中控管理是否已经启动", "false");
        }

        [Fact]
        public void MainOpensTheServiceOrTheManagementWindow()
        {
            Db.Reset();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "金回中控服务系统.exe");
            // Splitting on the marker gives one more piece than there are markers: two earlier
            // markers give 3 pieces. Waiting for a larger count means only a start from this run
            // counts, not old log lines.
            int started = ProgramLog.Text("中控服务").Split(new[] { "TCP的90端口服务已启动" }, StringSplitOptions.None).Length;
            // The path is quoted so mono gets it as one argument even if it holds spaces.
            using (Process service = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false }))
            {
                UI.Until(() => ProgramLog.Text("中控服务").Split(new[] { "TCP的90端口服务已启动" }, StringSplitOptions.None).Length > started, 30, "the service started");
                Assert.Equal("true", ini.IniReadValue("金回中控服务系统", "中控服务是否已经启动"));
                // Starting the service sets only its own flag.
                Assert.Equal("false", ini.IniReadValue("金回中控服务系统", "中控管理是否已经启动"));
                service.Kill();
                // Waiting for exit makes sure the service is gone before the management window is
                // started.
                service.WaitForExit();
            }
            int waiting = ProgramLog.Text("中控状态管理").Split(new[] { "等待广播" }, StringSplitOptions.None).Length;
            using (Process management = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 中控管理") { UseShellExecute = false }))
            {
                UI.Until(() => ProgramLog.Text("中控状态管理").Split(new[] { "等待广播" }, StringSplitOptions.None).Length > waiting, 30, "the management window listens");
                Assert.Equal("true", ini.IniReadValue("金回中控服务系统", "中控管理是否已经启动"));
                management.Kill();
                management.WaitForExit();
            }
            // The killed processes leave their flags at "true", so both are reset here.
            ini.IniWriteValue("金回中控服务系统", "中控服务是否已经启动", "false");
            ini.IniWriteValue("金回中控服务系统", "中控管理是否已经启动", "false");
        }
    }
}
