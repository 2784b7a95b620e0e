/*
 * Collects a system choice, a user name and a password and hands them to a caller-supplied login
 * delegate, closing with DialogResult.OK only when that call returns without throwing. The
 * password comes from an SSTextBox as a SecureString and travels inside a NetworkCredential. A
 * second delegate supplies a picture per system: choosing a system loads a private copy, resizes
 * the form around it and repaints, and OnPaintBackground draws either that picture or the default
 * logo with label colors chosen to contrast with the fill. The form owns both bitmaps and disposes
 * them when it closes.
 */
using SecureStringTextBox;
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using System.Text;
using System.Windows.Forms;


namespace Norlarel.Integrations.Common
{
    public partial class LogOnForm : Form
    {
        /// <summary>
        /// Returns the picture for a system name, or null to fall back to the default logo and the
        /// original form size.
        /// </summary>
        public delegate Image GetLoginImageDelegate(string systemName);
        /// <summary>
        /// Called on the UI thread when Log On is clicked; throwing AuthenticationException keeps
        /// the form open with the message shown, while any other exception leaves the click
        /// handler.
        /// </summary>
        public delegate void LoginDelegate(LogOnInformation credentials);

        Bitmap defaultBbackgroundImage = null;
        /// <summary>
        /// Private copy of the current system's picture made with new Bitmap, so the form disposes
        /// only its copy and not the image the delegate returned.
        /// </summary>
        Bitmap backgroundImage = null;
        LoginDelegate loginDelegate_ = null;
        GetLoginImageDelegate getLoginImageDelegate_ = null;

        /// <summary>
        /// Size right after InitializeComponent, restored when a system has no picture and used as
        /// the lower bound when it has one.
        /// </summary>
        int originalHeight_ = 0;
        int originalWidth_ = 0;

        public LogOnForm(LoginDelegate loginDelegate, GetLoginImageDelegate getLoginImageDelegate, string[] systemNames)
        {
            loginDelegate_ = loginDelegate;
            getLoginImageDelegate_ = getLoginImageDelegate;

            defaultBbackgroundImage = new Bitmap(Properties.Resources.norlarelLogo);
            defaultBbackgroundImage.MakeTransparent();


            InitializeComponent();

            // Captured before the system list is bound, because any selection change resizes the
            // form through LoadBackgroundImage.
            this.originalHeight_ = Height;
            this.originalWidth_ = Width;

            // With null names the list stays empty, no picture is requested and SelectedSystem is
            // an empty string.
            if (systemNames != null)
            {
                comboBoxSystems.DataSource = systemNames;
                
                if (comboBoxSystems.Items.Count > 0)
                {
                    comboBoxSystems.SelectedIndex = 0;
                }
            }

            // This class derives from Form rather than ModalBaseForm, so localization is applied
            // here, replacing the designer texts.
            Localize(Norlarel.Common.Resources.NorlarelFileResourceManager.Get());
        }

