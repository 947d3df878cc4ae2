/*
 * Two small holder types for the advanced-search dialog. OperatorEx pairs a display name with the
 * operator token that goes into a filter expression. ConditionObject gathers the controls of one
 * condition row and its row index, and turns that row's relation combo text into the keyword that
 * joins it to the previous clause.
 */
namespace PELRADOR.Common.UC.TsrList
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The combo boxes show Name through DisplayMember, while the search dialog reads Value to
    /// build the filter clause.
    /// </summary>
    internal class OperatorEx
    {
        private string name;
        private string value;

        public OperatorEx(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }
    }

    /// <summary>
    /// The search dialog fills one of these per visible row and uses it both to read the row's
    /// input on OK and to find the row's controls again when it is deleted.
    /// </summary>
    internal class ConditionObject
    {
        /// <summary>
        /// Matches the number in the row's control names, so a delete link's name can be traced
        /// back to its row.
        /// </summary>
        private int index;
        private PELRADOR.Common.UC.Cmb.CmbBase cmbField;
        private PELRADOR.Common.UC.Cmb.CmbBase cmbOpe;
        private PELRADOR.Common.UC.Cmb.CmbBase cmbRelation;
        private LinkLabel llbDel;
        private PELRADOR.Common.UC.Txt.TxtBase txtValue;

        public PELRADOR.Common.UC.Cmb.CmbBase CmbField
        {
            get
            {
                return this.cmbField;
            }
            set
            {
                this.cmbField = value;
            }
        }

        public PELRADOR.Common.UC.Cmb.CmbBase CmbOpe
        {
            get
            {
                return this.cmbOpe;
            }
            set
            {
                this.cmbOpe = value;
            }
        }

        public PELRADOR.Common.UC.Cmb.CmbBase CmbRelation
        {
            get
            {
                return this.cmbRelation;
            }
            set
            {
                this.cmbRelation = value;
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        /// <summary>
        /// The first row has no relation combo, so a null combo joins with " and ". Otherwise text
        /// containing 并 (as in the first relation option) gives " and " and anything else gives "
        /// or ". The surrounding spaces let callers concatenate clauses directly.
        /// </summary>
        public string Relation
        {
            get
            {
                if (this.cmbRelation == null)
                {
                    return " and ";
                }
                if (this.cmbRelation.Text.Contains("并"))
                {
                    return " and ";
                }
                return " or ";
            }
        }

        public PELRADOR.Common.UC.Txt.TxtBase TxtValue
        {
            get
            {
                return this.txtValue;
            }
            set
            {
                this.txtValue = value;
            }
        }

        public LinkLabel LlbDel
        {
            get
            {
                return this.llbDel;
            }
            set
            {
                this.llbDel = value;
            }
        }
    }
}
