/*
 * Interactive commands for the active drawing that view, add or clear data stored on selected
 * objects, either as extended data through CADXData or as extension records through CADExRecord.
 * Each method first fetches the active document and its editor, then asks the user to pick objects
 * through CADInteract, and for the add commands collects a name and value from frmAddData. All
 * reading or writing then happens inside one transaction that is committed at the end. Any
 * exception is caught and its message is written to the command line, and because the transaction
 * is disposed without a commit, a failed run keeps none of its changes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using PELRADOR.Common.CAD;
using PELRADOR.Common.DAL;
using PELRADOR.Tools.CAD.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELRADOR.Tools.CAD
{
    public class XDataOrEXData
    {
        /// <summary>
        /// 清除框架数据
        /// </summary>
        public void ToClearXData(bool isXData)
        {
            // Receives the FrameData text from TryGetXData, but the text is never read afterwards.
            string value;
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                ObjectId[] eIds;
                // Work happens only when SelectEntIds returns true; otherwise the method ends
                // without opening a transaction.
                if (CADInteract.SelectEntIds(ed, "\n请选择对象", out eIds))
                {
                    using (Transaction ts = doc.TransactionManager.StartTransaction())
                    {
                        for (int i = 0; i < eIds.Length; i++)
                        {
                            // Each selected object is opened for write up front, even in xdata
                            // mode where some of them are then skipped.
                            DBObject dbEnt = ts.GetObject(eIds[i], OpenMode.ForWrite);
                            if (isXData)
                            {
                                // In xdata mode, an object is cleared only when FrameData can be
                                // read from it. The colour is reset only when the removal call
                                // reports true.
                                if (CADXData.TryGetXData(dbEnt, "FrameData", out value))
                                {
                                    //清理框架 
                                    if (CADXData.RemoveAllAppName(dbEnt))
                                    {
                                        //重新设置颜色
                                        CADEntEdit.ChangeEntColor(doc.Database, ts, dbEnt as Entity, ConfigInfo.ClearXDataColor);
                                    }
                                }
                            }
                            else
                            {
                                // Extension-record mode has no FrameData check, so removal is
                                // attempted on every selected object. A success is marked with
                                // ClearEXDataColor rather than ClearXDataColor.
                                if (CADExRecord.RemoveAllAppName(ts, dbEnt as Entity))
                                {
                                    //重新设置颜色
                                    CADEntEdit.ChangeEntColor(doc.Database, ts, dbEnt as Entity, ConfigInfo.ClearEXDataColor);
                                }
                            }

                        }
                        // A single commit covers the whole selection, so an exception on any
                        // object discards the changes already made to the earlier ones.
                        ts.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\n" + ex.Message);
            }
        }
        /// <summary>
        /// 查看框架数据
        /// </summary>
        public void GetXData()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                ObjectId eId;
                if (CADInteract.SelectEnt(ed, "\n请选择一个需要查看扩展数据的对象", out eId))
                {
                    using (Transaction ts = doc.TransactionManager.StartTransaction())
                    {
                        // The transaction is only read from and never committed. Disposing it
                        // discards nothing of value.
                        Autodesk.AutoCAD.DatabaseServices.Entity ent = ts.GetObject(eId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;
                        Dictionary<string, string> dicXData = CADXData.GetDicXDataForString(ent);
                        foreach (string key in dicXData.Keys)
                        {
                            // Each key goes on its own line with its value on the next line,
                            // indented by two tabs. For example, key A with value 1 prints a
                            // newline, A, a newline, two tabs, and then 1.
                            ed.WriteMessage("\n" + key + "\n\t\t" + dicXData[key]);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\n" + ex.Message);
            }
        }
        /// <summary>
        /// 增加框架数据
        /// </summary>
        public void AddXData()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                ObjectId eId;
                if (CADInteract.SelectEnt(ed, "\n请选择一个需要查看扩展数据的对象", out eId))
                {
                    frmAddData frm = new frmAddData();
                    // The dialog runs before any transaction starts, so cancelling it leaves the
                    // drawing untouched.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        using (Transaction ts = doc.TransactionManager.StartTransaction())
                        {
                            // The RegAppTable is opened for write and handed to SetXDataEasy
                            // together with the database and the transaction.
                            RegAppTable rat = ts.GetObject(db.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
                            Autodesk.AutoCAD.DatabaseServices.Entity ent = ts.GetObject(eId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;
                            CADXData.SetXDataEasy(db, ts, rat, ent, frm.StrName, frm.StrValue);
                            ts.Commit();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\n" + ex.Message);
            }
        }
        /// <summary>
        /// 添加扩展记录
        /// </summary>
        public void AddEXData()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                ObjectId eId;
                if (CADInteract.SelectEnt(ed, "\n请选择一个需要查看扩展记录的对象", out eId))
                {
                    frmAddData frm = new frmAddData();
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        using (Transaction ts = doc.TransactionManager.StartTransaction())
                        {
                            Autodesk.AutoCAD.DatabaseServices.Entity ent = ts.GetObject(eId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;
                            // Unlike AddXData, the extension-record path needs only the
                            // transaction and the entity, with no RegAppTable.
                            CADExRecord.WriteXrecord(ts, ent, frm.StrName, frm.StrValue);
                            ts.Commit();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\n" + ex.Message);
            }
        }
    }
}
