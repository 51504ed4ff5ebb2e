using QuabeLor.Sige3.Business;
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Hardware;

namespace QuabeLor.Business.Config.RedeSIGE.Postos
{
    /// <summary>A device connected to a terminal (table postos_hardware).</summary>
    public class PostoHardware
    {
        public int ID { get; set; }
        public HardwareTipos Tipo { get; set; }
        /// <summary>The serial port (or device name) the device answers on.</summary>
        public string Porta { get; set; }
        /// <summary>The network settings of a device on the network (corPostoHardwareExtra).</summary>
        public object PostoHardwareExtra { get; set; }
    }

    /// <summary>The network address and sales login of a device on the network.</summary>
    public class corPostoHardwareExtra
    {
        public string IP { get; set; }
        public string UserVendas { get; set; }
        public string PasswordVendas { get; set; }
    }

    /// <summary>The devices of a terminal.</summary>
    public class PostoHardwareList : List<PostoHardware>
    {
        public static PostoHardwareList SelectByPosto(Sige3Database db, int postoId)
        {
            PostoHardwareList l = new PostoHardwareList();
            foreach (DataRow r in db.Query("select * from postos_hardware where posto_id = @p0 order by id", postoId).Rows)
                l.Add(new PostoHardware
                {
                    ID = (int)r["id"],
                    Tipo = (HardwareTipos)Enum.Parse(typeof(HardwareTipos), (string)r["tipo"]),
                    Porta = r["porta"] as string,
                    PostoHardwareExtra = new corPostoHardwareExtra { IP = r["ip"] as string, UserVendas = r["utilizador"] as string, PasswordVendas = r["password"] as string }
                });
            return l;
        }

        private static PostoHardware Get(Posto posto, HardwareTipos tipo)
        {
            return posto == null ? null : posto.Hardware.Find(h => h.Tipo == tipo);
        }

        public static PostoHardware GetTPA(Posto posto) { return Get(posto, HardwareTipos.TPA); }
        public static PostoHardware GetTPAIngenico(Posto posto) { return Get(posto, HardwareTipos.TPAIngenico); }
        public static PostoHardware GetCashDro(Posto posto) { return Get(posto, HardwareTipos.CashDro); }
        public static PostoHardware GetCashLogy(Posto posto) { return Get(posto, HardwareTipos.CashLogy); }
        public static PostoHardware GetNewVision(Posto posto) { return Get(posto, HardwareTipos.NewVision); }

        /// <summary>This terminal has a card terminal (TPA).</summary>
        public static bool TemTPA()
        {
            Posto p = Sige3AppBase.Info.Computer;
            return GetTPA(p) != null || GetTPAIngenico(p) != null;
        }

        /// <summary>This terminal takes coins and notes: a coin or note reader, or the NewVision kiosk.</summary>
        public static bool TemMoneyReader()
        {
            Posto p = Sige3AppBase.Info.Computer;
            return p != null && p.Hardware.Exists(h => h.Tipo >= HardwareTipos.LeitorMoedas && h.Tipo <= HardwareTipos.LeitorNotasVtiSmileySerial || h.Tipo == HardwareTipos.NewVision);
        }
    }
}
