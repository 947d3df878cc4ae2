/*
 * Runs the tool as a standalone Windows Forms application with FrmTableData as its main window;
 * the process ends when that form closes.
 */
using System;
using System.Windows.Forms;
using AcPl = Autodesk.AutoCAD.Windows;
using AcRx = Autodesk.AutoCAD.Runtime;
using AcEd = Autodesk.AutoCAD.EditorInput;
using AcGi = Autodesk.AutoCAD.GraphicsInterface;
using AcGe = Autodesk.AutoCAD.Geometry;
using AcDb = Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Tools.TableConvertGrid.BLL;

namespace PELRADOR.Tools.TableConvertGrid
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Both settings must be made before any window is created, which is why they come
            // before Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new FrmTableData());
        }
    }//end
}//ns
