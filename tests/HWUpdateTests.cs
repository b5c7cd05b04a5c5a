using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using gdGCS;
using gdGCS.GDMavlink;
using Xunit;

namespace HWUpdatePlugin.Tests
{
    /// <summary>
    /// Drives the plug-in as the example host does: MainView on its own message loop, HWUpdate.Run(),
    /// the stand-in UAV as MainView.MavConnection and the stand-in board at PX4_BOARD_PORT.
    /// </summary>
    public class HWUpdateTests
    {
        /// <summary>
        /// Created once when the class is first used; every test shares this window and its loop.
        /// </summary>
        static readonly MainView view = StartHost();
        static readonly string here = AppDomain.CurrentDomain.BaseDirectory;

        static MainView StartHost()
        {
            // BeginInvoke needs the window's handle, which exists once Shown has fired, so the
            // test thread waits for it.
            var shown = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                MainView.GetInstance().Shown += (s, e) => shown.Set();
                Application.Run(MainView.GetInstance());
            });
            // A background thread lets the test process exit without the window being closed.
            thread.IsBackground = true;
            // Windows Forms needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.Wait();
            return MainView.GetInstance();
        }

        /// <summary>
        /// Runs the body on the window's thread; a dialog that it opens is answered by answer.
        /// Gives the title of the last dialog answered.
        /// </summary>
        static string OnUi(Func<Task> body, Action<Form> answer = null)
        {
            string dialogTitle = null;
            var done = new TaskCompletionSource<bool>();
            // The async body starts on the window's thread, and its awaits resume there through
            // the Forms synchronization context.
            view.BeginInvoke(new Action(async () =>
            {
                // A Forms timer ticks on the window's thread, also while a modal dialog pumps its
                // own loop, so it can see and answer that dialog. It checks every 100 ms and keeps
                // the title of the last dialog it answered.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != view && f.Visible);
                    if (dialog != null && answer != null)
                    {
                        dialogTitle = dialog.Text;
                        answer(dialog);
                    }
                };
                timer.Start();
                try
                {
                    await body();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    // The body's exception reaches the test thread, where Wait rethrows it inside
                    // an AggregateException.
                    done.SetException(ex);
                }
                timer.Dispose();
            }));
            // Only the test thread blocks here; the window's thread keeps pumping messages.
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(60)), "timed out");
            return dialogTitle;
        }

        static object Call(Control window, string method, params object[] args)
        {
            // Finds a non-public instance method by name alone, so the name must be unique on the
            // window's type.
            return window.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, args);
        }

        static object Field(Control window, string name)
        {
            return window.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        static string Log(Control window)
        {
            return Field(window, "StatusLog").ToString();
        }

        static string TempFile(string text)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Docks a new window through the plug-in, as the host's menu item does.
        /// </summary>
        static Control OpenWindow()
        {
            var before = view.Controls.Cast<Control>().ToList();
            OnUi(() =>
            {
                new HWUpdate().Run();
                return Task.FromResult(0);
            });
            // Exactly one control must have been added by Run, or Single throws.
            return view.Controls.Cast<Control>().Single(c => !before.Contains(c));
        }

        static MAVConnection Connect(string uavParams)
        {
            // The constructor already reads every parameter of the file into ParamList.
            return MainView.MavConnection = new MAVConnection(uavParams);
        }

        /// <summary>
        /// Uploads a parameter file in a new window, answering the confirmation with the given button.
        /// </summary>
        static string UploadParams(string fileText, bool yes)
        {
            var window = OpenWindow();
            var file = TempFile(fileText);
            // uploadParameterFile gives a Task that OnUi awaits; the confirmation is answered
            // through the dialog's AcceptButton (Yes) or CancelButton (No).
            OnUi(() => (Task)Call(window, "uploadParameterFile", file),
                dialog => (yes ? dialog.AcceptButton : dialog.CancelButton).PerformClick());
            return Log(window);
        }

        static bool PX4Update(Control window)
        {
            // Runs synchronously on the test thread, and its bool result tells whether a board was
            // found.
            return (bool)Call(window, "PX4Update", Path.Combine(here, "fmu.px4"));
        }

        [Fact]
        public void RunDocksTheWindowInMainView()
        {
            var window = OpenWindow();

            Assert.Equal("HWUpdateUI", window.GetType().Name);
            Assert.Equal(DockStyle.Fill, window.Dock);
        }

        [Fact]
        public void UploadingParametersWritesTheDifferingValues()
        {
            var uav = Connect(Path.Combine(here, "uav.params"));

            var log = UploadParams("1\t1\tMPC_XY_VEL_MAX\t10.5\t9\n1\t1\tBAT1_N_CELLS\t6\t6\n1\t1\tMIS_TAKEOFF_ALT\t2.5\t9\n", true);

            Assert.Equal(10.5, uav.ParamList["MPC_XY_VEL_MAX"].Value);
            Assert.Equal(6, uav.ParamList["BAT1_N_CELLS"].Value);
            Assert.Contains("Upload finished: 2 parameters written and confirmed by the UAV. Please reboot.", log);
        }

        [Fact]
        public void UploadingFirmwareFlashesTheBoardOnce()
        {
            var window = OpenWindow();

            Assert.True(PX4Update(window));
            Assert.EndsWith("Firmware update successful. Please replug battery." + Environment.NewLine, Log(window));
            Assert.True(PX4Update(window));
            Assert.EndsWith("No need to upload. Already on the board." + Environment.NewLine, Log(window));

            // Through the button, Close stays off until the upload in the background has ended.
            MainView.MavConnection = null;
            var close = (Control)Field(window, "BTN_Close");
            OnUi(() =>
            {
                Call(window, "BTN_FirmwareUpload_Click", null, EventArgs.Empty);
                return Task.FromResult(0);
            }, dialog =>
            {
                // The dialog's one editable combo box takes the file name.
                dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.Combine(here, "fmu.px4");
                dialog.AcceptButton.PerformClick();
            });
            // Checked as soon as the click handler returns, while the upload still runs in the
            // background; SpinUntil then polls for up to 30 s.
            Assert.False(close.Enabled);
            Assert.True(SpinWait.SpinUntil(() => close.Enabled, TimeSpan.FromSeconds(30)));
            Assert.EndsWith("No need to upload. Already on the board." + Environment.NewLine, Log(window));
        }

        [Fact]
        public void CloseTakesTheWindowOutAndCancelsTheRead()
        {
            var window = OpenWindow();
            // Taken before Close so the assertion checks the source the window was using.
            var read = (CancellationTokenSource)Field(window, "cts");

            OnUi(() =>
            {
                Call(window, "BTN_Close_Click", null, EventArgs.Empty);
                return Task.FromResult(0);
            });

            Assert.DoesNotContain(window, view.Controls.Cast<Control>());
            Assert.True(read.IsCancellationRequested);
        }

        [Fact]
        public void ParameterFileSkipsBadLinesAndReadsDecimalPoints()
        {
            var window = OpenWindow();
            // COMMENTED starts with '#', SHORT has four fields and BAD has no number for a value.
            // DUP appears twice and keeps its later 2.5. That leaves the keys DUP and LAST.
            var file = TempFile("#1 1 COMMENTED 1 9\n1 1 SHORT 1\n1 1 BAD 1.2.3 9\n1 1 DUP 1 9\n1 1 DUP 2.5 9\n1 1 LAST 0.25 9\n");
            var culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so reading "0.25" with the current
            // culture would not give 0.25.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var values = (IDictionary)Call(window, "loadParamFile", file);

                Assert.Equal(new[] { "DUP", "LAST" }, values.Keys.Cast<string>().OrderBy(k => k));
                // The test does not name the value type, so Value is read by reflection.
                Func<string, object> value = name => values[name].GetType().GetProperty("Value").GetValue(values[name]);
                Assert.Equal(2.5, value("DUP"));
                Assert.Equal(0.25, value("LAST"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NearValuesCountAsEqual()
        {
            // BIG differs by 0.001 in 100000, and SMALL by 0.00005 in 0.5. The log must count both
            // as already equal, so no confirmation is shown.
            Connect(TempFile("1 1 BIG 100000 9\n1 1 SMALL 0.5 9\n"));

            var log = UploadParams("1 1 BIG 100000.001 9\n1 1 SMALL 0.50005 9\n", false);

            Assert.Contains("2 parameters of the file already have this value on the UAV.", log);
            Assert.Contains("Nothing to upload: the UAV already has all values of the file.", log);
        }

        [Fact]
        public void ValuesTheUavDoesNotConfirmAreListed()
        {
            var uav = Connect(TempFile("1 1 MODE 0 6\n"));

            var log = UploadParams("1 1 MODE 3.7 6\n1 1 MISSING 1 9\n", true);

            Assert.Equal(3, uav.ParamList["MODE"].Value);
            Assert.Contains("Upload finished with errors: 0 parameters written and confirmed, 2 not updated:", log);
            Assert.Contains("MODE: the UAV did not take it (it reports 3, the file has 3.7)", log);
            Assert.Contains("MISSING: no answer from the UAV", log);
        }

        [Fact]
        public void AnsweringNoWritesNothing()
        {
            var uav = Connect(TempFile("1 1 SPEED 12 9\n"));

            // No is answered, so SPEED keeps the 12 the UAV started with.
            var log = UploadParams("1 1 SPEED 10 9\n", false);

            Assert.Equal(12, uav.ParamList["SPEED"].Value);
            Assert.Contains("Upload cancelled, nothing written.", log);
        }

        [Fact]
        public void ParametersNeedAUavAndFirmwareABoard()
        {
            var window = OpenWindow();
            MainView.MavConnection = null;

            // With no link, a dialog titled "Connection error." opens and is closed, and no reader
            // is created.
            var title = OnUi(() =>
            {
                Call(window, "BTN_ParameterUpload_Click", null, EventArgs.Empty);
                return Task.FromResult(0);
            }, dialog => dialog.Close());

            Assert.Equal("Connection error.", title);
            Assert.Null(Field(window, "reader"));

            var port = Environment.GetEnvironmentVariable("PX4_BOARD_PORT");
            // An empty PX4_BOARD_PORT makes GetPresent list no device, so PX4Update finds no
            // board. The variable is restored afterwards because the other tests need it.
            Environment.SetEnvironmentVariable("PX4_BOARD_PORT", null);
            try
            {
                Assert.False(PX4Update(window));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PX4_BOARD_PORT", port);
            }
        }
    }
}
