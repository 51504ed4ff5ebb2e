using SecurityNS;

namespace QuabeLor.Data.Sige3
{
    /// <summary>An action that needs a permission, known by its name.</summary>
    public class secProfileAction
    {
        public secProfileAction(string actionName)
        {
            ActionName = actionName;
        }

        public string ActionName { get; private set; }

        /// <summary>True when the current operator may do it.</summary>
        public bool Disponivel
        {
            get { return Securities.CheckSecurity(this).Ok; }
        }
    }
}
