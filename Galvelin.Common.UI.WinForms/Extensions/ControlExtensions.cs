/*
 * Extension helpers that walk a control's Parent chain to find forms, and use reflection to reach
 * the protected DoubleBuffered and DesignMode properties from outside the control. GetMdiParent
 * and GetHostForm recurse upward until they reach a Form or run out of parents, and IsDesignMode
 * checks every ancestor before the control itself.
 */
using System.Reflection;
using System.Windows.Forms;

namespace Galvelin.Common.UI.WinForms.Extensions
{
    public static class ControlExtensions
    {
        public static Form? GetMdiParent(this Control? control)
        {
            if (control == null)
            {
                return null;
            }

            // Stops at the first Form ancestor even when that form's MdiParent is null, and a Form
            // passed in directly is never examined itself.
            if (control.Parent is Form parent)
            {
                return parent.MdiParent;
            }

            return GetMdiParent(control.Parent);
        }
        
        public static Form? GetHostForm(this Control? control)
        {
            if (control == null)
            {
                return null;
            }

            if (control is Form form)
            {
                return form;
            }

            return GetHostForm(control.Parent);
        }
        
        public static void SetDoubleBuffered(this Control control, bool isDoubleBuffered)
        {
            // Reflection is used because DoubleBuffered is protected on Control.
            control.GetType()
                   .GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance)!
                   .SetValue(control, isDoubleBuffered, null);
        }

        public static bool IsDesignMode(this Control control)
        {
            for (var ctrl = control.Parent; ctrl != null; ctrl = ctrl.Parent)
            {
                if (GetDesignMode(ctrl)) 
                {
                    return true;
                }
            }

            return GetDesignMode(control);
        }

        private static bool GetDesignMode(Control control) 
        {
            var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
            return (bool) control.GetType().GetProperty("DesignMode", flags).GetValue(control, null);
        }
    }
}
