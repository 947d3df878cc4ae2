/*
 * Static helpers that add layers, make a layer current, fetch a layer record and clear frozen and
 * locked states in a drawing's layer table. Several operations come in two forms. One form opens
 * and commits its own transaction. The other works inside a transaction the caller passes in,
 * which the caller must commit for the changes to persist. A layer name that is absent is skipped
 * without raising an error.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;

namespace PELRADOR.Common.CAD
{
	public class CADLayer
	{
		/// <summary>
		/// 置为当前图层
		/// </summary>
		/// <param name="db"></param>
		/// <param name="layerName">图层名</param>
		public static void SetActiveLayer(Database db, string layerName) {
			// Only an existing name changes the current layer. An unknown name leaves it
			// unchanged, and the transaction is still committed.
			using (Transaction tr = db.TransactionManager.StartTransaction()) {
				LayerTable lt = (LayerTable) tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
				if (lt.Has(layerName)) {
					db.Clayer = lt[layerName];
				}
				tr.Commit();
			}
		}

		/// <summary>
		/// Returns the record opened for write inside the caller's transaction, or null when no
		/// layer of that name exists, so callers must check the result for null.
		/// </summary>
		public static LayerTableRecord GetLayerByName(Database db,Transaction tr,string layerName){
			
			LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
			if (lt.Has(layerName)) {
				LayerTableRecord ltr=tr.GetObject(lt[layerName],OpenMode.ForWrite) as LayerTableRecord;
				return ltr;
			}
			return null;
		}
		
		/// <summary>
		/// 置为当前图层
		/// </summary>
		/// <param name="db"></param>
		/// <param name="tr">事务</param>
		/// <param name="layerName">图层名</param>
		public static void SetActiveLayerEasy(Database db,Transaction tr,string layerName) {
			// Works inside a transaction the caller has opened. Nothing is committed here.
			LayerTable lt = (LayerTable) tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
			if (lt.Has(layerName)) {
				db.Clayer = lt[layerName];
			}
		}
		
		/// <summary>
		/// 添加图层
		/// </summary>
		/// <param name="db"></param>
		/// <param name="layerName">图层名</param>
		/// <param name="color">图层颜色</param>
		/// <param name="isSetActive">是否设为当前图层</param>
		public static void AddLayer(Database db, string layerName,Color color, bool isSetActive) {
			using (Transaction tr = db.TransactionManager.StartTransaction()) {
				LayerTable lt = (LayerTable) tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
				// A layer that already exists is left as it is: its colour is not changed and
				// isSetActive is ignored for it.
				if (!lt.Has(layerName)) {
					LayerTableRecord ltr = new LayerTableRecord();
					ltr.Name = layerName;
					ltr.Color=color;
					lt.Add(ltr);
					tr.AddNewlyCreatedDBObject(ltr, true);
					// The record is added to the table and registered with the transaction before
					// its name is looked up and made current.
					if(isSetActive) db.Clayer = lt[layerName];
				}
				tr.Commit();
			}
		}
		
		/// <summary>
		/// 添加图层
		/// </summary>
		/// <param name="db"></param>
		/// <param name="layerName">图层名</param>
		/// <param name="color">图层颜色</param>
		/// <param name="isSetActive">是否设为当前图层</param>
		/// <param name="isOff">是否关闭图层</param>
		public static void AddLayer(Database db, string layerName,Color color, bool isSetActive,bool isOff) {
			using (Transaction tr = db.TransactionManager.StartTransaction()) {
				LayerTable lt = (LayerTable) tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
				if (!lt.Has(layerName)) {
					LayerTableRecord ltr = new LayerTableRecord();
					ltr.Name = layerName;
					ltr.Color=color;
					// The off state is set on the record before it is added to the table, so the
					// new layer starts hidden when isOff is true.
					ltr.IsOff=isOff;
					lt.Add(ltr);
					tr.AddNewlyCreatedDBObject(ltr, true);
					if(isSetActive) db.Clayer = lt[layerName];
				}
				tr.Commit();
			}
		}
		
		/// <summary>
		/// 简易添加图层，要求上下文包含在事务中
		/// </summary>
		/// <param name="db"></param>
		/// <param name="tr"></param>
		/// <param name="layerName">图层名</param>
		/// <param name="color">图层颜色</param>
		/// <param name="isSetActive">是否设为当前图层</param>
		public static void AddLayerEaey(Database db,Transaction tr, string layerName,Color color, bool isSetActive) {
			// Works like AddLayer, but inside the caller's transaction and without committing.
			LayerTable lt = (LayerTable) tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
			if (!lt.Has(layerName)) {
				LayerTableRecord ltr = new LayerTableRecord();
				ltr.Name = layerName;
				ltr.Color=color;
				lt.Add(ltr);
				tr.AddNewlyCreatedDBObject(ltr, true);
				if(isSetActive) db.Clayer = lt[layerName];
			}
		}
		
		/// <summary>
		/// 解冻、解锁图层
		/// </summary>
		/// <param name="db"></param>
		/// <param name="tr"></param>
		public static void ReLockLayer(Database db,Transaction tr) {
			// Every record in the table is opened for write, but a flag is only written when it is
			// set. Changes persist only when the caller commits tr.
			LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
			foreach (ObjectId objId in lt) {
				LayerTableRecord ltr = tr.GetObject(objId, OpenMode.ForWrite) as LayerTableRecord;
				if (ltr.IsFrozen) {
					ltr.IsFrozen = false;
				}
				if (ltr.IsLocked) {
					ltr.IsLocked = false;
				}
			}
		}
		
		/// <summary>
		/// 解冻、解锁图层
		/// </summary>
		/// <param name="db"></param>
		public static void ReLockLayer(Database db) {
			// Works like the overload above, but opens and commits its own transaction.
			using (Transaction tr = db.TransactionManager.StartTransaction()) {
				LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
				foreach (ObjectId objId in lt) {
					LayerTableRecord ltr = tr.GetObject(objId, OpenMode.ForWrite) as LayerTableRecord;
					if (ltr.IsFrozen) {
						ltr.IsFrozen = false;
					}
					if (ltr.IsLocked) {
						ltr.IsLocked = false;
					}
				}
				tr.Commit();
			}
		}
	}
	
 }
