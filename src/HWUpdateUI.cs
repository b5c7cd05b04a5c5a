/*
 * Hosts a docked window that flashes PX4 firmware over serial and uploads parameter files to the
 * connected vehicle. Firmware: the button picks a file and runs PX4Update on a worker thread,
 * which asks each matching port to reboot into its bootloader, waits for ports to reappear, and
 * uploads through PX4_Uploader. Parameters: the button starts a background read of the vehicle's
 * values, diffs the file against them, writes differing or unknown entries after a confirmation,
 * then polls until the vehicle reports them. Both paths log through updateProgress into a locked
 * StringBuilder, which a one-second timer copies into the text box.
 */
using gdGCS;
using gdGCS.Forms.Dialogs;
using gdGCS.GDMavlink;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DarkUI.Docking;
using DarkUI.Forms;
using Firmware;

namespace HWUpdatePlugin
{
    internal class HWUpdateUI : DarkUI.Docking.DarkDocument
    {
        /// <summary>
        /// Created on the first parameter upload and reused by later ones; only ReadAllParams is
        /// called on it.
        /// </summary>
        readAllParams reader;
        /// <summary>
        /// Seconds the confirmation loop keeps waiting after the last newly confirmed parameter
        /// before giving up on the rest.
        /// </summary>
        const int NoConfirmationWaitS = 10;
        /// <summary>
        /// Written by worker threads through updateProgress and read by the timer thread, so
        /// appending and copying both lock on it.
        /// </summary>
        StringBuilder StatusLog;
        System.Timers.Timer StatusUpdateTimer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ProgressBar progressStatus;
        private DarkUI.Controls.DarkButton BTN_ParameterUpload;
        private DarkUI.Controls.DarkButton BTN_FirmwareUpload;
        private System.Windows.Forms.Panel panel4;
        private DarkUI.Controls.DarkTextBox StatusLogBox;
        private DarkUI.Controls.DarkButton BTN_Close;
        /// <summary>
        /// Replaced by each parameter upload, so Close cancels whichever read is current.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();

        public HWUpdateUI()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the buttons whose Click events are
            // hooked here.
            HookEvents();
            StatusLog = new StringBuilder();
            // Elapsed fires every 1000 ms on a thread-pool thread, so the log box lags new
            // messages by up to a second; the Start call below turns the timer on even though
            // Enabled is false here.
            StatusUpdateTimer = new System.Timers.Timer()
            {
                Interval = 1000,
                Enabled = false
            };
            StatusUpdateTimer.Elapsed += StatusUpdateTimer_Elapsed;
            StatusUpdateTimer.Start();
        }

        private void HookEvents()
        {
            BTN_FirmwareUpload.Click += BTN_FirmwareUpload_Click;
            BTN_ParameterUpload.Click += BTN_ParameterUpload_Click;
            BTN_Close.Click += BTN_Close_Click;
        }

        private void BTN_Close_Click(object sender, EventArgs e)
        {
            // Stops the background parameter read started by the parameter upload button, and the
            // timer that copies the log.
            cts.Cancel();
            StatusUpdateTimer.Dispose();
            Close();
        }

