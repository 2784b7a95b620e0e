// Stand-in for the SecureStringTextBox control library (LogOnForm's password box): a TextBox
// whose typed or assigned text is kept in a SecureString, while the box itself holds only mask
// characters. Only what LogOnForm uses: Text set, SecureString get, PasswordChar (inherited).
using System.Security;
using System.Windows.Forms;

namespace SecureStringTextBox
{
    public class SSTextBox : TextBox
    {
        private const char Mask = '*';
        private SecureString secureString_ = new SecureString();

        public SSTextBox()
        {
            // Pasted or cut text would bypass the key handling below.
            ShortcutsEnabled = false;
        }

        /// <summary>
        /// The text as typed or assigned.
        /// </summary>
        public SecureString SecureString
        {
            get { return secureString_; }
        }

        /// <summary>
        /// Reading gives the mask characters; assigning replaces the secure text.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                secureString_.Clear();
                foreach (char c in value ?? string.Empty)
                {
                    secureString_.AppendChar(c);
                }
                base.Text = new string(Mask, secureString_.Length);
                SelectionStart = secureString_.Length;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (SelectionLength == 0 && SelectionStart < secureString_.Length)
                {
                    SelectionLength = 1;
                }
                Replace(null);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\b')
            {
                if (SelectionLength == 0 && SelectionStart > 0)
                {
                    SelectionStart--;
                    SelectionLength = 1;
                }
                Replace(null);
                e.Handled = true;
            }
            else if (!char.IsControl(e.KeyChar))
            {
                Replace(e.KeyChar);
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Replaces the selection with c (or removes it when c is null), in the secure text and in
        /// the masked text alike, and puts the caret after the change.
        /// </summary>
        private void Replace(char? c)
        {
            int start = SelectionStart;
            for (int i = 0; i < SelectionLength && start < secureString_.Length; i++)
            {
                secureString_.RemoveAt(start);
            }
            if (c.HasValue)
            {
                secureString_.InsertAt(start++, c.Value);
            }
            base.Text = new string(Mask, secureString_.Length);
            SelectionStart = start;
            SelectionLength = 0;
        }
    }
}
