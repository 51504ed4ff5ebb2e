/*
 * Shows a modal login dialog built entirely in code and checks the operator against the database.
 * The constructor lays out the login and password rows, fills the entity list with the active
 * entities and preselects the first, then hides that list until the caller sets EntidadeVisible.
 * Pressing Entrar, or Enter through AcceptButton, calls Entrar, which looks the operator up by
 * login and password. On success it stores the operator and the selected entity and closes the
 * dialog with OK; on failure it shows a message and clears the password. Cancel closes the dialog
 * without any check.
 */
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Forms.SIGE3
{
    /// <summary>
    /// Login of the operator: login and password checked against the stored user, and the entity to
    /// work in when EntidadeVisible.
    /// </summary>
    public class frmLogin : Form
    {
        private readonly TextBox _login = new TextBox();
        private readonly TextBox _password = new TextBox();
        private readonly ComboBox _entidades = new ComboBox();
        private readonly Label _lentidade = new Label();
        private readonly Label _erro = new Label();

        public frmLogin(AplicacaoTipos aplicacao)
        {
            // The enum value is joined in through its ToString, so the title shows the member's
            // name.
            Text = "SIGE3 " + aplicacao + " - Entrar";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(360, 210);
            _password.PasswordChar = '*';
            _entidades.DropDownStyle = ComboBoxStyle.DropDownList;
            _erro.ForeColor = Color.Red;
            _lentidade.Text = "Entidade";
            // Linha adds its own label and box to Controls, so only the remaining controls are
            // added further down.
            Linha(10, "Operador", _login);
            Linha(45, "Palavra-passe", _password);
            _lentidade.SetBounds(10, 83, 110, 20);
            _entidades.SetBounds(120, 80, 225, 24);
            _erro.SetBounds(10, 115, 340, 36);
            Button ok = new Button { Text = "Entrar" };
            // The OK button has no DialogResult of its own, so the dialog closes with OK only when
            // Entrar succeeds; Cancel closes with no checks.
            Button cancel = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            ok.SetBounds(160, 160, 90, 32);
            cancel.SetBounds(255, 160, 90, 32);
            ok.Click += (s, e) => Entrar();
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { _lentidade, _entidades, _erro, ok, cancel });
            // Each entity appears in the list through its ToString.
            foreach (Entidade en in Entidade.GetActivas(Sige3AppBase.Database))
                _entidades.Items.Add(en);
            // Preselecting the first entry keeps SelectedItem non-null whenever at least one
            // active entity exists, even while the list is hidden.
            if (_entidades.Items.Count > 0)
                _entidades.SelectedIndex = 0;
            // The entity chooser starts hidden; callers that need an entity set EntidadeVisible to
            // true after construction.
            EntidadeVisible = false;
        }

        /// <summary>
        /// The label sits 3 pixels lower than its box so the text lines up with the box's text;
        /// every box starts at x 120, beside 110-pixel labels.
        /// </summary>
        private void Linha(int y, string texto, TextBox caixa)
        {
            Label l = new Label { Text = texto };
            l.SetBounds(10, y + 3, 110, 20);
            caixa.SetBounds(120, y, 225, 24);
            Controls.Add(l);
            Controls.Add(caixa);
        }

        /// <summary>Shows the choice of entity.</summary>
        public bool EntidadeVisible
        {
            get { return _entidades.Visible; }
            // The label and the combo are shown or hidden together.
            set { _entidades.Visible = _lentidade.Visible = value; }
        }

        public string Login { get { return _login.Text; } set { _login.Text = value; } }
        public string Password { get { return _password.Text; } set { _password.Text = value; } }
        /// <summary>
        /// Erro stays empty until a failed attempt.
        /// </summary>
        public string Erro { get { return _erro.Text; } }

        public Utilizador Utilizador { get; private set; }
        public Entidade Entidade { get; private set; }

        /// <summary>Checks the operator; closes with OK when accepted, otherwise shows why not.</summary>
        public bool Entrar()
        {
            // Utilizador is overwritten on every attempt, so it is null again after a failed one.
            Utilizador = Utilizador.GetOperadorByLogin(Sige3AppBase.Database, _login.Text, _password.Text);
            if (Utilizador == null)
            {
                _erro.Text = "Operador ou palavra-passe inválidos.";
                // The password is cleared so it must be typed again, while the login is kept.
                _password.Text = "";
                return false;
            }
            // The entity is read even when the chooser is hidden; "as" gives null when nothing is
            // selected.
            Entidade = _entidades.SelectedItem as Entidade;
            // Setting DialogResult on a form shown with ShowDialog closes it.
            DialogResult = DialogResult.OK;
            return true;
        }
    }
}
