/*
 * A modal picker that lists requisition documents still to be closed, sorted by supplier name. It
 * returns the chosen Documento when Seleccionar is pressed, and null when the dialog is closed or
 * nothing is selected. Each row keeps the document object itself in a hidden first column, and
 * GetSelected reads it back from there.
 */
using System;
using System.Windows.Forms;
using QuabeLor.Business.Documentos;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Business;
using QuabeLor.Strings;
using QuabeLor.Sige3.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    class frmRequisicoes : frmBaseGrid
    {
        public frmRequisicoes(): base (MioResources.Requisicoes)
        {
        }

        protected override void AddCols()
        {
            // Hidden column holding the Documento object for each row.
            grid.AddCol( MioResources.Obj, false);
            grid.AddCol (MioResources.Data, Gridx2.Align.Center);
            // AddCol appends, so the last column is the one just added.
            DataGridViewColumn col = grid.Columns[grid.Columns.Count - 1];
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col.FillWeight = 30;

            grid.AddCol(MioResources.Referencia, Gridx2.Align.Left);
            col = grid.Columns[grid.Columns.Count - 1];
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col.FillWeight = 30;

            grid.AddCol(MioResources.Fornecedor, Gridx2.Align.Left);
            col = grid.Columns[grid.Columns.Count - 1];
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.FillWeight = 40;


        }

        protected override void ResizeColumns()
        {
            grid.Columns[1].Width = 80;
            grid.Columns[3].Width = 600;
        }

        protected override void LoadGrid()
        {


            DocumentoList list = DocumentoList.SelectRequisicoesPorFechar(Sige3AppBase.Database);
            // Rows are ordered by the third-party name before being added.
            list.Sort(CompareNome);
            foreach (Documento doc in list)
                grid.Rows.Add(doc, doc.DataAsStr, doc.Descricao, doc.TerceiroNome);
        }

        private int CompareNome(Documento a1, Documento a2)
        {
            return MioCompare.String(a1.TerceiroNome, a2.TerceiroNome);
        }

        protected override void AddBots()
        {
            NewBotao(MioResources.Seleccionar, Properties.Resources.IconOk, new BotTag(new BotTag.Event_Click(botOK), null));
            NewBotao(MioResources.Fechar, Properties.Resources.IconCancel, new BotTag(new BotTag.Event_Click(botSair), null));
        }

        private void botOK()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void botSair()
        {
            Close();
        }

        internal static Documento Run()
        {
            Documento doc = null;
            bool bactive = frmMain.Active;
            frmMain.Active = false;
            
            frmRequisicoes form = new frmRequisicoes();

            // GetSelected runs before Dispose while the grid still holds its rows.
            if (form.ShowDialog() == DialogResult.OK)
            {
                doc = form.GetSelected();
            }
            form.Close();
            form.Dispose();

            frmMain.Active = bactive;

            return doc;
        }

        private Documento GetSelected()
        {
            int index = grid.SelectedRowIndex;
            if (index < 0)
                return null;
            // Reads the object from hidden column 0 of the selected row.
            return (Documento)grid[0, index].Value;
        }
    }
}
