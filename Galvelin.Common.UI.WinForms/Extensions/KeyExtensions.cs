/*
 * Small keyboard helpers for key handlers: a Ctrl+F focus shortcut and two reactions to the Enter
 * key.
 */
using System.Windows.Forms;
using Action = System.Action;

namespace Galvelin.Common.UI.WinForms.Extensions
{
    public static class KeyExtensions
    {
        public static bool SetFocusOn(this Keys keys, Control control)
        {
            // Exact match, so Ctrl+Shift+F does not count; the bool tells the caller whether the
            // key was used.
            if (keys == (Keys.F | Keys.Control))
            {
                control.Focus();
                return true;
            }
            return false;
        }

        public static void PressEnter(this KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                e.SuppressKeyPress = true;
        }

        public static void DoActionOnPressEnter(this KeyEventArgs e, Action action)
        {
            if (e.KeyCode == Keys.Enter)
                action();
        }
    }
}
