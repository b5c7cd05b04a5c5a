// The host's part and no more: shows the main window with the plug-in's menu item and a
// Connect/Disconnect item for the stand-in UAV, as the ground control station does.
using System;
using System.IO;
using System.Windows.Forms;
using gdGCS;
using gdGCS.GDMavlink;
using GDPlugin;
using HWUpdatePlugin;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            log4net.Config.BasicConfigurator.Configure();
            IPlugin plugin = new HWUpdate();
            var view = MainView.GetInstance();
            var menu = new MenuStrip();

            var items = menu.Items;
            var path = plugin.MenuPath.Split('/');
            for (int i = 0; i < path.Length - 1; i++)
            {
                var parent = new ToolStripMenuItem(path[i]);
                items.Add(parent);
                items = parent.DropDownItems;
            }
            items.Add(path[path.Length - 1], null, (s, e) => plugin.Run());

            var uavParams = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "uav.params");
            menu.Items.Add("Connect", null, (s, e) =>
            {
                MainView.MavConnection = MainView.MavConnection == null ? new MAVConnection(uavParams) : null;
                ((ToolStripItem)s).Text = MainView.MavConnection == null ? "Connect" : "Disconnect";
            });

            view.MainMenuStrip = menu;
            view.Controls.Add(menu);
            plugin.RunOnStart();
            view.FormClosed += (s, e) => plugin.RunOnClose();
            Application.Run(view);
        }
    }
}
