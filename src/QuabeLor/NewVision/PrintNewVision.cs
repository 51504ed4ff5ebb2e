/*
 * Prints slips on a receipt printer through the shared NewHardwareLayer.NewHardware object: a Z
 * listing of sales and returns by tax rate, a cash closing with its current-account entries, a
 * closing total, and a current cash balance. Each public method sends the school name and address,
 * a title, date and time, and station and operator lines, then its body, and ends with Cut. The Z
 * listing first groups document lines into tax-rate buckets through GetIvas, then prints from
 * those buckets. Only the Z listing catches exceptions; the other methods let them reach the
 * caller.
 */
namespace QuabeLor.NewVision
{
    using QuabeLor.Business;
    using QuabeLor.Business.Config;
    using QuabeLor.Business.Documentos;
    using QuabeLor.Business.Documentos.FechosCaixa;
    using QuabeLor.Business.Documentos.ListagensZ;
    using QuabeLor.Business.Planos;
    using QuabeLor.Data.Sige3;
    using QuabeLor.SIGE3.Reports;
    using QuabeLor.SIGE3.Reports.FechoCaixa2;
    using QuabeLor.SIGE3.Reports.ListagemZ;
    using QuabeLor.Sige3.Business;
    using QuabeLor.Strings;
    using QuabeLor.Types;
    using QuabeLor.Types.Enums2;
    using System;
    using System.Windows.Forms;

