using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms
{
    /// <summary>
    /// Asks for a disk's display name. Save raises Saved with the disk id and the text as typed
    /// (the caller treats an empty name as "use the disk's own name"); Cancel raises Cancelled.
    /// Both close the dialog. Built in code, so it needs no resource file.
    /// </summary>
    public class ChangeDisplayNameForm : Form
    {
        private readonly Label labelName;
        private readonly WizardPageTextBox textBoxName;
        private readonly QButton buttonSave;
        private readonly QButton buttonCancel;

        public event ChangeDisplayNameSaved Saved;
        public event ChangeDisplayNameCancelled Cancelled;

        public ChangeDisplayNameForm()
        {
            labelName = new Label();
            textBoxName = new WizardPageTextBox();
            buttonSave = new QButton();
            buttonCancel = new QButton();
            SuspendLayout();

            labelName.AutoSize = true;
            labelName.Location = new Point(12, 15);
            labelName.Text = Resources.NameTextLabel;

            textBoxName.Location = new Point(12, 35);
            textBoxName.Size = new Size(290, 20);
            textBoxName.TabIndex = 0;

            buttonSave.Location = new Point(146, 70);
            buttonSave.Size = new Size(75, 23);
            buttonSave.TabIndex = 1;
            buttonSave.Text = Resources.Save;
            buttonSave.Click += SaveClickHandler;

            buttonCancel.Location = new Point(227, 70);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = Resources.Cancel;
            buttonCancel.Click += CancelClickHandler;

            AcceptButton = buttonSave;
            CancelButton = buttonCancel;
            ClientSize = new Size(314, 105);
            Controls.Add(labelName);
            Controls.Add(textBoxName);
            Controls.Add(buttonSave);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Resources.ChangeDiskDisplayName;
            ResumeLayout(false);
            PerformLayout();
        }

        public string DisplayName
        {
            set { textBoxName.Text = value; }
        }

        public Guid QsmId { private get; set; }

        private void SaveClickHandler(object sender, EventArgs e)
        {
            if (Saved != null)
            {
                Saved(this, new SavedEventArgs(QsmId, textBoxName.Text));
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelClickHandler(object sender, EventArgs e)
        {
            if (Cancelled != null)
            {
                Cancelled(this, EventArgs.Empty);
            }

            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
