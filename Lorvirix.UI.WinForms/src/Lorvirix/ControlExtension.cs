/*
 * Adds three helpers to WinForms controls: access to the protected DoubleBuffered property,
 * pausing and resuming redraw with WM_SETREDRAW, and localization of a whole control tree. The
 * DoubleBuffered accessors call getter and setter delegates that the static constructor builds
 * once. Localize translates the root control, then every object that GetLocalizables yields. Those
 * objects are nested child controls (depth-first), each DataGridView's columns placed ahead of
 * that grid's own children, and, for forms and user controls, the items of ToolStrip fields found
 * by reflection, including drop-down submenus. ResumeDrawing turns redraw back on and repaints, so
 * it pairs with SuspendDrawing.
 */
namespace Lorvirix
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    using Lorvirix.Globalization;
    #endregion

    /// <summary>
    ///   Class ControlExtension.
    /// </summary>
    public static class ControlExtension
    {
        #region Static Fields

        /// <summary>
        ///   Static constructor, defining static delegates
        /// </summary>
        static ControlExtension()
        {
            // DoubleBuffered is protected on Control, so it is reached through reflected delegates
            // rather than direct property access; they are built once here and shared by every
            // later call.
            var delegates = ReflectionHelper.CreatePropertyDelegates<Control, bool>("DoubleBuffered");

            ControlExtension.getDoubleBuffered = delegates.GetMethod;
            ControlExtension.setDoubleBuffered = delegates.SetMethod;
        }

        private static readonly System.Func<Control, bool> getDoubleBuffered;

        private static readonly System.Action<Control, bool> setDoubleBuffered;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///   Gets the instance of the Double Buffered property.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns>Double Buffered property of the instance.</returns>
        public static bool GetDoubleBuffered(this Control instance)
        {
            return ControlExtension.getDoubleBuffered(instance);
        }


        /// <summary>
        ///   Gets all localizables.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>The all localizables.</returns>
        public static IEnumerable<object> GetLocalizables(this Control control)
        {
            // Objects from the control tree come first, then tool strip items from form or user
            // control fields; for any other control the second loop yields nothing.
            foreach (object each in GetControlLocalizables(control))
            {
                yield return each;
            }

            // The cast to object selects the private overload that inspects Form and UserControl
            // fields, instead of calling this method again.
            foreach (object each in GetLocalizables((object)control))
            {
                yield return each;
            }
        }

        /// <summary>
        ///   Localizes the  control
        /// </summary>
        /// <param name="control">The control to localize.</param>
        public static void Localize(this Control control)
        {
            // GetLocalizables never yields the root control itself, so it is localized separately
            // before its descendants.
            ControlExtension.LocalizeSingle(control);
            var localizables = from child in control.GetLocalizables()
                         where child != null
                         select child;

            foreach (var child in localizables)
            {
                ControlExtension.LocalizeSingle(child);
            }
        }

        /// <summary>
        ///   Resumes the drawing of a control and repaints it.
        /// </summary>
        /// <param name="control">The control.</param>
        public static void ResumeDrawing(this Control control)
        {
            Guard.DenyNull(control, nameof(control));

            // A wParam of 1 turns redrawing back on; the message goes straight to the default
            // window procedure of the control's handle.
            Message msgResumeUpdate = Message.Create(control.Handle, (int)WindowMessages.WM_SETREDRAW, new System.IntPtr(1), System.IntPtr.Zero);
            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgResumeUpdate);
            // Invalidate(true) repaints the control and all its children, because changes made
            // while redraw was off were never painted.
            control.Invalidate(true);
        }

        /// <summary>
        ///   Sets the instance of the Double Buffered property.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetDoubleBuffered(this Control instance, bool value)
        {
            ControlExtension.setDoubleBuffered(instance, value);
        }

        /// <summary>
        ///   Temporary suspend the drawing of a control.
        /// </summary>
        /// <param name="control">The control.</param>
        public static void SuspendDrawing(this Control control)
        {
            Guard.DenyNull(control, nameof(control));

            // A wParam of zero turns redrawing off until ResumeDrawing sends 1; reading Handle
            // creates the window handle if it does not exist yet.
            Message msgSuspendUpdate = Message.Create(control.Handle, (int)WindowMessages.WM_SETREDRAW, System.IntPtr.Zero, System.IntPtr.Zero);
            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgSuspendUpdate);
        }
        #endregion

        /// <summary>
        /// Calls to this method are left out of builds that do not define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]

        internal static void DebugLog(string formName, string msg)
        {

        }

        /// <summary>
        /// Only Form and UserControl instances are inspected. Fields declared on the runtime type,
        /// public or not, whose type is ToolStrip, ToolTip or derived from them, pass the filter.
        /// </summary>
        private static IEnumerable<object> GetLocalizables(object child)
        {
            if ((child is Form) || (child is UserControl))
            {
                var toolstrips = from field in child.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                                                  let type = field.FieldType
                                                  where typeof(ToolStrip).IsAssignableFrom(type) ||
                                                        typeof(ToolTip).IsAssignableFrom(type)
                                                  select field;

                foreach (var toolstrip in toolstrips)
                {
                    // A field whose value is null or not a ToolStrip is skipped.
                    var strip = toolstrip.GetValue(child) as ToolStrip;
                    if (strip != null)
                    {
                        foreach (object each in GetLocalizables(strip.Items))
                        {
                            yield return each;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recurses through drop-downs to any depth, so a menu bar with File containing Open yields
        /// File, then Open, then the next top-level item.
        /// </summary>
        private static IEnumerable<object> GetLocalizables(ToolStripItemCollection items)
        {
            // Each item comes before the items of its drop-down, such as a menu's submenu.
            foreach (ToolStripItem item in items)
            {
                yield return item;

                var dropDownItem = item as ToolStripDropDownItem;
                if (dropDownItem != null && dropDownItem.HasDropDownItems)
                {
                    foreach (object each in GetLocalizables(dropDownItem.DropDownItems))
                    {
                        yield return each;
                    }
                }
            }
        }

        /// <summary>
        /// Walks the tree depth-first, yielding each child before its descendants; a form holding a
        /// Panel with a Button, then a Label, yields Panel, Button, Label.
        /// </summary>
        private static IEnumerable<object> GetControlLocalizables(Control control)
        {
            IEnumerable<object> columns = null;
            var grid = control as DataGridView;
            if (grid != null)
            {
                // Columns of a grid are yielded before the grid's own child controls.
                columns = GetLocalizables(grid);
            }

            if (columns != null)
            {
                foreach (object each in columns)
                {
                    yield return each;
                }
            }

            foreach (Control child in control.Controls)
            {
                yield return child;

                foreach (object each in GetControlLocalizables(child))
                {
                    yield return each;
                }
            }
        }

        private static IEnumerable<object> GetLocalizables(DataGridView child)
        {
            // Columns come back in collection order, evaluated lazily as the caller enumerates.
            return child.Columns.Cast<object>();
        }

        /// <summary>
        /// Each object is matched to a single case and returns after it; objects of any other type
        /// are left unchanged.
        /// </summary>
        private static void LocalizeSingle(object child)
        {
            var control = child as Control;
            if (control != null)
            {
                // Only these control types get their Text translated; other controls, such as a
                // TextBox, keep their text, since a Control never matches the column or item
                // checks below.
                if ((control is Form) || (control is GroupBox) || (control is Button) || (control is Label) || (control is CheckBox) || (control is RadioButton) || (control is TabPage))
                {
                    control.Text = LocalizationManager.Localize(control.Text);
                    return;
                }
            }

            var column = child as DataGridViewColumn;
            if (column != null)
            {
                // Grid columns are translated through their header text, not a Text property.
                column.HeaderText = LocalizationManager.Localize(column.HeaderText);
                return;
            }

            var item = child as ToolStripItem;
            if (item != null)
            {
                item.Text = LocalizationManager.Localize(item.Text);
                // Tool strip items have both their caption and their tooltip translated.
                item.ToolTipText = LocalizationManager.Localize(item.ToolTipText);
                return;
            }
        }
    }
}
