/*
 * Exports a set of entities as a standalone drawing whose base point is a point the user picks.
 * The public entry uses the entities already selected before the command if there are any, and
 * otherwise prompts for them. The private overload then highlights the entities and asks for a
 * base point and a file name. It writes the entities out with Wblock, saves the file, reopens it
 * to zoom to extents, saves it again and finally removes the highlight. Errors along the way are
 * caught at the public entry and shown on the command line.
 */
using PELRADOR.Common.CAD;
using PELRADOR.Common.DAL;
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace PELRADOR.Tools.CAD {
	/// <summary>
	/// 创建块，存为 Dwg
	/// </summary>
	public class CreateBlock {
		#region[****Initialization***]

		/// <summary>
		/// 构造器
		/// </summary>
		public CreateBlock() {
		}
		#endregion

		#region[****METHODS****]
		/// <summary>
		/// 创建块，存为 Dwg
		/// </summary>
		public void ToCreateBlock() {
			// Any exception from selection, Wblock or saving ends the command here, and only its
			// message is printed.
			try {
				OpeCreateBlock();
			} catch (Exception exp) {
				Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + exp.Message);
			}
		}
		/// <summary>
		/// 创建块，存为 Dwg
		/// </summary>
		private void OpeCreateBlock() {
			Document doc = Application.DocumentManager.MdiActiveDocument;
			Database db = doc.Database;
            Editor ed = doc.Editor;
			// SelectImplied returns the entities selected before the command started; status OK
			// means that set is exported and no further prompt appears.
			PromptSelectionResult selectResult = ed.SelectImplied();
            ObjectIdCollection entIdsRe = null;
            if (selectResult.Status == PromptStatus.OK) {
                entIdsRe = new ObjectIdCollection(selectResult.Value.GetObjectIds());
                ToCreateBlock(doc, selectResult.Value.GetObjectIds());
            } else {
                ObjectId[] entIds;
                // Falls back to an interactive selection; when it returns false, for example on
                // cancel, nothing is exported.
                if (CADInteract.SelectEntIds(ed, "\n请选择需要创建图块的图元", out entIds)) {
                    ToCreateBlock(doc, entIds);
                }
            }
		}
        /// <summary>
        /// 将所选图元按基点写出为 Dwg
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="entIds"></param>
        void ToCreateBlock(Document doc, ObjectId[] entIds) {
            // The document lock is held for the whole export, including both the highlight and the
            // unhighlight transactions.
            using (DocumentLock docLock = doc.LockDocument()) {
                //变亮
                using (Transaction tr = doc.TransactionManager.StartTransaction()) {
                    // Highlighting only marks the selection on screen while the base point is
                    // picked; nothing in the database changes, so these transactions end without
                    // Commit.
                    for (int i = 0; i < entIds.Length; i++) {
                        (tr.GetObject(entIds[i], OpenMode.ForRead) as Entity).Highlight();
                    }
                }
                //基点
                PromptPointOptions promptPointOptions = new PromptPointOptions("\n请选择一点做为基点");
                PromptPointResult promptPointResult = doc.Editor.GetPoint(promptPointOptions);
                ObjectIdCollection perEntIds = new ObjectIdCollection(entIds);
                // A cancelled base point or a cancelled save dialog skips the export but still
                // reaches the unhighlight step below.
                if (promptPointResult.Status == PromptStatus.OK) {
                    string path = GetToFilename();
                    if (path != null) {
                        Point3d pt = promptPointResult.Value;
                        // Wblock copies the entities into a new database with pt as its base
                        // point, so pt becomes the reference point of the saved drawing.
                        Database newDb = doc.Database.Wblock(perEntIds, pt);
                        newDb.CloseInput(true);
                        //保存到新图形。
                        newDb.SaveAs(path, DwgVersion.AC1021);
                        // The saved file is reopened only so its view can be zoomed to extents and
                        // saved again, so the drawing opens showing all its content.
                        Document doc2 = CADFile.OpenFile(path, false);
                        using (DocumentLock docLock2 = doc2.LockDocument()) {
                            CADView.ZoomExt(doc2);
                        }
                        doc2.CloseAndSave(path);
                    }
                }
                //变暗
                using (Transaction tr = doc.TransactionManager.StartTransaction()) {
                    for (int i = 0; i < entIds.Length; i++) {
                        (tr.GetObject(entIds[i], OpenMode.ForRead) as Entity).Unhighlight();
                    }
                }
                doc.Editor.UpdateScreen();
            }
        }
        /// <summary>
        /// 返回要保存的文件名
        /// </summary>
        /// <returns>文件名</returns>
        private string GetToFilename() {
            try {
                using (System.Windows.Forms.SaveFileDialog saveDiag = new System.Windows.Forms.SaveFileDialog()) {
                    saveDiag.Title = "保存为";
                    saveDiag.CheckPathExists = true;
                    saveDiag.DefaultExt = ".dwg";
                    saveDiag.AddExtension = true;
                    saveDiag.Filter = "Dwg 文件(*.dwg)|*.dwg";
                    if (saveDiag.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        return saveDiag.FileName;
                    }
                }
            } catch { }
            // A cancelled dialog or any exception while showing it gives null, which the caller
            // treats as "do not export".
            return null;
        }
		#endregion
	}
}
