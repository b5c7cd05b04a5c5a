// Stand-in for the DarkUI control library (not served by NuGet): only the controls and the message
// box that the plug-in uses, over plain Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DarkUI.Docking
{
    public class DarkToolWindow : UserControl
    {
    }

    public class DarkDocument : UserControl
    {
        /// <summary>
        /// Takes the document out of the window that docks it.
        /// </summary>
        public void Close()
        {
            Parent?.Controls.Remove(this);
        }
    }
}

namespace DarkUI.Controls
{
    /// <summary>
    /// Paints its own face and text, as DarkUI's button does: under Mono a plain Button with
    /// Padding(5) at 23 px draws no text.
    /// </summary>
    public class DarkButton : Button
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Enabled ? Color.FromArgb(85, 88, 90) : Color.FromArgb(60, 63, 65));
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.FromArgb(51, 51, 51), ButtonBorderStyle.Solid);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? Color.Gainsboro : Color.Gray,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class DarkTextBox : TextBox
    {
    }
}

namespace DarkUI.Forms
{
    public enum DarkDialogButton
    {
        Close
    }

    public static class DarkMessageBox
    {
        public static DialogResult ShowError(string message, string caption, DarkDialogButton buttons = DarkDialogButton.Close)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
