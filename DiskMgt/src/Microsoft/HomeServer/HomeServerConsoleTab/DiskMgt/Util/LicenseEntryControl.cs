using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.Extensibility;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Util
{
    /// <summary>
    /// The licence entry fields of the licence form: a user name (e-mail) and a key, with a link
    /// to purchase one. With error set, it also notes that the previous key was not accepted.
    /// Built in code, so it needs no resource file.
    /// </summary>
    public class LicenseEntryControl : UserControl
    {
        private readonly WizardPageBoldLabel labelTitle;
        private readonly WizardPageFieldLabel labelDescription;
        private readonly WizardPageFieldLabel labelEmail;
        private readonly WizardPageTextBox textBoxUserName;
        private readonly WizardPageFieldLabel labelKey;
        private readonly WizardPageTextBox textBoxLicenseKey;
        private readonly WizardPageFieldLabel labelInstruction;
        private readonly LinkLabel linkPurchase;
        private readonly PictureBox pictureBoxError;
        private readonly WizardPageFieldLabel labelError;

        public LicenseEntryControl(bool error)
        {
            labelTitle = new WizardPageBoldLabel();
            labelDescription = new WizardPageFieldLabel();
            labelEmail = new WizardPageFieldLabel();
            textBoxUserName = new WizardPageTextBox();
            labelKey = new WizardPageFieldLabel();
            textBoxLicenseKey = new WizardPageTextBox();
            labelInstruction = new WizardPageFieldLabel();
            linkPurchase = new LinkLabel();
            pictureBoxError = new PictureBox();
            labelError = new WizardPageFieldLabel();
            SuspendLayout();

            labelTitle.AutoSize = true;
            labelTitle.Font = new Font(Font, FontStyle.Bold);
            labelTitle.Location = new Point(0, 0);
            labelTitle.Text = Resources.NewLicense;

            labelDescription.Location = new Point(0, 20);
            labelDescription.Size = new Size(370, 30);
            labelDescription.Text = Resources.LicenseAddNewDescription;

            labelEmail.Location = new Point(0, 57);
            labelEmail.Size = new Size(85, 15);
            labelEmail.Text = Resources.Email;

            textBoxUserName.Location = new Point(90, 54);
            textBoxUserName.Size = new Size(280, 20);
            textBoxUserName.TabIndex = 0;

            labelKey.Location = new Point(0, 85);
            labelKey.Size = new Size(85, 15);
            labelKey.Text = Resources.License;

            // Keys are broken into several lines, so the box takes a pasted multi-line key.
            textBoxLicenseKey.Location = new Point(90, 82);
            textBoxLicenseKey.Multiline = true;
            textBoxLicenseKey.ScrollBars = ScrollBars.Vertical;
            textBoxLicenseKey.Size = new Size(280, 55);
            textBoxLicenseKey.TabIndex = 1;

            labelInstruction.Location = new Point(0, 143);
            labelInstruction.Size = new Size(370, 28);
            labelInstruction.Text = Resources.LicenseAddNewInstruction;

            linkPurchase.AutoSize = true;
            linkPurchase.Location = new Point(0, 173);
            linkPurchase.TabIndex = 2;
            linkPurchase.TabStop = true;
            linkPurchase.Text = Resources.PurchaseALicense;
            linkPurchase.LinkClicked += LinkPurchaseClickedHandler;

            // The note for a refused key: the licence is still not valid.
            pictureBoxError.Image = Resources.cross;
            pictureBoxError.Location = new Point(0, 192);
            pictureBoxError.Size = new Size(16, 16);
            pictureBoxError.Visible = error;

            labelError.ForeColor = Color.Red;
            labelError.Location = new Point(20, 193);
            labelError.Size = new Size(350, 15);
            labelError.Text = Resources.LicenseExpired;
            labelError.Visible = error;

            Controls.Add(labelTitle);
            Controls.Add(labelDescription);
            Controls.Add(labelEmail);
            Controls.Add(textBoxUserName);
            Controls.Add(labelKey);
            Controls.Add(textBoxLicenseKey);
            Controls.Add(labelInstruction);
            Controls.Add(linkPurchase);
            Controls.Add(pictureBoxError);
            Controls.Add(labelError);
            BackColor = Color.White;
            Name = "LicenseEntryControl";
            Size = new Size(375, 212);
            ResumeLayout(false);
            PerformLayout();
        }

        public IConsoleServices ConsoleServices { get; set; }

        public string UserName
        {
            get { return textBoxUserName.Text.Trim(); }
        }

        public string LicenseKey
        {
            get { return textBoxLicenseKey.Text.Trim(); }
        }

        private void LinkPurchaseClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ConsoleServices != null)
            {
                ConsoleServices.OpenUrl(Resources.URLPurchase);
            }
        }
    }
}
