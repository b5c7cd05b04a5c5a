/*
 * Adds a Tools/Hardware Update menu entry that, when run, opens the hardware update window as a
 * docked document. It is not a widget, and its start and close hooks do nothing.
 */
using gdGCS;
using System.Windows.Forms;
using GDPlugin;
using gdGCS.GDMavlink;
using gdGCS.Forms.Dialogs;
using Firmware;
using DarkUI.Docking;


namespace HWUpdatePlugin
{
    public class HWUpdate : IPlugin
    {
        public DarkToolWindow pluginUI { get; set; }
        public bool isWidget => false;

        public string Name => "Hardware Update";

        public string InsertAfter => "";

        public string MenuPath => "Tools/Hardware Update";

        public string gcsVersion => "1.8.11.0";

        public bool isLicenseValidated { get; set; }

        public void Run()
        {
            // Each Run builds a fresh HWUpdateUI, so no log, reader or progress carries over from
            // an earlier run.
            var dockCont = new HWUpdateUI();
            MainView.GetInstance().CreateActivateDocument(dockCont, "HWUpdateUI");
        }
        public void RunOnClose()
        {

        }
        public void RunOnStart()
        {

        }
    }
}
