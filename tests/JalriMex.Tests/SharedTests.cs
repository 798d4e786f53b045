/*
 * Tests shared client-side helpers: the per-type config registry, the command handler map, the
 * debouncing ReduceTimer, the TaskRunner with its ProgressForm, the wizard frame with its page
 * hooks, and the error log written through the exception handler. The static constructor registers
 * a DialogService once in the presentation service container. The TaskRunner test runs on its own
 * UI thread and removes its event handlers and restores AutoInstall at the end, so that the shared
 * singletons are left as they were found.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalriMex.Presentation;
using JalriMex.Shared;
using JalriMex.Shared.ConfigManage;
using JalriMex.Shared.MenuManage;
using JalriMex.Shared.MessageManage;
using JalriMex.Shared.WizardFramework;
using Xunit;

namespace JalriMex.Tests
{
    public class SharedTests
    {
        /// <summary>
        /// A private type used as the registry key, so that no other test's registration can
        /// collide with it.
        /// </summary>
        class Setting { }

        static SharedTests()
        {
            PresentationServiceContainer.AddService(new DialogService());
        }

        [Fact]
        public void ConfigServiceKeepsTheFirstServiceAddedForEachType()
        {
            Setting first = new Setting();
            ConfigService.Instance.AddConfigService(typeof(Setting), first);
            // The second registration for the same type is ignored, so the first instance stays in
            // place.
            ConfigService.Instance.AddConfigService(typeof(Setting), new Setting());

            Assert.Same(first, ConfigService.GetConfigService<Setting>());
            // A type that was never registered gives null, not an exception.
            Assert.Null(ConfigService.GetConfigService<IFileConfig>());
        }

        [Fact]
        public void CommandMapRunsAndUpdatesOnlyRegisteredCommands()
        {
            Guid menu = Guid.NewGuid();
            CommandID open = new CommandID(menu, 1);
            int opened = 0;
            // The invoke handler counts the run and returns true. The update handler disables the
            // command.
            CommandHandlerMap map = new CommandHandlerMap(new CommandHandlerInfo(open,
                c => { opened++; return true; }, c => { c.Enabled = false; return true; }));
            MenuCommand command = new MenuCommand(delegate { }, open);

            Assert.True(map.Invoke(command));
            Assert.True(map.UpdateCommand(command));
            Assert.False(command.Enabled);
            // A command with the same menu Guid but id 2 has no handler, so Invoke returns false.
            Assert.False(map.Invoke(new MenuCommand(delegate { }, new CommandID(menu, 2))));
            // A new CommandHandlerInfo with null handlers removes the entry, so removal is matched
            // by CommandID.
            map.RemoveHandler(new CommandHandlerInfo(open, null, null));
            Assert.False(map.Invoke(command));
            // The count stays at 1, which shows that the invoke after removal ran nothing.
            Assert.Equal(1, opened);
        }

        [Fact]
        public void ReduceTimerRunsTheLastCallOnceAndForcesItAfterMaxReduce()
        {
            ConcurrentQueue<string> fired = new ConcurrentQueue<string>();
            for (int i = 0; i < 5; i++)
            {
                // Five calls under one key within 300 ms keep putting the run off, so only the
                // last value, "quiet4", is run, and only once.
                ReduceTimer.Start(typeof(SharedTests), "quiet", 300, (Action<string>)fired.Enqueue, "quiet" + i);
            }
            // dueTime 1 min: only the fourth call (maxReduce 3) can make it run now.
            for (int i = 0; i < 4; i++)
            {
                ReduceTimer.Start(typeof(SharedTests), "busy", 60000, 3, (Action<string>)fired.Enqueue, "busy" + i);
            }

            // The wait ends when both keys have fired. The extra half second catches any late
            // duplicate run, and the sort makes the check independent of which thread fired first.
            Assert.True(SpinWait.SpinUntil(() => fired.Count == 2, 5000));
            Thread.Sleep(500);
            Assert.Equal(new[] { "busy3", "quiet4" }, fired.OrderBy(s => s));
        }

        [Fact]
        public void TaskRunnerShowsProgressAndMessagesCancelsAndKeepsTheError()
        {
            // The runner is a shared singleton, so every handler added here is removed again
            // before the assertions.
            TaskRunner runner = TaskRunner.TaskRunnerInstance;
            List<string> reported = new List<string>();
            int progress = 0;
            string shown = null;
            bool cancelled = false;
            Exception error = null;
            object result = null;
            EventHandler<RunWorkerCompletedEventArgs> onCompleted = (s, e) => result = e.Result;
            Action<string> onMessage = reported.Add;
            runner.MessageReported += onMessage;
            Thread ui = new Thread(() =>
            {
                // Mono posts every WinForms context to the process's first UI thread, which other
                // tests own; without one the run ends on the thread pool and closes its form by Invoke.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                // Inside the action, the open ProgressForm is found and reported to. It is then
                // read and its cancel button clicked through Invoke on the form's thread, and
                // IsCancelPending is expected to turn true within five seconds.
                runner.RunAction(() =>
                {
                    ProgressForm form = Application.OpenForms.OfType<ProgressForm>().Single();
                    runner.ReportProgress(this, 30, 60);
                    runner.ReportMessage(this, "第一步完成");
                    form.Invoke(new Action(() =>
                    {
                        progress = form.Progress;
                        shown = form.Controls["messageBox"].Text;
                        ((Button)form.Controls["cancelButton"]).PerformClick();
                    }));
                    cancelled = SpinWait.SpinUntil(() => runner.IsCancelPending, 5000);
                }, true, true);
                // The thrown exception does not escape RunAction. The thread goes on, and the
                // exception is read back from LastError.
                runner.RunAction(() => { throw new InvalidOperationException("失败"); }, false, true);
                error = runner.LastError;
                runner.RunWorkerCompleted += onCompleted;
                // The completed handler is attached just before this run, so the Result it records
                // comes from this function: 21 * 2 = 42.
                runner.RunFunction(x => (int)x * 2, 21, false, true);
            });
            ui.IsBackground = true;
            ui.Start();
            // The thread is a background thread, so a hung run cannot keep the process alive.
            // After 30 seconds, ended is false and the later assertion fails.
            bool ended = ui.Join(TimeSpan.FromSeconds(30));
            runner.MessageReported -= onMessage;
            Assert.True(SpinWait.SpinUntil(() => result != null, 5000));
            runner.RunWorkerCompleted -= onCompleted;
            // AutoInstall is static, so it is restored for the tests that run after this one.
            WindowsFormsSynchronizationContext.AutoInstall = true;

            Assert.True(ended);
            Assert.Equal(30, progress);
            Assert.Equal("第一步完成", shown.Trim());
            Assert.Equal(new[] { "第一步完成" }, reported);
            Assert.True(cancelled);
            Assert.Equal("失败", error.Message);
            Assert.Equal(42, result);
            // No ProgressForm may stay open once all three runs have ended.
            Assert.Empty(Application.OpenForms.OfType<ProgressForm>());
        }

        /// <summary>
        /// Logs each wizard hook as "name event". Stay cancels leaving the page, CanGoOn answers
        /// NextCanBeEnabled, and OnCancel comes from ICancelablePage.
        /// </summary>
        class RecordingPage : WizardPage, ICancelablePage
        {
            List<string> log;
            public bool Stay;
            public bool CanGoOn = true;

            public RecordingPage(WizardFrameForm wizard, string name, List<string> log) : base(wizard)
            {
                Name = PageTitle = name;
                this.log = log;
            }

            public override void OnInitializeWizardPage() { log.Add(Name + " init"); }
            public override void OnEnterWizardPage() { log.Add(Name + " enter"); }
            public override void OnLeaveWizardPage(CancelEventArgs e, bool isForward)
            {
                log.Add(Name + (isForward ? " leave>" : " leave<"));
                e.Cancel = Stay;
            }
            public override void OnWizardClosing(CancelEventArgs e) { log.Add(Name + " closing"); }
            public override bool NextCanBeEnabled() { return CanGoOn; }
            public void OnCancel() { log.Add(Name + " cancel"); }
        }

        [Fact]
        public void WizardWalksTheNextChainAndCallsThePageHooks()
        {
            List<string> log = new List<string>();
            WizardFrameForm wizard = new WizardFrameForm();
            RecordingPage first = new RecordingPage(wizard, "p1", log);
            RecordingPage second = new RecordingPage(wizard, "p2", log);
            first.Next = second;
            wizard.FirstPage = first;
            // The buttons are found by name, searching all child controls.
            Func<string, Button> button = name => (Button)wizard.Controls.Find(name, true)[0];
            // One digit per button, in the order Back, Next, Finish. For example, "010" on the
            // first page means only Next is enabled.
            Func<string> enabled = () => string.Concat(new[] { "backButton", "nextButton", "finishButton" }
                .Select(name => button(name).Enabled ? "1" : "0"));

            wizard.Show();
            Assert.Equal("010", enabled());
            first.CanGoOn = false;
            wizard.UpdateButtons();
            // With NextCanBeEnabled returning false, Next is disabled as well, giving "000".
            Assert.Equal("000", enabled());
            first.CanGoOn = true;
            wizard.UpdateButtons();
            button("nextButton").PerformClick();
            // On p2, which has no Next page, Back and Finish are enabled and Next is not, giving
            // "101".
            Assert.Equal("101", enabled());
            second.Stay = true;
            // Stay cancels the first Back, so "p2 leave<" is logged twice. Returning to p1 then
            // logs "enter" without a second "init".
            button("backButton").PerformClick();
            second.Stay = false;
            button("backButton").PerformClick();
            button("nextButton").PerformClick();
            // Finish calls OnWizardClosing on both pages, p1 then p2, then closes the form with
            // OK, and it ends up disposed.
            button("finishButton").PerformClick();

            Assert.Equal(new[] { "p1 init", "p1 enter", "p1 leave>", "p2 init", "p2 enter", "p2 leave<", "p2 leave<",
                "p1 enter", "p1 leave>", "p2 enter", "p2 leave>", "p1 closing", "p2 closing" }, log);
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            Assert.True(wizard.IsDisposed);

            log.Clear();
            // A page built with a null wizard is attached through FirstPage. Cancel calls OnCancel
            // before closing and leaves DialogResult as Cancel.
            wizard = new WizardFrameForm { FirstPage = new RecordingPage(null, "p3", log) };
            wizard.Show();
            ((Button)wizard.Controls.Find("cancelButton", true)[0]).PerformClick();
            Assert.Equal(new[] { "p3 init", "p3 enter", "p3 cancel", "p3 closing" }, log);
            Assert.Equal(DialogResult.Cancel, wizard.DialogResult);
        }

        [Fact]
        public void ExceptionHandlerWritesTheErrorLogThroughThePublisher()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt");
            // Flushing before the delete means earlier tests' pending entries do not end up in the
            // file this test reads.
            FileLogListener.ErrorListener.WriteLog();
            File.Delete(file);

            ExceptionHandler.HandleError(new InvalidOperationException("外层", new Exception("内层")));
            ExceptionHandler.LogError("只有消息");
            FileLogListener.ErrorListener.WriteLog();

            string text = File.ReadAllText(file);
            // "\\n" in the C# literal is a backslash followed by n. The entry joins the type, the
            // message and the trace with those two characters, not with line breaks.
            Assert.Contains("System.InvalidOperationException\\n外层\\nStack Trace:", text);
            Assert.Contains("System.InvalidOperationException: 外层 ---> System.Exception: 内层", text);
            // A message-only entry is written with an "Error:" prefix and ends in a real line
            // break.
            Assert.Contains("Error:只有消息:" + Environment.NewLine, text);
        }
    }
}