    public class PrintNewVision
    {
        /// <summary>
        /// Any exception is shown as full text in a message box and not rethrown, so printing stops
        /// where it failed and Cut is not reached.
        /// </summary>
        public static void Print(ListagemZ fc)
        {
            try
            {
                Escola escola = Escola.Get(null);
                NewHardwareLayer.NewHardware.Print(escola.Nome);
                NewHardwareLayer.NewHardware.Print(escola.Morada);
                NewHardwareLayer.NewHardware.VerticalSpace();
                NewHardwareLayer.NewHardware.PrintTitle(MioResources.ListagemZ);
                NewHardwareLayer.NewHardware.Print(MioResources.N_ + fc.Num);
                // Date and time both come from fc.Data and are printed as two fields on one line,
                // the date as day/month/four-digit year.
                NewHardwareLayer.NewHardware.PrintSeparatedString(MioResources.Data + ":" + fc.Data.ToString("dd/MM/yyyy"), MioResources.Hora + ":" + fc.Data.ToString("HH:mm:ss"));
                NewHardwareLayer.NewHardware.Print(MioResources.Posto + ":" + fc.Posto.Nome);
                NewHardwareLayer.NewHardware.Print(MioResources.Funcionario_a + ":" + fc.OperadorNome);
                NewHardwareLayer.NewHardware.PrintTitle(MioResources.Relatorio_de_vendas);
                // GetIvas runs once, and its result feeds the sales section, the returns section
                // and the three totals below.
                var ivas = GetIvas(fc);
                foreach (var i in ivas)
                {
                    // Buckets are split by IsDevolucao, so each bucket is printed in exactly one
                    // of the two sections.
                    if (!i.IsDevolucao)
                    {
                        // Each bucket prints a header with its rate, count and total, then a rule,
                        // then one line per product. The int cast drops any fraction, so a
                        // quantity of 2.5 prints as 2.
                        NewHardwareLayer.NewHardware.PrintTicketLine(MioResources.Sujeito_a_iva + " " + i.Taxa + "%", (int)i.Quant, i.Total);
                        NewHardwareLayer.NewHardware.PrintHorizontalLine();
                        foreach (var p in i.Produtos)
                            NewHardwareLayer.NewHardware.PrintTicketLine(p.Produto.Descricao, (int)p.Quant, p.Total);
                    }
                }
                NewHardwareLayer.NewHardware.PrintHorizontalLine();
                NewHardwareLayer.NewHardware.PrintTitle(MioResources.Relatorio_de_devolucoes);
                foreach (var i in ivas)
                {
                    if (i.IsDevolucao)
                    {
                        NewHardwareLayer.NewHardware.PrintTicketLine(MioResources.Sujeito_a_iva + " " + i.Taxa + "%", (int)i.Quant, i.Total);
                        NewHardwareLayer.NewHardware.PrintHorizontalLine();
                        foreach (var p in i.Produtos)
                            NewHardwareLayer.NewHardware.PrintTicketLine(p.Produto.Descricao, (int)p.Quant, p.Total);
                    }
                }
                NewHardwareLayer.NewHardware.PrintHorizontalLine();
                NewHardwareLayer.NewHardware.VerticalSpace();
                // Sales, returns and overall totals are read from the grouped result, with
                // quantities truncated to int like the lines above.
                NewHardwareLayer.NewHardware.PrintTicketLine(MioResources.Total_vendas_, (int)ivas.QuantVnd, ivas.TotalVnd);
                NewHardwareLayer.NewHardware.PrintTicketLine(MioResources.Total_dev_, (int)ivas.QuantDev, ivas.TotalDev);
                NewHardwareLayer.NewHardware.PrintTicketLine(MioResources.Total + ":", (int)ivas.Quant, ivas.Total);
                NewHardwareLayer.NewHardware.Print(NewHardwareLayer.NewHardware.GetCenteredString(Sige3AppBase.Instance.SistemaNome + " - www.sige-vendor.example"));
                NewHardwareLayer.NewHardware.VerticalSpace();
                NewHardwareLayer.NewHardware.Cut();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Builds the tax-rate grouping for a Z listing. Each document is classified by type: the
        /// five sale types get 1, credit notes get 0 and every other type gets -1. Only the lines
        /// of classified documents are added, with the second argument of Add set to true for
        /// credit notes so they count as returns. For example, a credit-note line with Quant 3 and
        /// TotalComIva 12.30 is added as a return, and an invoice line with Quant 0 is dropped.
        /// </summary>
        private static ListagemZ_Ivas GetIvas(ListagemZ _lz)
        {
            ListagemZ_Ivas result = new ListagemZ_Ivas();

            for (int i1 = 0; i1 < _lz.Documentos.Count; i1++)
            {
                // quant is a category marker, not a quantity: 1 for a sale, 0 for a return, -1 to
                // skip.
                int quant;
                switch (_lz.Documentos[i1].TipoDocumento.Tipo)
                {
                    case TiposDocumento.FaturaReciboTE:
                    case TiposDocumento.FaturaRecibo_no:
                    case TiposDocumento._VendaaDinheiroTE:
                    case TiposDocumento._VendaaCartaoTE:
                    case TiposDocumento.FaturaSimplificada:
                        quant = 1;
                        break;
                    case TiposDocumento.NotaCredito:
                        quant = 0;
                        break;
                    default:
                        quant = -1;
                        break;
                }
                if (quant != -1)
                {
                    for (int i2 = 0; i2 < _lz.Documentos[i1].Linhas.Count; i2++)
                    {
                        DocumentoLinha lin = _lz.Documentos[i1].Linhas[i2];
                        // Only lines with a product, a positive quantity and a positive total
                        // including tax are added.
                        if (lin.Produto != null && lin.Quant > 0 && lin.TotalComIva > 0)
                            result.Add(lin, quant == 0);
                    }
                }
            }
            // Sorting runs once, after every line has been added, so Print sees the buckets in
            // their final order.
            result.SortDev();
            return result;
        }

        /// <summary>
        /// Prints each current-account entry and sums their Valor into a local total. The quantity
        /// column is always 0 here. With no entries, only the header, a rule and a total of 0 are
        /// printed. Exceptions are not caught.
        /// </summary>
        public static void Print(FechoCaixa fc)
        {
            decimal total = 0;
            NewHardwareLayer.NewHardware.VerticalSpace();
            Escola ee = Escola.Get(null);
            NewHardwareLayer.NewHardware.Print(ee.Nome);
            NewHardwareLayer.NewHardware.Print(ee.Morada);
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.PrintTitle(MioResources.Fecho_de_caixa);
            NewHardwareLayer.NewHardware.PrintSeparatedString(MioResources.Data + ":" + fc.Data.ToString("dd/MM/yyyy"), MioResources.Hora + ":" + fc.Data.ToString("HH:mm:ss"));
            NewHardwareLayer.NewHardware.Print(MioResources.Posto + ":" + fc.Posto.Nome);
            NewHardwareLayer.NewHardware.Print(MioResources.Funcionario_a + ":" + fc.OperadorNome);
            foreach (PlanoCC p in fc.ContaCorrente)
            {
                // Each entry shows only the day and month of its own date, followed by its
                // description.
                NewHardwareLayer.NewHardware.PrintTicketLine(p.Data.ToString("dd/MM") + " " + p.Descricao, 0, p.Valor);
                total += p.Valor;
            }
            NewHardwareLayer.NewHardware.PrintHorizontalLine();
            // The printed total is the sum gathered in the loop above, not a value stored on fc.
            NewHardwareLayer.NewHardware.PrintTicketLine(MioResources.Total + ":", 0, total);
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.Print(NewHardwareLayer.NewHardware.GetCenteredString(Sige3AppBase.Instance.SistemaNome + " - www.sige-vendor.example"));
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.Cut();
        }

        /// <summary>
        /// Uses the same header as the closing slip but prints one total. FechoCaixaTotalTicket
        /// computes it, and CalcularTotais must run before Total is read.
        /// </summary>
        public static void PrintTotal(FechoCaixa fc)
        {
            NewHardwareLayer.NewHardware.VerticalSpace();
            Escola ee = Escola.Get(null);
            NewHardwareLayer.NewHardware.Print(ee.Nome);
            NewHardwareLayer.NewHardware.Print(ee.Morada);
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.PrintTitle(MioResources.SaldoCaixa);
            NewHardwareLayer.NewHardware.PrintSeparatedString(MioResources.Data + ":" + fc.Data.ToString("dd/MM/yyyy"), MioResources.Hora + ":" + fc.Data.ToString("HH:mm:ss"));
            NewHardwareLayer.NewHardware.Print(MioResources.Posto + ":" + fc.Posto.Nome);
            NewHardwareLayer.NewHardware.Print(MioResources.Funcionario_a + ":" + fc.OperadorNome);
            FechoCaixaTotalTicket f = new FechoCaixaTotalTicket(null, fc, false);
            f.CalcularTotais();
            NewHardwareLayer.NewHardware.VerticalSpace();
            // The total is formatted as money by MioConv.MoneyToStr instead of going through a
            // ticket line.
            NewHardwareLayer.NewHardware.Print(MioResources.Total + ":" + MioConv.MoneyToStr(f.Total));
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.Print(NewHardwareLayer.NewHardware.GetCenteredString(Sige3AppBase.Instance.SistemaNome + " - www.sige-vendor.example"));
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.Cut();
        }

        /// <summary>
        /// Prints the current cash balance from application state rather than from a saved closing.
        /// The date and time come from Sige3AppBase.Now, the station and operator from
        /// Sige3AppBase.Info, and the code, name and balance from the configured Caixa. Unlike the
        /// other slips, it has no system-name footer.
        /// </summary>
        public static void ImprimirSaldoCaixa()
        {
            NewHardwareLayer.NewHardware.VerticalSpace();
            Escola ee = Escola.Get(null);
            NewHardwareLayer.NewHardware.Print(ee.Nome);
            NewHardwareLayer.NewHardware.Print(ee.Morada);
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.PrintTitle(MioResources.SaldoCaixa);
            NewHardwareLayer.NewHardware.PrintSeparatedString(MioResources.Data + ":" + Sige3AppBase.Now.ToString("dd/MM/yyyy"), MioResources.Hora + ":" + Sige3AppBase.Now.ToString("HH:mm:ss"));
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.Print(MioResources.Posto + ": " + Sige3AppBase.Info.Computer.Nome);
            NewHardwareLayer.NewHardware.Print(MioResources.Operador_a + ": " + Sige3AppBase.Info.Operator.Nome);
            NewHardwareLayer.NewHardware.Print(MioResources.Codigo + ": " + MioApplication.SIGE.Params.Caixa.Codigo);
            NewHardwareLayer.NewHardware.Print(MioResources.Caixa + ": " + MioApplication.SIGE.Params.Caixa.Nome);
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.VerticalSpace();
            // The balance is printed as the string that SaldoAsStr already provides, with no
            // further formatting here.
            NewHardwareLayer.NewHardware.Print(MioResources.Saldo + ": " + MioApplication.SIGE.Params.Caixa.SaldoAsStr);
            NewHardwareLayer.NewHardware.VerticalSpace();
            NewHardwareLayer.NewHardware.Cut();
        }
    }
}
