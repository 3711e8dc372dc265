/*
 * Borderless splash showing the name and ProductVersion; its timer, enabled at 1500 ms, stops
 * itself and closes the form on the first tick.
 */
using System;
using System.Windows.Forms;

namespace SecretHolder
{
    public partial class FrmSplash : Form
    {
        public FrmSplash()
        {
            InitializeComponent();
            lblVersion.Text = "バージョン " + Application.ProductVersion;
        }

        private void tmrClose_Tick(object sender, EventArgs e)
        {
            //少し表示したら閉じて、メイン画面を開かせる
            tmrClose.Stop();
            Close();
        }
    }
}
