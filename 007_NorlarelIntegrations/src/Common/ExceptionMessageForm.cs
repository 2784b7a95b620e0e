/*
 * Shows an exception to the user in a small dialog whose icon and text depend on how the exception
 * is classified. ExceptionSeverity maps the Exception property to information, warning or error.
 * OnLoad then shows either the exception's own message or, for errors, a generic localized
 * message, keeping the full exception text in a hidden details box that buttonToggleDetails
 * reveals by growing the form. Exception must be set before the form loads, while CommandName only
 * feeds the title.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Norlarel.Common.Resources;
using Norlarel.Integrations.Common;

namespace Norlarel.Integrations.Common
{
    internal partial class ExceptionMessageForm : ModalBaseForm
    {
        private enum Severity
        {
            Information,
            Warning,
            Error
        }

        public Exception Exception { get; set; }
        public string CommandName { get; set; }

        /// <summary>
        /// ModalBaseForm reads this in its own constructor, before InitializeComponent here has set
        /// the designer minimum of 609 x 163, so it returns whatever MinimumSize is in effect at
        /// that moment.
        /// </summary>
        protected override Size FormMinSize { get { return MinimumSize; } }

        public ExceptionMessageForm()
        {
            InitializeComponent();
            textBoxMessage.BorderStyle = BorderStyle.None;
            // Replaces the sizable border set by ModalBaseForm, so the user cannot drag the size
            // and height changes only through the details toggle.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
        }

        /// <summary>
        /// Information and warning subtypes are only recognized inside the NorlarelException branch.
        /// Any other NorlarelException, and any unlisted exception type, is treated as Error.
        /// </summary>
        Severity ExceptionSeverity
        {
            get
            {
                if (Exception is NorlarelException)
                {
                    if (Exception is NorlarelInformationException)
                    {
                        return Severity.Information;
                    }
                    else if (Exception is NorlarelWarningException)
                    {
                        return Severity.Warning;
                    }
                    return Severity.Error;
                }
                else if (Exception is System.Security.Authentication.AuthenticationException)
                {
                    return Severity.Warning;
                }
                else if (Exception is UserNotAuthenticatedException)
                {
                    return Severity.Information;
                }

                return Severity.Error;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs ModalBaseForm.OnLoad first, which localizes buttonOk.
            base.OnLoad(e);

            Icon icon = null;

            // Collapsed height equals the minimum height, so only the message row and buttons show
            // until details are requested.
            this.Height = (163);
            buttonToggleDetails.Visible = false;

            this.ActiveControl = buttonOk;

            // title
            if (CommandName != null)
            {
                this.Text = NorlarelFileResourceManager.Get().GetString("Dialog.Error.Title", CommandName);
            }

            switch (ExceptionSeverity)
            {
                case Severity.Information:
                    icon = SystemIcons.Information;
                    textBoxMessage.Text = Exception.Message;
                    break;

                case Severity.Warning:
                    icon = SystemIcons.Warning;
                    textBoxMessage.Text = Exception.Message;
                    break;

                // Errors and anything unclassified get the generic localized text, while the full
                // Exception.ToString output (type, message, stack trace, inner exceptions) waits
                // in the hidden details box.
                default:
                    icon = SystemIcons.Error;
                    buttonToggleDetails.Visible = true;

                    textBoxMessage.Text = (NorlarelFileResourceManager.Get().GetString("Dialog.Error.Message"));
                    textBoxDetails.Text = Exception.ToString();
                    break;
            }

            pictureBoxIcon.Image = icon.ToBitmap();
        }

        private void buttonToggleDetails_Click(object sender, EventArgs e)
        {
            textBoxDetails.Visible = !textBoxDetails.Visible;
            // 399 makes room for the details box, which is anchored on all sides and stretches
            // with the form; 163 returns to the collapsed layout.
            this.Height = textBoxDetails.Visible ? (399) : (163);
        }

        private void linkLabelRepportError_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        protected override void Localize(NorlarelFileResourceManager rm)
        {
            buttonOk.Text = rm.GetString("Dialog.ButtonOK");
        }
    }
}
