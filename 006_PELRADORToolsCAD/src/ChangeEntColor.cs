/*
 * Lets the user pick entities and then a colour from AutoCAD's colour dialog, and applies that
 * colour's index to each picked entity through CADEntEdit.ChangeEntColor in one transaction.
 * Nothing changes if the selection or the dialog is cancelled.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using PELRADOR.Common.CAD;
using System.Windows.Forms;

namespace PELRADOR.Tools.CAD
{
    /// <summary>
    /// 修改对象颜色
    /// </summary>
    public class ChangeEntColor
    {
        /// <summary>
        /// These are captured from the document that is active at construction.
        /// </summary>
        Document doc = null;
        Database db = null;
        Editor ed = null;
        public ChangeEntColor()
        {
            doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
        }

        public void ToChangeEntColor()
        {
            try
            {
                ObjectId[] entIds = { };
                if (CADInteract.SelectEntIds(ed, "\n请选择一个或多个需要改变颜色的对象", out entIds))
                {
                    #region 修改颜色
                    Autodesk.AutoCAD.Windows.ColorDialog cld = new Autodesk.AutoCAD.Windows.ColorDialog();
                    DialogResult isOk = cld.ShowDialog();
                    if (isOk == DialogResult.OK)
                    {
                        using (Transaction trans = doc.TransactionManager.StartTransaction())
                        {
                            for (int i = 0; i < entIds.Length; i++)
                            {
                                ObjectId entId = entIds[i];
                                Entity ent = trans.GetObject(entId, OpenMode.ForWrite) as Entity;
                                CADEntEdit.ChangeEntColor(db, trans, ent, cld.Color.ColorIndex);
                            }
                            // The commit runs once, after the loop. If an exception is thrown
                            // earlier, the transaction is disposed uncommitted and none of the
                            // colour changes are kept.
                            trans.Commit();
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
