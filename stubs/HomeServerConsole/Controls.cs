// Host stand-in for the Windows Home Server console controls (Microsoft.HomeServer.Controls):
// the styled WinForms controls the add-in's designers use, the list sorter base, the error
// dialog, the message box and the wait cursor. Layout comes from the add-in's own resources.
namespace Microsoft.HomeServer.Controls
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    public class QButton : Button
    {
        public Color DisabledForeColor { get; set; }
        public bool IsHovered { get; set; }
        public bool IsPressed { get; set; }
        public int Margins { get; set; }
    }

    public class QRadioButton : RadioButton
    {
    }

    public class PropertyPageCheckBox : CheckBox
    {
    }

    public class WizardPageTextBox : TextBox
    {
    }

    public class NormalComboBox : ComboBox
    {
    }

    public class QPanel : Panel
    {
    }

    public class WizardPageFieldLabel : Label
    {
    }

    public class WizardPageGrayedFieldLabel : Label
    {
    }

    public class WizardPageBoldLabel : Label
    {
    }

    public class WizardPageTitle : Label
    {
    }

    public class PropertyPageSectionLabel : Label
    {
    }

    // A thin filled control; the designer sets Color equal to BackColor.
    public class Line : Control
    {
        public Color Color { get; set; }
    }

    public class CustomTabControl : TabControl
    {
        public Color HeaderColor { get; set; }
        public Font HeaderFont { get; set; }
        public Color HeaderForeColor { get; set; }
        public Color TabHeaderColor { get; set; }

        // The designer sets DrawMode = OwnerDrawFixed, so the captions are drawn here.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index >= 0 && e.Index < TabPages.Count)
            {
                Color fill = e.Index == SelectedIndex ? HeaderColor : TabHeaderColor;
                using (Brush back = new SolidBrush(fill))
                {
                    e.Graphics.FillRectangle(back, e.Bounds);
                }

                TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, HeaderFont ?? Font, e.Bounds,
                    HeaderForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            base.OnDrawItem(e);
        }
    }

    public class ConsoleToolBar : ToolStrip
    {
        // The console's toolbar is dark blue; the add-in draws its button texts light on it.
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(22, 48, 94));
        }
    }

    public class ConsoleToolBarButton : ToolStripButton
    {
    }

    public class RightClickMenuItem : ToolStripMenuItem
    {
    }

    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }
        public SortOrder Order { get; set; }

        public virtual int Compare(object x, object y)
        {
            return string.Compare(((ListViewItem)x).SubItems[SortColumn].Text, ((ListViewItem)y).SubItems[SortColumn].Text);
        }
    }

    public class QSMErrorDetailsDlg : Form
    {
    }

    public static class QMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }

    public sealed class WaitCursor : IDisposable
    {
        private readonly Control control;
        private readonly Cursor previous;

        public WaitCursor(Control control)
        {
            this.control = control;
            previous = control.Cursor;
            control.Cursor = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            control.Cursor = previous;
        }
    }
}
