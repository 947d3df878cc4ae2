/*
 * Plain WinForms Button subclass; its constructor only calls the base constructor.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using PELRADOR.Common.UC.Properties;

namespace PELRADOR.Common.UC.Btn
{
    public class BtnBase : Button
    {
        public BtnBase():base()
        {
            

        }   
   
        }
    }
