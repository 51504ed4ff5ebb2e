/*
 * Full-screen borderless message form; a null or empty message is replaced by a generic error
 * text.
 */
using System;
using System.Windows.Forms;

using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public partial class frmMensagemKiosk : Form
    {
        public frmMensagemKiosk(string msg)
        {
            InitializeComponent();
            if (String.IsNullOrEmpty(msg)) msg = MioResources.OcorreuUmErro;
            labelinfo.Text = msg;
        }
    }
}