        private async void BTN_ParameterUpload_Click(object sender, EventArgs e)
        {
            // Without a vehicle link nothing can be read or written, so the handler stops before
            // touching reader or cts.
            if (MainView.MavConnection == null)
            {
                DarkMessageBox.ShowError("UAV is not connected.", "Connection error.");
                return;
            }

            if (reader == null)
            {
                reader = new readAllParams();
            }

            // A fresh source is needed because a token cancelled by Close stays cancelled. The
            // read is not awaited, so the vehicle list can fill while the user picks a file.
            cts = new CancellationTokenSource();
            _ = Task.Run(() => reader.ReadAllParams(cts.Token,false));
            using (OpenFileDialog fd = new OpenFileDialog())
            {
                fd.Filter = "Parameter File|*.params";
                fd.ShowDialog();
                string file = fd.FileName;
                // Cancelling the dialog gives no existing file, so the handler ends without
                // changing the buttons.
                if (File.Exists(file))
                {
                    // Both buttons stay off until the upload ends; finally turns them back on even
                    // if it throws.
                    BTN_Close.Enabled = false;
                    BTN_ParameterUpload.Enabled = false;
                    try
                    {
                        await uploadParameterFile(file);
                    }
                    finally
                    {
                        BTN_Close.Enabled = true;
                        BTN_ParameterUpload.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// One usable row of the parameter file: the value as parsed and the MAVLink type number
        /// from its last column.
        /// </summary>
        struct ParamValue
        {
            public double Value { get; set; }
            public int Type { get; set; }
        }

        /// <summary>
        /// Works in four steps: load the file, keep entries the vehicle lacks or holds at another
        /// value, ask once and write them, then poll until the vehicle reports the new values.
        /// Example: a file of 50 entries, 47 of them matching, gives toWrite.Count 3 and logs that
        /// 47 parameters already have this value.
        /// </summary>
        private async Task uploadParameterFile(string file)
        {
            var connection = MainView.MavConnection;
            var toUpload = loadParamFile(file);
            updateProgress(100, $"Parameter file: {file} ({toUpload.Count} parameters)");

            var toWrite = new Dictionary<string, ParamValue>();
            foreach (var param in toUpload)
            {
                var vehicleParam = uavParam(connection, param.Key);
                if (vehicleParam == null)
                {
                    updateProgress(100, $"{param.Key,20}\tVehicle: unknown \tFile: {param.Value.Value,10:0.000}");
                    toWrite[param.Key] = param.Value; // probably not on this type of UAV; write it anyway
                }
                else if (!sameValue(param.Value.Value, vehicleParam.Value))
                {
                    updateProgress(100, $"{param.Key,20}\tVehicle: {vehicleParam.Value,10:0.000}\tFile: {param.Value.Value,10:0.000}");
                    toWrite[param.Key] = param.Value;
                }
            }
            updateProgress(100, $"{toUpload.Count - toWrite.Count} parameters of the file already have this value on the UAV.");

            var notUpdated = new List<string>(); // writes that the UAV did not confirm
            int uploaded = 0;
            // With nothing to write, uploaded stays 0 and notUpdated stays empty, which leads to
            // the nothing-to-upload message at the end.
            if (toWrite.Count > 0)
            {
                // the message box would vanish behind this window, so keep the dialog on top
                var question = new ConfirmationDialog("Firmware update wizard", $"Change {toWrite.Count} parameters. Upload?", "", "", 0, 0, null)
                {
                    TopMost = true,
                };
                // Any answer other than Yes returns before any write, leaving the vehicle
                // untouched.
                if (question.Result != System.Windows.Forms.DialogResult.Yes)
                {
                    updateProgress(100, "Upload cancelled, nothing written.");
                    return;
                }

                foreach (var param in toWrite)
                {
                    // Type numbers 1 to 8 are sent as an int, dropping any fraction (2.9 becomes
                    // 2); every other type number goes out as a double.
                    switch (param.Value.Type)
                    {
                        case 1: // MAV_PARAM_TYPE_UINT8
                        case 2: // MAV_PARAM_TYPE_INT8
                        case 3: // MAV_PARAM_TYPE_UINT16
                        case 4: // MAV_PARAM_TYPE_INT16
                        case 5: // MAV_PARAM_TYPE_UINT32
                        case 6: // MAV_PARAM_TYPE_INT32
                        case 7: // MAV_PARAM_TYPE_UINT64
                        case 8: // MAV_PARAM_TYPE_INT64
                            connection.SetParamEvenIfNotListed(param.Key, (int)param.Value.Value);
                            break;
                        default: // MAV_PARAM_TYPE_REAL32/REAL64 and anything unrecognised
                            connection.SetParamEvenIfNotListed(param.Key, param.Value.Value);
                            break;
                    }
                    updateProgress(100, "Uploading parameter: " + param.Key + " = " + param.Value.Value);
                }

                // Confirm the outcome: keep re-reading the written parameters and stop once
                // everything matches, or once the UAV has kept the same values for a while.
                updateProgress(100, "Waiting for the UAV to confirm the values...");
                // Each pass, 200 ms apart, removes every name whose reported value now matches,
                // and any removal restarts the 10 s wait. Example: three writes with two confirmed
                // at 0.4 s and the third never end the loop just over 10.4 s in, with one name
                // left.
                var unconfirmed = toWrite.Keys.ToList();
                var lastConfirmation = DateTime.Now;
                while (unconfirmed.Count > 0 && (DateTime.Now - lastConfirmation).TotalSeconds < NoConfirmationWaitS)
                {
                    await Task.Delay(200);
                    if (unconfirmed.RemoveAll(name =>
                    {
                        var confirmed = uavParam(connection, name);
                        return confirmed != null && sameValue(toWrite[name].Value, confirmed.Value);
                    }) > 0)
                    {
                        lastConfirmation = DateTime.Now;
                    }
                }

                // Only confirmed writes count as uploaded; each leftover is reported as absent
                // from the vehicle list or as holding a different value.
                uploaded = toWrite.Count - unconfirmed.Count;
                foreach (var name in unconfirmed)
                {
                    var vehicleParam = uavParam(connection, name);
                    notUpdated.Add(vehicleParam == null
                        ? $"{name}: no answer from the UAV (it may not have this parameter)"
                        : $"{name}: the UAV did not take it (it reports {vehicleParam.Value:0.###}, the file has {toWrite[name].Value:0.###})");
                }
            }

            // The reboot hint is added only when at least one write was confirmed.
            string rebootNote = uploaded > 0 ? " Please reboot." : "";
            if (notUpdated.Count > 0)
            {
                updateProgress(100, $"Upload finished with errors: {uploaded} parameters written and confirmed, {notUpdated.Count} not updated:{rebootNote}");
                foreach (var name in notUpdated)
                {
                    updateProgress(100, "    " + name);
                }
            }
            else if (uploaded > 0)
            {
                updateProgress(100, $"Upload finished: {uploaded} parameters written and confirmed by the UAV.{rebootNote}");
            }
            else
            {
                updateProgress(100, "Nothing to upload: the UAV already has all values of the file.");
            }
        }

        /// <summary>
        /// Passes the file's name through anyPx4.GetParamName before looking it up in the
        /// connection's ParamList; callers treat a null result as a parameter the vehicle has not
        /// reported.
        /// </summary>
        private static MAVLinkParam uavParam(MAVConnection connection, string name)
        {
            return connection.ParamList[MainView.GetInstance().anyPx4.GetParamName(name, false)];
        }

        /// <summary>
        /// Compares a value of the parameter file with the one reported by the vehicle.
        /// The UAV reports values as floats, so a file value that rounds to the same
        /// 32 bit float is the same as the reported value.
        /// </summary>
        private static bool sameValue(double fileValue, double uavValue)
        {
            // Example: a file value of 123456.7 against a reported 123456.703125 differs by about
            // 0.003, more than 0.0001, yet both cast to the same float, so they count as equal.
            return Math.Abs(fileValue - uavValue) <= 0.0001 || (float)fileValue == (float)uavValue;
        }

        /// <summary>
        /// The vehicle connection must be closed first, because the uploader opens the board's
        /// serial port itself. The upload runs on a worker thread, so the UI stays responsive, and
        /// the buttons stay off until it ends.
        /// </summary>
        private async void BTN_FirmwareUpload_Click(object sender, EventArgs e)
        {
            using(OpenFileDialog fd = new OpenFileDialog())
            {
                fd.Filter = "Firmware file|*.px4";
                fd.ShowDialog();
                string file = fd.FileName;
                // If no file was chosen, the handler goes straight to turning the buttons back on.
                if (File.Exists(file))
                {
                    // The connected check runs only when a connection object exists; a null
                    // connection counts as disconnected.
                    if (MainView.MavConnection != null)
                    {
                        if (MainView.MavConnection.IsConnected)
                        {
                            DarkUI.Forms.DarkMessageBox.ShowError("GCS must be disconnected from AP. Press [DISCONNECT].", "Please disconnect.", DarkUI.Forms.DarkDialogButton.Close);
                            return;
                        }
                    }
                    // Clearing first means the log shows only messages from this flashing run.
                    StatusLog.Clear();
                    this.Invoke(new MethodInvoker(() =>
                    {
                        BTN_Close.Enabled = false;
                        BTN_FirmwareUpload.Enabled = false;
                        BTN_ParameterUpload.Enabled = false;
                    }));
                    // WhenAny waits for the end without rethrowing a failed upload.
                    await Task.WhenAny(Task.Run(() => PX4Update(file)));
                }
                // Runs on every path except the still-connected return, which leaves the buttons
                // as they were since they were never turned off.
                this.Invoke(new MethodInvoker(() =>
                {
                    BTN_Close.Enabled = true;
                    BTN_FirmwareUpload.Enabled = true;
                    BTN_ParameterUpload.Enabled = true;
                }));
            }
        }

        /// <summary>
        /// Callable from any thread: the bar update goes through Invoke, which blocks the caller
        /// until the UI thread runs it. A negative progress leaves the bar alone, and an empty
        /// message, as sent by the uploader's progress event, only moves the bar. ProgressBar's
        /// default range is 0 to 100, and values outside it throw.
        /// </summary>
        private void updateProgress(int progress, string message)
        {
            // Before the window has a handle Invoke cannot be used, so the whole call, message
            // included, is dropped.
            if (!IsHandleCreated)
            {
                return;
            }
            this.Invoke(new MethodInvoker(() =>
            {
                if (progress >= 0)
                {
                    this.progressStatus.Value = progress;
                }
            }));
            if (message.Length > 0)
            {
                lock (StatusLog)
                {
                    StatusLog.AppendLine(message);
                }
            }
        }

        /// <summary>
        /// Copies the whole log into the box on the UI thread each tick. Exceptions are swallowed,
        /// such as Invoke failing once the window is closed or disposed.
        /// </summary>
        private void StatusUpdateTimer_Elapsed(object sender, EventArgs e)
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    lock (StatusLog)
                    {
                        StatusLogBox.Text = StatusLog.ToString();
                    }
                    StatusLogBox.Invalidate();
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns OS port names provided by a present device whose description contains fmu or px4
        /// in any case, or whose device ID contains one of two vendor IDs. Port names are trimmed
        /// of trailing whitespace before matching. Any exception ends the scan and returns the
        /// ports found so far, possibly none.
        /// </summary>
        private string[] GetValidPortNames()
        {
            List<string> validPorts = new List<string>();
            try
            {
                var allports = System.IO.Ports.SerialPort.GetPortNames().Select(p => p.TrimEnd()).ToArray();

                var presentDevices = SerialPortDevices.GetPresent();

                foreach (var device in presentDevices)
                {
                    if (device.Description.ToLower().Contains("fmu") || device.Description.ToLower().Contains("px4") ||
                        device.DeviceId.Contains("VID_26AC") ||device.DeviceId.Contains("VID_2DAE")
                        )
                    {
                        // found
                        foreach (var port in allports)
                        {
                            if (device.ProvidesPort(port))
                            {
                                validPorts.Add(port);
                            }
                        }
                    }
                }
            }
            catch { }

            return validPorts.ToArray();
        }

        /// <summary>
        /// Runs on a worker thread and blocks it with sleeps. It first asks every matching port to
        /// reboot into the bootloader, then waits for ports to come back and flashes the first one
        /// whose bootloader answers. Returns true after a successful upload or when CurrentChecksum
        /// throws, false otherwise.
        /// </summary>
        private bool PX4Update(string filename)
        {
            updateProgress(0, "Please wait! Reading firmware file...");
            PX4_Firmware fw = PX4_Firmware.ProcessFirmware(filename);
            updateProgress(0, $"Loaded firmware for {fw.board_id},{fw.board_revision} waiting for the bootloader...");
            Thread.Sleep(100);

            var validports = GetValidPortNames();
            // With no matching port there is nothing to reboot, and the method returns without a
            // log message.
            if (validports.Length == 0)
                return false;

            foreach (string port in validports)
            {
                // Only names starting with COM or containing APM, ACM or usb are tried.
                if (port.StartsWith("COM") || port.Contains("APM") || port.Contains("ACM") || port.Contains("usb"))
                {
                    // An error on one port is only written to the console, so the remaining ports
                    // are still asked to reboot.
                    try
                    {
                        updateProgress(0, "Trying port " + port + "...");
                        using (PX4_Uploader uploader = new PX4_Uploader(port, 115200))
                        {
                            uploader.RebootDFU();
                            uploader.ClosePort();
                        }
                    }
                    catch(Exception ex)
                    {
                        System.Console.WriteLine(DateTime.Now.Millisecond + " " + ex.Message);
                    }
                }
            }

            // After 3 s, the port list is polled up to five times at 1 s intervals, giving ports
            // about 8 s in total to reappear before the update fails.
            Thread.Sleep(3000);
            int waiting = 5;
            while (waiting > 0)
            {
                validports = GetValidPortNames();
                if (validports.Length > 0)
                    break;
                waiting--;
                Thread.Sleep(1000);
            }

            validports = GetValidPortNames();
            if (validports.Length == 0)
            {
                updateProgress(0, "Update failed, no devices in DFU mode found");
                
                return false;
            }

            foreach (string port in validports)
            {

                if (port.StartsWith("COM") || port.Contains("APM") || port.Contains("ACM") || port.Contains("usb"))
                {
                    try
                    {
                        using (PX4_Uploader uploader = new PX4_Uploader(port, 115200))
                        {
                            updateProgress(0, "Device in DFU mode found at " + port);

                            try
                            {
                                // A port whose bootloader does not identify is closed and skipped
                                // in favour of the next one.
                                uploader.IdentifyBootloader();
                            }
                            catch (Exception ex)
                            {
                                System.Console.WriteLine(DateTime.Now.Millisecond + " Not There.. " + ex.Message);
                                try
                                {
                                    uploader.ClosePort();
                                }
                                catch
                                {
                                }

                                continue;
                            }

                            updateProgress(0, "Checksum verification...");
                            try
                            {
                                // A throw from CurrentChecksum is taken to mean the board already
                                // holds this firmware, and the update ends as a success.
                                uploader.CurrentChecksum(fw);
                            }
                            catch (Exception ex)
                            {
                                System.Console.WriteLine("No need to upload. already on the board." + ex.ToString());
                                updateProgress(0, "No need to upload. Already on the board.");
                                uploader.ClosePort();
                                return true;
                            }

                            try
                            {
                                updateProgress(0, "Start uploading...");
                                // Progress levels go to the bar only, so the log gets no line per
                                // step.
                                uploader.ProgressEvent += (double level) =>
                                {
                                    updateProgress((int)level, string.Empty);
                                };

                                uploader.UploadFirmware(fw);

                                updateProgress(100, "Upload done. Rebooting...");
                            }
                            catch (Exception ex)
                            {
                                updateProgress(0, "ERROR: " + ex.Message);
                                System.Console.WriteLine(ex.ToString());
                                MainView.log.Error("HardwareUpdate: firmware upload failed.", ex);
                                // An upload error ends the whole update without trying further
                                // ports; finally still closes the port.
                                return false;
                            }
                            finally
                            {
                                uploader.ClosePort();
                            }

                            updateProgress(100, "Firmware update successful. Please replug battery.");
                            uploader.ClosePort();
                        }

                        // The first port that gets through the upload ends the search with
                        // success.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // An error opening or using this port is shown in the log, and the next
                        // port is tried.
                        updateProgress(0, "Firmware update failed: " + ex.Message);
                    }
                   
                }
            }
            return false;
        }

        /// <summary>
        /// Splits each line on spaces, commas and tabs and skips lines starting with #. Only lines
        /// with exactly five fields are used: the third is the name, the fourth the value in
        /// invariant culture, the fifth the type number. Example: 1 1 NAME 0.5 9 gives NAME with
        /// Value 0.5 and Type 9. A repeated name keeps its last value, and a line that fails to
        /// parse is logged and skipped.
        /// </summary>
        private Dictionary<string, ParamValue> loadParamFile(string Filename)
        {
            var list = new Dictionary<string, ParamValue>();
            using (StreamReader reader = new StreamReader(Filename))
            {
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    if (line.StartsWith("#"))
                        continue;

                    var words = line.Split(new char[]{' ', ',','\t'}, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 5)
                    {
                        var key = words[2];
                        ParamValue value = default(ParamValue);
                        try
                        {
                            value.Value = double.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);                            
                            value.Type = int.Parse(words[4]);
                            list[key] = value;
                        }
                        catch(Exception ex)
                        {
                            MainView.log.Error("HardwareUpdate: Invalid parameters count.", ex);
                        }
                    }
                }
            }
            return list;
        }

        #region Window UI
        /// <summary>
        /// Lays out a top strip holding both action buttons and a thin progress bar, a log box
        /// filling the rest, and a bottom bar holding Close. Layout stays suspended while controls
        /// are added and resumes at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.StatusLogBox = new DarkUI.Controls.DarkTextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.BTN_ParameterUpload = new DarkUI.Controls.DarkButton();
            this.BTN_FirmwareUpload = new DarkUI.Controls.DarkButton();
            this.progressStatus = new System.Windows.Forms.ProgressBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BTN_Close = new DarkUI.Controls.DarkButton();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10);
            this.panel1.Size = new System.Drawing.Size(511, 494);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.StatusLogBox);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(10, 10);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(10, 3, 10, 10);
            this.panel3.Size = new System.Drawing.Size(491, 444);
            this.panel3.TabIndex = 1;
            // 
            // StatusLogBox
            // 
            this.StatusLogBox.BackColor = System.Drawing.Color.FromArgb(69, 73, 74);
            this.StatusLogBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.StatusLogBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusLogBox.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.StatusLogBox.Location = new System.Drawing.Point(10, 89);
            this.StatusLogBox.Multiline = true;
            this.StatusLogBox.Name = "StatusLogBox";
            this.StatusLogBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.StatusLogBox.Size = new System.Drawing.Size(471, 345);
            this.StatusLogBox.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.BTN_ParameterUpload);
            this.panel4.Controls.Add(this.BTN_FirmwareUpload);
            this.panel4.Controls.Add(this.progressStatus);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(10, 3);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.panel4.Size = new System.Drawing.Size(471, 86);
            this.panel4.TabIndex = 5;
            // 
            // BTN_ParameterUpload
            // 
            this.BTN_ParameterUpload.Location = new System.Drawing.Point(0, 35);
            this.BTN_ParameterUpload.Name = "BTN_ParameterUpload";
            this.BTN_ParameterUpload.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_ParameterUpload.Size = new System.Drawing.Size(125, 23);
            this.BTN_ParameterUpload.TabIndex = 3;
            this.BTN_ParameterUpload.Text = "Upload parameters";
            // 
            // BTN_FirmwareUpload
            // 
            this.BTN_FirmwareUpload.Location = new System.Drawing.Point(0, 6);
            this.BTN_FirmwareUpload.Name = "BTN_FirmwareUpload";
            this.BTN_FirmwareUpload.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_FirmwareUpload.Size = new System.Drawing.Size(125, 23);
            this.BTN_FirmwareUpload.TabIndex = 2;
            this.BTN_FirmwareUpload.Text = "Upload firmware";
            // 
            // progressStatus
            // 
            this.progressStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressStatus.Location = new System.Drawing.Point(0, 66);
            this.progressStatus.Name = "progressStatus";
            this.progressStatus.Size = new System.Drawing.Size(471, 10);
            this.progressStatus.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.BTN_Close);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(10, 454);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(491, 30);
            this.panel2.TabIndex = 0;
            // 
            // BTN_Close
            // 
            this.BTN_Close.Location = new System.Drawing.Point(10, 3);
            this.BTN_Close.Name = "BTN_Close";
            this.BTN_Close.Padding = new System.Windows.Forms.Padding(5);
            this.BTN_Close.Size = new System.Drawing.Size(75, 23);
            this.BTN_Close.TabIndex = 0;
            this.BTN_Close.Text = "Close";
            // 
            // HWUpdateUI
            // 
            this.Controls.Add(this.panel1);
            this.Name = "HWUpdateUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(521, 504);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
