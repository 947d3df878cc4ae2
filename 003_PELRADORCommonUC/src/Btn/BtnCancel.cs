/*
 * Button that closes its enclosing Form when clicked, as long as ZP_ExitForm is true, which is the
 * default. Its Text setter never uses the assigned value. Instead it sets the image left and the
 * text right, then writes one of two fixed captions chosen by UpdateText. Because of this,
 * UpdateText must be set before Text for the caption to follow it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using PELRADOR.Common.UC.Properties;
using System.Drawing;

namespace PELRADOR.Common.UC.Btn
{
    public class BtnCancel : BtnBase
    {
        private bool _exitForm = true;
        private bool _updateText = false;

        public BtnCancel()
            : base()
        {
            // The handler is attached in the constructor, so every instance has the close
            // behaviour without any designer wiring.
            this.Click += new EventHandler(BtnCancel_Click);            
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            
            if (_exitForm)
            {
                Control _frmMain = FindForm(this);
                if (_frmMain != null)
                {
                    if (_frmMain is Form)
                        (_frmMain as Form).Close();
                }
            }

        }


        /// <summary>
        /// Walks up the Parent links recursively. It returns the control itself if it is a Form,
        /// otherwise the nearest Form ancestor, or null when the chain ends without one.
        /// </summary>
        private Control FindForm(Control parent)
        {
            if (parent == null || parent is Form)
            {
                return parent;
            }
            else
            {
                return FindForm(parent.Parent);
            }
        }


        public bool ZP_ExitForm
        {
            get
            {
                return _exitForm;
            }
            set
            {
                _exitForm = value;
            }
        }
        public bool UpdateText
        {
            get
            {
                return _updateText;
            }
            set
            {
                _updateText = value;
            }
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                this.ImageAlign = ContentAlignment.MiddleLeft;
                this.TextAlign = ContentAlignment.MiddleRight;
                // A true value gives the &Q caption and false gives the &C caption. The incoming
                // value is discarded either way.
                if (_updateText)
                {
                    base.Text = "退出(&Q)";
                }
                else
                {
                    base.Text = "取消(&C)";
                }
            }
        }

    }
}