        public LogOnForm(LoginDelegate loginDelegate, GetLoginImageDelegate getLoginImageDelegate, string[] systemNames, string suggestedUserName, string suggestedPassword) : this(loginDelegate, getLoginImageDelegate, systemNames)
        {
            textBoxUserName.Text = suggestedUserName;

            // The suggested password is applied only together with a non-empty user name.
            if (!String.IsNullOrEmpty(suggestedUserName))
            {
                textBoxPassword.Text = suggestedPassword;
            }

            // Focus goes to the first field still missing; OnLoad makes this choice again from the
            // actual field contents.
            if (!String.IsNullOrEmpty(suggestedPassword))
            {
                this.ActiveControl = buttonLogOn;
            }
            else if (!String.IsNullOrEmpty(suggestedUserName))
            {
                this.ActiveControl = textBoxPassword;
            }
            else
            {
                this.ActiveControl = textBoxUserName;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (backgroundImage == null)
            {
                // Without a system picture the form is filled with the brand color, the labels
                // turn white, and the default logo is drawn at its own size, centered horizontally
                // 30 pixels from the top.
                SetTextColor(Color.White);

                using (SolidBrush b = new SolidBrush(Color.FromArgb(214, 11, 82)))
                {
                    e.Graphics.FillRectangle(b, this.ClientRectangle);
                }


                if (defaultBbackgroundImage != null)
                {
                    int x = (this.ClientRectangle.Width - this.defaultBbackgroundImage.Width) / 2;
                    int y = 30;

                    e.Graphics.DrawImageUnscaled(this.defaultBbackgroundImage, x, y);
                }

                return;
            }


            {
                // The picture's bottom-right pixel fills the whole client area so the picture's
                // edges blend into the rest of the form, and its brightness decides between black
                // and white labels.
                Color pixelColor = backgroundImage.GetPixel(backgroundImage.Width - 1, backgroundImage.Height - 1);
                
                SetTextColor(GetIsLigthColor(pixelColor) ? Color.Black : Color.White);

                using (SolidBrush b = new SolidBrush(pixelColor))
                {
                    e.Graphics.FillRectangle(b, this.ClientRectangle);
                }

                // Centered horizontally, with a picture wider than the client area clamped to the
                // left edge instead of getting a negative offset; for example, client width 300
                // and picture width 200 give x = 50.
                int x = Math.Max((this.ClientRectangle.Width - this.backgroundImage.Width) / 2, 0);

                e.Graphics.DrawImageUnscaled(this.backgroundImage, x, 0);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Decided from the actual contents at load, so a password filled in by the caller lets
            // Enter log on at once through AcceptButton.
            if (textBoxPassword.SecureString.Length > 0)
            {
                this.ActiveControl = buttonLogOn;
            }
            else if (!string.IsNullOrEmpty(UserName))
            {
                this.ActiveControl = textBoxPassword;
            }
            else
            {
                this.ActiveControl = textBoxUserName;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            if (backgroundImage != null)
            {
                backgroundImage.Dispose();
                // Nulling after disposal makes any later paint take the no-picture path and skip
                // the logo instead of drawing a disposed bitmap.
                backgroundImage = null;
            }

            if (defaultBbackgroundImage != null)
            {
                defaultBbackgroundImage.Dispose();
                defaultBbackgroundImage = null;
            }

            base.OnClosed(e);
        }

        public string SelectedSystem
        {
            get
            {
                // The list is a DropDownList, so this is the selected name, or empty when nothing
                // is selected.
                return comboBoxSystems.Text;
            }
        }

        public string UserName 
        {
            get
            {
                return textBoxUserName.Text;
            }

            set
            {
                textBoxUserName.Text = value;
            }
        }

        public string AddinVersion
        {
            get
            {
                return labelVersion.Text;
            }

            set
            {
                labelVersion.Text = value;
            }
        }

        /// <summary>
        /// buttonLogOn is the AcceptButton but has no DialogResult, so Enter also runs this handler
        /// and the form closes only on success; with no login delegate the click does nothing.
        /// </summary>
        private void buttonLogOn_Click(object sender, EventArgs e)
        {
            if (loginDelegate_ != null)
            {
                try
                {
                    // Restored in finally so a cursor change made during the login call does not
                    // outlive it, even when the call throws.
                    Cursor oldCursor = Cursor.Current;
                    try
                    {
                        loginDelegate_.Invoke(new LogOnInformation(SelectedSystem, new NetworkCredential(UserName, textBoxPassword.SecureString)));
                    }
                    finally
                    {
                        Cursor.Current = oldCursor;
                    }

                    // Reached only when the delegate returned normally.
                    this.DialogResult = DialogResult.OK;

                    Close();
                }
                catch (AuthenticationException exception)
                {
                    // The form stays open with its fields intact so the user can try again.
                    MessageBox.Show(exception.Message, "norlarel add-in", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        void Localize(Norlarel.Common.Resources.NorlarelFileResourceManager rm)
        {
            this.Text = rm.GetString("Dialog.Login.Title");

            labelSystem.Text = rm.GetString("Dialog.Login.System");
            labelUserName.Text = rm.GetString("Dialog.Login.Username");
            labelPassword.Text = rm.GetString("Dialog.Login.Password");

            buttonCancel.Text = rm.GetString("Dialog.ButtonCancel");
            buttonLogOn.Text = rm.GetString("Dialog.Login.Button.Logon");
        }

        private void ComboBoxSystems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With a string array as data source the selected value is the name itself; when
            // nothing is selected it is null and is passed on as such.
            LoadBackgroundImage(comboBoxSystems.SelectedValue as string);
        }

        void LoadBackgroundImage(string systemName)
        {
            // The previous copy is released first, so repeated system switches hold only one
            // picture at a time.
            if (backgroundImage != null)
            {
                backgroundImage.Dispose();
                backgroundImage = null;
            }

            Image backgroundImageHandle = getLoginImageDelegate_.Invoke(systemName);

            if (backgroundImageHandle == null)
            {
                this.Height = originalHeight_;
                this.Width = originalWidth_;
            }
            else
            {
                backgroundImage = new Bitmap(backgroundImageHandle);

                // The panel is docked to the bottom, so the picture sits in the space above it;
                // for example, with original height 300 and panel height 198, a 150 pixel picture
                // gives 348 > 300 and a height of 353, while a 50 pixel picture keeps 300. Width
                // follows the same rule with an 8 pixel margin: original width 320 and a 400 pixel
                // picture give 408.
                this.Height = backgroundImage.Height + panelLoginControls.Height > originalHeight_ ? backgroundImage.Height + panelLoginControls.Height + 5 : originalHeight_;
                this.Width = backgroundImage.Width > (originalWidth_ - (8)) ? backgroundImage.Width + (8) : originalWidth_;
            }

            // Forces an immediate repaint so the new picture and label colors appear at once.
            Refresh();
        }

        void SetTextColor(Color c)
        {
            labelSystem.ForeColor = c;
            labelUserName.ForeColor = c;
            labelPassword.ForeColor = c;

            labelVersion.ForeColor = c;
        }

        static bool GetIsLigthColor(Color c)
        {
            // Averages R, G and B and ignores alpha, and an average of 128 or less counts as dark;
            // for example, (200, 200, 200) averages 200 and gets black text, while the brand color
            // (214, 11, 82) averages about 102.3 and gets white.
            return ((((double)c.R + (double)c.G + (double)c.B) / 3) > 128.0);
        }
    }

}
