/*
 * Shows the help screen; KeyPreview sends keys to the form's KeyUp handler, which closes it on
 * Escape.
 */
using System.Windows.Forms;

namespace BRINOTRA.sys
{
    public partial class FrmSysHelp : Form
    {
        public FrmSysHelp()
        {
            InitializeComponent();
        }

        private void FrmSysHelp_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                Close();
            }
        }

    }
}
