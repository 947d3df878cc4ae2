/*
 * Lets the user switch the visibility of attributes on selected block references through a table
 * dialog. The selection is limited to INSERT entities under a document lock. GetAttData reads
 * every attribute of each block into a DataTable tagged with the block's ObjectId string, the
 * dialog edits the IsHide column, and SetAtt writes the edited values back block by block. All of
 * this runs in one transaction that is committed only when the dialog returns OK, so cancelling
 * leaves the drawing unchanged.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using PELRADOR.Tools.CAD.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PELRADOR.Tools.CAD {
    public class HideShowAtt {
        #region[FIELD]
        /// <summary>
        /// 文档
        /// </summary>
        private Document doc;
        private Database db;
        private Editor ed;
        #endregion

        #region[Initialization]
        /// <summary>
        /// 构造
        /// </summary>
        public HideShowAtt() {
            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
        }
        #endregion

        #region[METHODS]
        /// <summary>
        /// 属性提取
        /// </summary>
        public void ToHideShowAtt() {
            // The lock covers both the selection and the later writes to attribute visibility made
            // in the overload.
            using (DocumentLock docLock = doc.LockDocument()) {
                ObjectId[] entIds;
                if (CADInteract.SelectEntsByType(ed, "\n请选择需要设置属性隐藏显示的块", "INSERT", out entIds)) {
                    ToHideShowAtt(entIds);
                }
            }
        }
        /// <summary>
        /// 设置属性可见性
        /// </summary>
        /// <param name="entIds"></param>
        public void ToHideShowAtt(ObjectId[] entIds) {
            using (Transaction tr = doc.TransactionManager.StartTransaction()) {
                DataTable dtData = GetAttData(tr, entIds);

                frmAttHideShow frm = new frmAttHideShow(dtData);
                // Only OK commits; on any other result the transaction is disposed without Commit.
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    DataTable dtDataRe = frm.dtDataRe;
                    this.SetAtt(tr, entIds, dtDataRe);
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// 按表格数据设置属性隐藏显示
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="entIds"></param>
        /// <param name="dtDataRe"></param>
        void SetAtt(Transaction tr, ObjectId[] entIds, DataTable dtDataRe) {
            // Each block's rows are found by matching the ObjectId column against
            // entId.ToString(), the same text GetAttData stored, so both methods must format the
            // id the same way.
            foreach (ObjectId entId in entIds) {
                BlockReference br = tr.GetObject(entId, OpenMode.ForRead) as BlockReference;
                DataRow[] lstAttData = dtDataRe.Select("ObjectId = '" + entId.ToString() + "'");
                // Dictionary.Add throws if one block's rows repeat a tag; the finished map of tag
                // to hidden flag is passed whole to CADAtt.SetAttHideShow.
                Dictionary<string, bool> dicTagIshide = new Dictionary<string, bool>();
                foreach (DataRow dr in lstAttData) {
                    bool isHide = (bool)dr["IsHide"];
                    dicTagIshide.Add(dr["Tag"] as string, isHide);
                }
                CADAtt.SetAttHideShow(db, tr, br, dicTagIshide);
            }
        }
        /// <summary>
        /// 提取块属性数据
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="entIds"></param>
        DataTable GetAttData(Transaction tr, ObjectId[] entIds) {
            // There is one row per attribute: its tag, the definition's prompt, the current text,
            // IsHide taken from the reference's Invisible flag, and the owning block's id as text
            // so SetAtt can match rows back.
            DataTable dtData = new DataTable();
            dtData.Columns.Add("Tag", typeof(string));
            dtData.Columns.Add("Prompt", typeof(string));
            dtData.Columns.Add("TextString", typeof(string));
            dtData.Columns.Add("IsHide", typeof(bool));
            dtData.Columns.Add("ObjectId", typeof(string));

            using (Common.CAD.UI.frmWaiting frmWaitEnt = new PELRADOR.Common.CAD.UI.frmWaiting()) {

                frmWaitEnt.Count = entIds.Length;
                frmWaitEnt.Fun = "提取属性";
                frmWaitEnt.Show();

                // DoEvents lets the waiting form repaint and advance its counter while this loop
                // runs on the UI thread.
                for (int i = 0; i < entIds.Length; i++) {
                    frmWaitEnt.Index = i;
                    frmWaitEnt.FileName = entIds[i].ToString();
                    frmWaitEnt.Update();
                    System.Windows.Forms.Application.DoEvents();
                    ObjectId entId = entIds[i];
                    BlockReference br = tr.GetObject(entId, OpenMode.ForRead) as BlockReference;

                    string tagName = string.Empty;
                    Dictionary<string, AttributeReference> attsRe = PELRADOR.Common.CAD.CADAtt.GetAttDic(tr, br);
                    Dictionary<string, string> dicAttTxt = PELRADOR.Common.CAD.CADAtt.GetAttValue(tr, br);
                    Dictionary<string, AttributeDefinition> attsDefRe = PELRADOR.Common.CAD.CADAtt.GetAttDefDic(tr, br);
                    // A block without attributes adds no rows; every attribute tag must also exist
                    // among the block's definitions, or the attsDefRe lookup throws
                    // KeyNotFoundException.
                    foreach (string attTag in attsRe.Keys) {
                        dtData.Rows.Add(attTag, attsDefRe[attTag].Prompt, (attsRe[attTag] as DBText).TextString, attsRe[attTag].Invisible, entId.ToString());
                    }
                }
            }
            return dtData;
        }
        #endregion
    }
}
