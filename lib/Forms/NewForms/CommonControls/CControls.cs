/*
 * Supplies the controls of the newer forms. Each constructor that takes a container adds the
 * control to it. Most of the logic is in the combo box. Its DataSource setter can copy the bound
 * list, sort it by the text each item shows, and put a sentinel "none" item at the front.
 * SelectedItem and OnFormat then turn that sentinel into null and into NullName.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms.Common;

namespace QuabeLor.Forms.NewForms.CommonControls
{
    /// <summary>Label of the newer forms.</summary>
    public class CLabel : Label
    {
        public CLabel() { }

        public CLabel(IContainer container)
        {
            container.Add(this);
        }
    }

    /// <summary>Button of the newer forms (the MioBotao drawing).</summary>
    public class CButton : MioBotao
    {
        public CButton() { }

        public CButton(IContainer container)
        {
            container.Add(this);
        }
    }

    /// <summary>Text box of the newer forms; OnlyNumbers accepts digits only.</summary>
    public class CTextBox : TextBox
    {
        public CTextBox() { }

        public CTextBox(IContainer container)
        {
            container.Add(this);
        }

        public bool OnlyNumbers { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Control characters such as backspace are let through, so a digits-only box can still
            // be edited.
            if (OnlyNumbers && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Combo box over a list (DataSource): sorted by the shown text with AutoSort, with a first
    /// "none" item (NullName) when CanHaveNull; typing searches unless DisableSearch.
    /// </summary>
    public class CComboBox : ComboBox
    {
        /// <summary>
        /// Sentinel put first in the list as the "none" entry. SelectedItem and OnFormat recognise
        /// it with Equals.
        /// </summary>
        private const string Nenhum = "\u0001";

        public CComboBox()
        {
            NullName = "";
        }

        /// <summary>
        /// Chains to the parameterless constructor, so NullName starts as "" rather than null.
        /// </summary>
        public CComboBox(IContainer container) : this()
        {
            container.Add(this);
        }

        public bool AutoSort { get; set; }
        public bool CanHaveNull { get; set; }
        public string NullName { get; set; }
        /// <summary>The list starts with nothing selected.</summary>
        public bool ConstrutorVazio { get; set; }
        public bool DisableSearch { get; set; }
        public bool InListRefresh { get; set; }

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                System.Collections.IEnumerable lista = value as System.Collections.IEnumerable;
                // A null or non-enumerable value, or a list that needs neither sorting nor a none
                // item, is bound as given without being copied.
                if (lista == null || (!AutoSort && !CanHaveNull))
                {
                    base.DataSource = value;
                }
                else
                {
                    List<object> itens = new List<object>();
                    foreach (object o in lista)
                    {
                        itens.Add(o);
                    }
                    if (AutoSort)
                    {
                        // Items are ordered case-insensitively by their displayed text, so "apple"
                        // comes before "Banana".
                        itens.Sort((a, b) => string.Compare(GetItemText(a), GetItemText(b), true));
                    }
                    if (CanHaveNull)
                    {
                        // The none item is inserted after sorting, so it always stays first.
                        itens.Insert(0, Nenhum);
                    }
                    base.DataSource = itens;
                }
                if (ConstrutorVazio)
                {
                    // Clears any selection left by binding, so the box starts with nothing chosen.
                    SelectedIndex = -1;
                }
                // The style is reapplied on every assignment, so DisableSearch must be set before
                // DataSource to take effect.
                DropDownStyle = DisableSearch ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                AutoCompleteMode = DisableSearch ? AutoCompleteMode.None : AutoCompleteMode.SuggestAppend;
                AutoCompleteSource = DisableSearch ? AutoCompleteSource.None : AutoCompleteSource.ListItems;
            }
        }

        /// <summary>The chosen item (null for the "none" item).</summary>
        public new object SelectedItem
        {
            // The sentinel becomes null, so callers never see it.
            get { object o = base.SelectedItem; return Nenhum.Equals(o) ? null : o; }
            // With CanHaveNull, null selects the none item; otherwise null is passed to the base.
            set { base.SelectedItem = value ?? (CanHaveNull ? Nenhum : null); }
        }

        /// <summary>The chosen item as T, or null.</summary>
        public T GetSelected<T>() where T : class
        {
            // Gives null both for the none item and for an item that is not a T.
            return SelectedItem as T;
        }

        protected override void OnFormat(ListControlConvertEventArgs e)
        {
            if (Nenhum.Equals(e.ListItem))
            {
                // Returning here skips the base call, so Format handlers cannot replace NullName
                // with the sentinel's own text.
                e.Value = NullName;
                return;
            }
            base.OnFormat(e);
        }
    }

    /// <summary>Date picker of the newer forms.</summary>
    public class CDateTime : DateTimePicker { }
}
