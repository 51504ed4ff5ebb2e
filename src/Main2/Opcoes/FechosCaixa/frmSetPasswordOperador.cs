/*
 * Lets the logged-in operator change their own password. The current password is checked through
 * the same login lookup the login uses; only then is the new one, typed twice, hashed with a fresh
 * salt and written to the utilizadores row. Alterar does all the checks and returns a message
 * rather than throwing. The form shows that message and stays open, and it closes with OK only
 * after a successful change. Run reports that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;
using QuabeLor.Utils;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa
{
    /// <summary>
    /// The operator changes the password of the login: the current one, then the new one twice.
    /// The new one is stored as a salted SHA-256 hash (as the login checks it).
    /// </summary>
    internal class frmSetPasswordOperador : Form
    {
        /// <summary>
        /// May be null; Alterar refuses that case with a message instead of failing.
        /// </summary>
        private readonly Utilizador _operador;
        private readonly TextBox txtActual = new TextBox();
        private readonly TextBox txtNova = new TextBox();
        private readonly TextBox txtConfirmar = new TextBox();
        private readonly Label lblErro = new Label();
        private readonly MioBotao btnOk = new MioBotao();
        private readonly MioBotao btnCancelar = new MioBotao();

        public frmSetPasswordOperador(Utilizador operador)
        {
            _operador = operador;
            Text = MioResources.AlterarPassword;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 230);
            Linha(15, "Palavra-passe actual", txtActual);
            Linha(55, "Nova palavra-passe", txtNova);
            Linha(95, "Confirmar", txtConfirmar);
            lblErro.SetBounds(15, 135, 390, 25);
            lblErro.ForeColor = Color.Red;
            btnOk.Text = "OK";
            btnOk.SetBounds(210, 170, 95, 45);
            btnOk.Click += (s, e) => botOk();
            btnCancelar.Text = "Cancelar";
            btnCancelar.SetBounds(310, 170, 95, 45);
            btnCancelar.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lblErro, btnOk, btnCancelar });
            // Enter in any of the boxes runs the same checks as the OK button.
            AcceptButton = btnOk;
        }

        /// <summary>
        /// Adds one labelled, masked input row at height y; the label sits 3 pixels lower so its
        /// text lines up with the box.
        /// </summary>
        private void Linha(int y, string texto, TextBox caixa)
        {
            Label l = new Label { Text = texto };
            l.SetBounds(15, y + 3, 170, 25);
            caixa.SetBounds(190, y, 215, 25);
            caixa.PasswordChar = '*';
            Controls.Add(l);
            Controls.Add(caixa);
        }

        private void botOk()
        {
            // Alterar returns null on success, so any text here is an error; the form stays open
            // with the boxes as typed.
            string erro = Alterar(_operador, txtActual.Text, txtNova.Text, txtConfirmar.Text);
            if (erro != null)
            {
                lblErro.Text = erro;
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>Checks the current password and stores the new one; the error to show, or null when changed.</summary>
        internal static string Alterar(Utilizador operador, string actual, string nova, string confirmar)
        {
            // Checks run in this order, so a wrong current password is reported even when the new
            // one is also empty or mismatched.
            if (operador == null)
                return "Sem operador.";
            // A null result from the login lookup with the typed password means the current
            // password does not match.
            if (Utilizador.GetOperadorByLogin(Sige3AppBase.Database, operador.Login, actual) == null)
                return "A palavra-passe actual não está correcta.";
            if (string.IsNullOrEmpty(nova))
                return "A nova palavra-passe está vazia.";
            if (nova != confirmar)
                return "As palavras-passe não coincidem.";
            // A new salt is made on every change; the hash and its salt are written together in
            // one update, matched by @p0 (the id), @p1 (the hash) and @p2 (the salt).
            string salt = Validacao.GenerateSalt();
            Sige3AppBase.Database.Execute("update utilizadores set password = @p1, salt = @p2 where id = @p0",
                operador.ID, Validacao.CalculateSha256(nova, salt), salt);
            return null;
        }

        /// <summary>
        /// True only when the password was changed; cancel or closing the window gives false.
        /// </summary>
        internal static bool Run(Utilizador operador)
        {
            using (frmSetPasswordOperador frm = new frmSetPasswordOperador(operador))
                return frm.ShowDialog() == DialogResult.OK;
        }
    }
}
