// Stand-in for the ground control station that loads the plug-in (a whole program, not rebuilt):
// its plug-in interface, main window and confirmation dialog, with only the members the plug-in calls.
using System.Drawing;
using System.Windows.Forms;
using DarkUI.Docking;
using gdGCS.GDMavlink;
using log4net;

namespace GDPlugin
{
    public interface IPlugin
    {
        DarkToolWindow pluginUI { get; set; }
        bool isWidget { get; }
        string Name { get; }
        string InsertAfter { get; }
        string MenuPath { get; }
        string gcsVersion { get; }
        bool isLicenseValidated { get; set; }
        void Run();
        void RunOnClose();
        void RunOnStart();
    }
}

namespace gdGCS
{
    /// <summary>
    /// The host's main window, which docks the plug-ins' documents.
    /// </summary>
    public class MainView : Form
    {
        static MainView instance;

        /// <summary>
        /// The link to the UAV; null while no UAV is connected.
        /// </summary>
        public static MAVConnection MavConnection;

        public static ILog log = LogManager.GetLogger(typeof(MainView));

        public AnyPx4 anyPx4 = new AnyPx4();

        MainView()
        {
            Text = "Ground control station";
            Size = new Size(640, 600);
        }

        public static MainView GetInstance()
        {
            return instance ?? (instance = new MainView());
        }

        /// <summary>
        /// Adds the document filling the window and brings it to the front.
        /// </summary>
        public void CreateActivateDocument(DarkDocument document, string name)
        {
            document.Name = name;
            document.Dock = DockStyle.Fill;
            Controls.Add(document);
            document.BringToFront();
        }
    }

    /// <summary>
    /// The host's PX4 parameter names: here a file's names are the UAV's own.
    /// </summary>
    public class AnyPx4
    {
        public string GetParamName(string name, bool fromUav)
        {
            return name;
        }
    }
}

namespace gdGCS.Forms.Dialogs
{
    /// <summary>
    /// Asks a question with Yes and No. The last five arguments are not used by this stand-in.
    /// </summary>
    public class ConfirmationDialog : Form
    {
        public ConfirmationDialog(string title, string message, string detail, string checkText, int width, int height, object owner)
        {
            Text = title;
            Size = new Size(360, 150);
            StartPosition = FormStartPosition.CenterScreen;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var no = new Button { Text = "No", DialogResult = DialogResult.No };
            var yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
            buttons.Controls.AddRange(new Control[] { no, yes });
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(buttons);
            AcceptButton = yes;
            CancelButton = no;
        }

        /// <summary>
        /// Shows the dialog modally and gives the answer.
        /// </summary>
        public DialogResult Result => ShowDialog();
    }
}
