/*
 * frmUserSearch.Run passes straight through to frmGrupo.Run, and UserSearchResult is the value
 * those search dialogs return. The parameterless constructor gives Cancel. The Utilizador and
 * Terceiro constructors each give Ok with only that one reference set. Callers check IsOk and then
 * read Utilizador, which is null when the result came from a Terceiro.
 */
using System.Windows.Forms;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.UserSearch
{
    class frmUserSearch
    {
        public static UserSearchResult Run()
        {
            
            return frmGrupo.Run();            
        }

    }

    public class UserSearchResult
    {
        public enum Results
        {
            Ok,
            Cancel
        }
        private Terceiro _t;
        private Utilizador _ut;
        private Results _resut;

        public UserSearchResult()
        {
            _resut = UserSearchResult.Results.Cancel;
        }

        /// <summary>
        /// The result is Ok even when ut is null, so callers null-check Utilizador after IsOk.
        /// </summary>
        public UserSearchResult(Utilizador ut)
        {
            _resut = UserSearchResult.Results.Ok;
            _ut = ut;
        }

        public UserSearchResult(Terceiro t)
        {
            _resut = UserSearchResult.Results.Ok;
            _t = t;
        }

        public Terceiro Terceiro
        {
            get { return _t; }
        }

        public Utilizador Utilizador
        {
            get
            {
                   return _ut;
            }
        }

        public Results Result
        {
            get
            {
                return _resut;
            }
        }

        public bool IsOk
        {
            get { return _resut == Results.Ok; }
        }

        /// <summary>
        /// There are only two Results values, so IsCancel is always the opposite of IsOk.
        /// </summary>
        public bool IsCancel
        {
            get{return _resut == Results.Cancel;}
        }
    }
}
