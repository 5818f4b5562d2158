/*
 * Shows text in a modal warning box with a single OK button.
 */
using System.Windows.Forms;

namespace TBOX_OBD_Tool
{
    public static class MessageShow
    {
        public static void Warning(string text)
        {
            MessageBox.Show(text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
