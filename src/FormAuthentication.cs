/*
 * Modal credential prompt. OK stores the trimmed text of both boxes in Username and Password and
 * closes with DialogResult.OK. Cancel closes with DialogResult.Cancel and leaves both properties
 * unset, so callers read them only after an OK result.
 */
using System;
using System.Windows.Forms;

namespace DBProjectUtil
{
    public partial class FormAuthentication : Form
    {
        public string Username { get; set; }
        public string Password { get; set; }

        public FormAuthentication()
        {
            InitializeComponent();
        }

        private void FormAuthentication_Load(object sender, EventArgs e)
        {
            // Moves the cursor into the username box when the form loads, so typing starts there.
            textBoxUsername.Focus();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Leading and trailing spaces are removed from the password as well as from the
            // username.
            this.Username = this.textBoxUsername.Text.Trim();
            this.Password = this.textBoxPassword.Text.Trim();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
