/*
 * Reads and writes AutoCAD extended data (XData) on database objects and layer records, keyed by
 * registered application name. Writers build a ResultBuffer, either from the caller's TypedValue
 * array or as a 1001 application-name entry followed by one 1000 string. They make sure the name
 * exists in the RegAppTable through CheckAddAppName, then assign the buffer to the object's XData.
 * Readers fetch the buffer for one application and return either the whole array or the value at
 * index 1, the first entry after the name. Overloads that take a Database but no Transaction open
 * their own transaction and commit it when they write; overloads given a Transaction leave
 * committing to the caller, and the SetXDataEasy overloads without a RegAppTable parameter use the
 * static table loaded by GetRat, so GetRat must run first.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 用于操作XData的类
    /// </summary>
    public class CADXData
    {

        /// <summary>
        /// AutoCAD2013における代替関数
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        private static RegAppTable rat;
        /// <summary>
        /// Caches the RegAppTable in the static field that the SetXDataEasy overloads without a
        /// table parameter read. The table is opened through tr, so it belongs to that transaction
        /// and should be loaded in the same transaction those overloads later use. Each call
        /// replaces the cached table for every caller of the class.
        /// </summary>
        public static void GetRat(Database db, Transaction tr)
        {
            // The as cast leaves the field null if the id does not open as a RegAppTable; a later
            // Has call on it would then throw.
            rat = tr.GetObject(db.RegAppTableId, OpenMode.ForRead) as RegAppTable;
        }

        #region SetXData
        /// <summary>
        /// 添加实体的扩展数据
        /// </summary>
        /// <param name="db"></param>
        /// <param name="obj"></param>
        /// <param name="regAppName"></param>
        /// <param name="tv"></param>
        public static void SetXData(Database db, DBObject obj, string regAppName, TypedValue[] tv)
        {
            // A transaction of its own, so a RegAppTableRecord added by CheckAddAppName is
            // committed here.
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);

                // tv is expected to begin with a 1001 entry naming regAppName. Only regAppName is
                // registered below, so any other application names inside tv must already be in
                // the table.
                using (ResultBuffer rb = new ResultBuffer(tv))
                {
                    // obj arrives already open; UpgradeOpen switches it to write so that the XData
                    // assignment is allowed.
                    obj.UpgradeOpen();

                    // Registers the name before the assignment, since AutoCAD rejects XData that
                    // names an application absent from the RegAppTable.
                    CheckAddAppName(tr, rat, regAppName);

                    // Assigning XData replaces the data only for the applications named in rb;
                    // data that other applications stored on the object stays.
                    obj.XData = rb;
                    rb.Dispose();

                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// 添加实体的扩展数据，根据实体ObjectId
        /// </summary>
        /// <param name="db"></param>
        /// <param name="entId"></param>
        /// <param name="regAppName"></param>
        /// <param name="tv"></param>
        public static void SetXData(Database db, ObjectId entId, string regAppName, TypedValue[] tv)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                using (ResultBuffer rb = new ResultBuffer(tv))
                {
                    // Opened for write straight away. Unlike the other writers, this overload
                    // never calls CheckAddAppName and never reads regAppName, so every application
                    // name in tv must already be registered.
                    DBObject obj = tr.GetObject(entId, OpenMode.ForWrite);
                    obj.XData = rb;
                    rb.Dispose();
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// 添加实体的扩展数据
        /// </summary>
        /// <param name="db"></param>
        /// <param name="obj"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        public static void SetXData(Database db, DBObject obj, string regAppName, string strXData)
        {
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);

                obj.UpgradeOpen();
                CheckAddAppName(tr, rat, regAppName);

                // Builds the two-entry layout that every string reader here expects: index 0 is
                // the 1001 name and index 1 is the 1000 string. Example: regAppName "APP" and
                // strXData "abc" give {(1001,"APP"),(1000,"abc")}, and TryGetXData later returns
                // "abc" from index 1.
                TypedValue[] tv = { new TypedValue(1001, regAppName), new TypedValue(1000, strXData) };
                using (ResultBuffer rb = new ResultBuffer(tv))
                {
                    obj.XData = rb;
                    tr.Commit();
                }

            }
        }
        /// <summary>
        /// 添加实体的扩展数据，根据实体ObjectId
        /// </summary>
        /// <param name="db"></param>
        /// <param name="entId"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        public static void SetXData(Database db, ObjectId entId, string regAppName, string strXData)
        {
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);
                // Opening for write here is why this overload needs no UpgradeOpen, unlike the
                // DBObject overload.
                DBObject obj = tr.GetObject(entId, OpenMode.ForWrite);

                TypedValue[] tv = { new TypedValue(1001, regAppName), new TypedValue(1000, strXData) };
                using (ResultBuffer rb = new ResultBuffer(tv))
                {
                    CheckAddAppName(tr, rat, regAppName);

                    obj.XData = rb;
                    rb.Dispose();
                    tr.Commit();
                }

            }
        }

        /// <summary>
        /// 添加实体的扩展数据,重载方法，去掉内部提交事务操作
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="dbObj"></param>
        /// <param name="regAppName"></param>
        /// <param name="tv"></param>
        public static void SetXDataEasy(Database db, Transaction tr, DBObject dbObj, string regAppName, TypedValue[] tv)
        {
            // Uses the static table cached by GetRat rather than a parameter, so GetRat must have
            // run in a transaction that is still open. db is not used, dbObj must already be open
            // for write, and nothing is committed here.
            using (ResultBuffer rb = new ResultBuffer(tv))
            {
                CheckAddAppName(tr, rat, regAppName);

                dbObj.XData = rb;
            }
        }
        /// <summary>
        /// 添加实体的扩展数据,重载方法，去掉内部提交事务操作,根据实体ObjectId
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="objId"></param>
        /// <param name="regAppName"></param>
        /// <param name="tv"></param>
        public static void SetXDataEasy(Database db, Transaction tr, ObjectId objId, string regAppName, TypedValue[] tv)
        {
            // Opens the object for write through the caller's transaction; the change lasts only
            // if the caller commits tr.
            DBObject dbObj = tr.GetObject(objId, OpenMode.ForWrite);
            using (ResultBuffer rb = new ResultBuffer(tv))
            {
                // Relies on the table cached by GetRat, as the DBObject overload does.
                CheckAddAppName(tr, rat, regAppName);

                dbObj.XData = rb;
            }
        }
        /// <summary>
        /// 添加实体的扩展数据,重载方法，去掉内部开启、提交事务操作
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="rat"></param>
        /// <param name="dbObj"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        public static void SetXDataEasy(Database db, Transaction tr, RegAppTable rat, DBObject dbObj, string regAppName, string strXData)
        {
            // The rat parameter shadows the static field, so this overload does not depend on
            // GetRat. The table may be open only for read, because CheckAddAppName reopens it for
            // write before adding.
            TypedValue[] tv = { new TypedValue(1001, regAppName), new TypedValue(1000, strXData) };
            using (ResultBuffer rb = new ResultBuffer(tv))
            {
                CheckAddAppName(tr, rat, regAppName);

                dbObj.XData = rb;
            }
        }
        /// <summary>
        /// 添加实体的扩展数据,重载方法，去掉内部开启、提交事务操作,根据实体ObjectId
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="objId"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        public static void SetXDataEasy(Database db, Transaction tr, ObjectId objId, string regAppName, string strXData)
        {
            // Opens through the caller's transaction, then builds the same {1001 name, 1000
            // string} pair and registers the name through the GetRat table.
            DBObject dbObj = tr.GetObject(objId, OpenMode.ForWrite);
            TypedValue[] tv = { new TypedValue(1001, regAppName), new TypedValue(1000, strXData) };
            using (ResultBuffer rb = new ResultBuffer(tv))
            {
                CheckAddAppName(tr, rat, regAppName);

                dbObj.XData = rb;
            }
        }
        /// <summary>
        /// 在0层中添加重载信息
        /// </summary>
        /// <param name="db"></param>
        /// <param name="regAppName"></param>
        /// <param name="fileGUIDOrId"></param>
        public static void SetXDataToLayer0(Database db, string regAppName, string fileGUIDOrId)
        {
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);
                // The value is stored as one 1000 string after the 1001 name, so
                // TryGetXDataByLayer0 can read it back from index 1.
                TypedValue[] tv = { new TypedValue(1001, regAppName), new TypedValue(1000, fileGUIDOrId) };
                using (ResultBuffer rb = new ResultBuffer(tv))
                {

                    // lt["0"] below resolves the layer name to the record's ObjectId. That record
                    // is then opened for write through the same transaction.
                    LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);

                    // When layer "0" is absent, nothing is written and the name is not registered,
                    // yet the transaction still commits and the caller gets no signal.
                    if (lt.Has("0"))
                    {
                        // The as cast gives null for a record that is not a LayerTableRecord.
                        LayerTableRecord ltr = tr.GetObject(lt["0"], OpenMode.ForWrite) as LayerTableRecord;

                        CheckAddAppName(tr, rat, regAppName);

                        ltr.XData = rb;
                    }

                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// 在0层中添加重载信息  重载方法
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="rat"></param>
        /// <param name="regAppName"></param>
        /// <param name="fileGUIDOrId"></param>
        public static void SetXDataToLayer0(Database db, Transaction tr, RegAppTable rat, string regAppName, string fileGUIDOrId)
        {
            // Same steps as the self-contained overload, but the caller supplies tr and the
            // RegAppTable and must commit for the data to persist.
            TypedValue[] tv = { new TypedValue(1001, regAppName), new TypedValue(1000, fileGUIDOrId) };
            using (ResultBuffer rb = new ResultBuffer(tv))
            {
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);

                // A missing layer "0" makes the method return quietly with nothing written.
                if (lt.Has("0"))
                {
                    LayerTableRecord ltr = tr.GetObject(lt["0"], OpenMode.ForWrite) as LayerTableRecord;

                    CheckAddAppName(tr, rat, regAppName);

                    ltr.XData = rb;
                }
            }
        }
        /// <summary>
        /// 在指定层中添加重载信息
        /// </summary>
        /// <param name="db"></param>
        /// <param name="layerName"></param>
        /// <param name="regAppName"></param>
        /// <param name="fileGUIDOrId"></param>
        public static void SetXDataToLayerName(Database db, string layerName, string regAppName, string fileGUIDOrId)
        {
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);
                TypedValue[] tv = { new TypedValue(1001, regAppName), new TypedValue(1000, fileGUIDOrId) };
                using (ResultBuffer rb = new ResultBuffer(tv))
                {

                    LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);

                    // layerName is looked up with LayerTable.Has. An unknown name means nothing is
                    // written and nothing is registered, while the transaction is still committed.
                    if (lt.Has(layerName))
                    {
                        LayerTableRecord ltr = tr.GetObject(lt[layerName], OpenMode.ForWrite) as LayerTableRecord;

                        CheckAddAppName(tr, rat, regAppName);

                        ltr.XData = rb;
                    }

                    tr.Commit();
                }
            }
        }
        #endregion

        #region TryGetXData
        /// <summary>
        /// 尝试获取实体的扩展数据,根据实体ObjectId
        /// </summary>
        /// <param name="db"></param>
        /// <param name="entId"></param>
        /// <param name="regAppName"></param>
        /// <param name="tv"></param>
        /// <returns></returns>
        public static bool TryGetXData(Database db, ObjectId entId, string regAppName, out TypedValue[] tv)
        {
            // Never committed. Returning from inside the using disposes the transaction, which
            // aborts it, and nothing was modified in it.
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                DBObject obj = tr.GetObject(entId, OpenMode.ForRead);

                // GetXDataForApplication gives null when the object holds no data for regAppName;
                // that null is what produces the false result.
                using (ResultBuffer rb = obj.GetXDataForApplication(regAppName))
                {
                    if (rb != null)
                    {
                        // The array keeps the 1001 name at index 0, so the caller's own values
                        // start at index 1.
                        tv = rb.AsArray();
                        return true;
                    }
                    else
                    {
                        tv = null;
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// 尝试获取实体的扩展数据,重载方法，去掉开启、提交事务操作,根据实体ObjectId
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="entId"></param>
        /// <param name="regAppName"></param>
        /// <param name="tv"></param>
        /// <returns></returns>
        public static bool TryGetXData(Database db, Transaction tr, ObjectId entId, string regAppName, out TypedValue[] tv)
        {
            // Reads through the caller's transaction and leaves it open for the caller to end.
            DBObject obj = tr.GetObject(entId, OpenMode.ForRead);
            using (ResultBuffer rb = obj.GetXDataForApplication(regAppName))
            {
                if (rb != null)
                {
                    tv = rb.AsArray();
                    return true;
                }
                else
                {
                    tv = null;
                    return false;
                }
            }
        }
        /// <summary>
        /// 尝试获取实体的扩展数据
        /// </summary>
        /// <param name="db"></param>
        /// <param name="entId"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        /// <returns></returns>
        public static bool TryGetXData(Database db, ObjectId entId, string regAppName, out string strXData)
        {
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                DBObject obj = tr.GetObject(entId, OpenMode.ForRead);
                using (ResultBuffer rb = obj.GetXDataForApplication(regAppName))
                {
                    if (rb != null)
                    {
                        // Index 1 is the first value after the 1001 name, so the buffer must hold
                        // at least one entry after the name. Only that one value is returned, even
                        // when more follow, and ToString turns a non-string value such as a number
                        // into its text form.
                        strXData = rb.AsArray()[1].Value.ToString();
                        return true;
                    }
                    else
                    {
                        // An empty string also comes back on failure, so callers must test the
                        // returned bool rather than the text.
                        strXData = string.Empty;
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// 尝试获取实体的扩展数据,重载方法，去掉开启、提交事务操作,根据实体ObjectId
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="entId"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        /// <returns></returns>
        public static bool TryGetXData(Database db, Transaction tr, ObjectId entId, string regAppName, out string strXData)
        {
            DBObject obj = tr.GetObject(entId, OpenMode.ForRead);
            using (ResultBuffer rb = obj.GetXDataForApplication(regAppName))
            {
                if (rb != null)
                {
                    // Same index-1 rule as the self-contained overload, read through the caller's
                    // transaction.
                    strXData = rb.AsArray()[1].Value.ToString();
                    return true;
                }
                else
                {
                    strXData = string.Empty;
                    return false;
                }
            }
        }
        /// <summary>
        /// 尝试获取图层0中的扩展数据
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        /// <returns></returns>
        public static bool TryGetXDataByLayer0(Database db, Transaction tr, string regAppName, out string strXData)
        {
            // Layer "0" is found by name. A missing layer and a missing application both give
            // false with an empty string, so the two cases cannot be told apart.
            LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
            if (lt.Has("0"))
            {
                LayerTableRecord ltr = tr.GetObject(lt["0"], OpenMode.ForRead) as LayerTableRecord;

                using (ResultBuffer rb = ltr.GetXDataForApplication(regAppName))
                {
                    if (rb != null)
                    {
                        strXData = rb.AsArray()[1].Value.ToString();
                        return true;
                    }
                    else
                    {
                        strXData = string.Empty;
                        return false;
                    }
                }
            }
            else
            {
                strXData = string.Empty;
                return false;
            }

        }
        /// <summary>
        /// 尝试获取图层0中的扩展数据
        /// </summary>
        /// <param name="db"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        /// <returns></returns>
        public static bool TryGetXDataByLayer0(Database db, string regAppName, out string strXData)
        {
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                // Same lookup as the overload that takes a transaction, run in a transaction that
                // is disposed without a commit on return.
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                if (lt.Has("0"))
                {
                    LayerTableRecord ltr = tr.GetObject(lt["0"], OpenMode.ForRead) as LayerTableRecord;

                    using (ResultBuffer rb = ltr.GetXDataForApplication(regAppName))
                    {
                        if (rb != null)
                        {
                            strXData = rb.AsArray()[1].Value.ToString();
                            return true;
                        }
                        else
                        {
                            strXData = string.Empty;
                            return false;
                        }
                    }
                }
                else
                {
                    strXData = string.Empty;
                    return false;
                }
            }
        }
        /// <summary>
        /// 尝试获取指定图层中的扩展数据
        /// </summary>
        /// <param name="db"></param>
        /// <param name="layerName"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        /// <returns></returns>
        public static bool TryGetXDataByLayerName(Database db, string layerName, string regAppName, out string strXData)
        {
            Transaction tr = db.TransactionManager.StartTransaction();
            using (tr)
            {
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                // An unknown layerName gives the same false and empty result as a layer without
                // data for regAppName.
                if (lt.Has(layerName))
                {
                    LayerTableRecord ltr = tr.GetObject(lt[layerName], OpenMode.ForRead) as LayerTableRecord;
                    using (ResultBuffer rb = ltr.GetXDataForApplication(regAppName))
                    {
                        if (rb != null)
                        {
                            strXData = rb.AsArray()[1].Value.ToString();
                            return true;
                        }
                        else
                        {
                            strXData = string.Empty;
                            return false;
                        }
                    }
                }
                else
                {
                    strXData = string.Empty;
                    return false;
                }
            }
        }
        /// <summary>
        /// 尝试获取实体的扩展数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="regAppName"></param>
        /// <param name="tv"></param>
        /// <returns></returns>
        public static bool TryGetXData(DBObject obj, string regAppName, out TypedValue[] tv)
        {
            // Works on an object the caller already has open and starts no transaction of its own.
            using (ResultBuffer rb = obj.GetXDataForApplication(regAppName))
            {
                if (rb != null)
                {
                    tv = rb.AsArray();
                    return true;
                }
                else
                {
                    tv = null;
                    return false;
                }
            }
        }
        /// <summary>
        /// 尝试获取实体的扩展数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="regAppName"></param>
        /// <param name="strXData"></param>
        /// <returns></returns>
        public static bool TryGetXData(DBObject obj, string regAppName, out string strXData)
        {
            using (ResultBuffer rb = obj.GetXDataForApplication(regAppName))
            {
                if (rb != null)
                {
                    // Same index-1 rule: the 1001 name sits at index 0 and the first value after
                    // it is returned as text.
                    strXData = rb.AsArray()[1].Value.ToString();
                    return true;
                }
                else
                {
                    strXData = string.Empty;
                    return false;
                }
            }
        }
        #endregion

        #region GetDicXData
        /// <summary>
        /// 从实体的XData中查找所有扩展应用程序名、类型值字典
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Dictionary<string, TypedValue[]> GetDicXData(Database db, Transaction tr, DBObject obj)
        {
            // db and tr are not used; obj must already be open. An object without XData yields an
            // empty dictionary rather than null.
            Dictionary<string, TypedValue[]> dicSymNameAndValue = new Dictionary<string, TypedValue[]>();
            // obj.XData holds the groups of every application back to back, each group starting
            // with its 1001 name.
            using (ResultBuffer rb = obj.XData)
            {
                if (rb == null)
                    return dicSymNameAndValue;

                TypedValue[] rbArray = rb.AsArray();
                for (int i = 0; i < rbArray.Length; i++)
                {
                    // Only the 1001 entries mark the start of a group; the data values between
                    // them fail this test and are skipped.
                    if (rbArray[i].TypeCode == (int)DxfCode.ExtendedDataRegAppName)
                    {
                        string symbName = rbArray[i].Value.ToString();
                        // Fetches only that application's group, so each value in the dictionary
                        // starts with its own 1001 entry. Example: XData
                        // {(1001,A),(1000,x),(1001,B),(1000,y)} gives A→{(1001,A),(1000,x)} and
                        // B→{(1001,B),(1000,y)}.
                        ResultBuffer rb1 = obj.GetXDataForApplication(symbName);
                        TypedValue[] rbArray1 = rb1.AsArray();
                        // Dictionary.Add throws if the same name is met twice.
                        dicSymNameAndValue.Add(symbName, rbArray1);
                    }
                }
            }
            return dicSymNameAndValue;
        }
        /// <summary>
        /// 从实体的XData中查找所有扩展应用程序名、应用程序下字符串的字典
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDicXDataForString(Database db, Transaction tr, DBObject obj)
        {
            Dictionary<string, string> dicSymNameAndValue = new Dictionary<string, string>();
            using (ResultBuffer rb = obj.XData)
            {
                if (rb == null)
                    return dicSymNameAndValue;

                TypedValue[] rbArray = rb.AsArray();
                for (int i = 0; i < rbArray.Length; i++)
                {
                    if (rbArray[i].TypeCode == (int)DxfCode.ExtendedDataRegAppName)
                    {
                        string symbName = rbArray[i].Value.ToString();
                        ResultBuffer rb1 = obj.GetXDataForApplication(symbName);
                        TypedValue[] rbArray1 = rb1.AsArray();
                        // Keeps only index 1 of each group, so every group needs at least one
                        // entry after its name. The example above would give A→x and B→y.
                        string strXData = rbArray1[1].Value.ToString();
                        dicSymNameAndValue.Add(symbName, strXData);
                    }
                }
            }
            return dicSymNameAndValue;
        }

        /// <summary>
        /// 从实体的XData中查找所有扩展应用程序名、应用程序下字符串的字典
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDicXDataForString(DBObject obj)
        {
            Dictionary<string, string> dicSymNameAndValue = new Dictionary<string, string>();
            // XData is read once for the null test and again for the using, so the object is
            // queried twice.
            if (obj.XData != null)
            {
                using (ResultBuffer rb = obj.XData)
                {
                    TypedValue[] rbArray = rb.AsArray();
                    for (int i = 0; i < rbArray.Length; i++)
                    {
                        if (rbArray[i].TypeCode == (int)DxfCode.ExtendedDataRegAppName)
                        {
                            // Keys are upper-cased, so callers must look them up in upper case,
                            // and the upper-cased name is what gets passed to
                            // GetXDataForApplication.
                            string symbName = rbArray[i].Value.ToString().ToUpper();
                            ResultBuffer rb1 = obj.GetXDataForApplication(symbName);
                            TypedValue[] rbArray1 = rb1.AsArray();
                            string strXData = rbArray1[1].Value.ToString();
                            dicSymNameAndValue.Add(symbName, strXData);
                        }
                    }
                }
            }
            return dicSymNameAndValue;
        }

        #endregion

        #region CheckAddAppName
        /// <summary>
        /// 检查regAppName，没有的话就添加
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="rat"></param>
        /// <param name="regAppName"></param>
        public static void CheckAddAppName(Transaction tr, RegAppTable rat, string regAppName)
        {
            // Has tests the name. When the name is already present the method does nothing, so
            // repeated calls with the same name are harmless.
            if (!rat.Has(regAppName))
            {
                // Callers may have opened the table for read: opening it for write in this
                // transaction lets Add succeed either way.
                rat = (RegAppTable)tr.GetObject(rat.ObjectId, OpenMode.ForWrite);
                // A new record carrying only its name is enough to register an application name.
                RegAppTableRecord ratr = new RegAppTableRecord();
                ratr.Name = regAppName;
                rat.Add(ratr);
                // Registers the new record with tr, so it is saved on commit and discarded if the
                // transaction is aborted.
                tr.AddNewlyCreatedDBObject(ratr, true);
            }
        }
        #endregion

        #region RemoveAppName
        /// <summary>
        /// 删除一个实体的一个扩展数据APPID
        /// </summary>
        /// <param name="db"></param>
        /// <param name="objId"></param>
        /// <param name="sAppName"></param>
        public static void RemoveAppName(Database db, ObjectId objId, string sAppName)
        {
            // Clears one application's XData on the object and leaves the data of other
            // applications in place.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBObject dbObj = tr.GetObject(objId, OpenMode.ForRead);
                ResultBuffer rb = dbObj.XData;
                if (rb != null)
                {
                    TypedValue[] tv = rb.AsArray();
                    for (int iTvArr = 0; iTvArr < tv.Length; iTvArr++)
                    {
                        // The name comparison uses ==, which is exact and case-sensitive, so a
                        // name stored in different case is not matched and nothing changes.
                        if (tv[iTvArr].TypeCode == (int)DxfCode.ExtendedDataRegAppName && tv[iTvArr].Value.ToString() == sAppName)
                        {
                            // A buffer holding only the 1001 name, with no values after it, is
                            // what makes AutoCAD drop that application's data when it is assigned.
                            TypedValue[] newTvlist = new TypedValue[]{new TypedValue((int)DxfCode.ExtendedDataRegAppName,
                                                                                     tv[iTvArr].Value.ToString())};
                            ResultBuffer newRb = new ResultBuffer(newTvlist);
                            // The object was opened ForRead above; it is opened for write only
                            // while its XData is set.
                            dbObj.UpgradeOpen();
                            dbObj.XData = newRb;
                            dbObj.DowngradeOpen();
                        }
                    }
                }
                // Commits even when no name matched, in which case nothing was changed.
                tr.Commit();
            }

        }
        /// <summary>
        /// 删除一个实体的一个扩展数据APPID
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="obj"></param>
        /// <param name="sAppName"></param>
        public static void RemoveAppName(Database db, Transaction tr, DBObject obj, string sAppName)
        {
            // obj must already be open for write, because no UpgradeOpen is done here. db and tr
            // are not used, and the caller commits.
            ResultBuffer rb = obj.XData;
            if (rb != null)
            {
                TypedValue[] tv = rb.AsArray();
                for (int iTvArr = 0; iTvArr < tv.Length; iTvArr++)
                {
                    if (tv[iTvArr].TypeCode == (int)DxfCode.ExtendedDataRegAppName && tv[iTvArr].Value.ToString() == sAppName)
                    {
                        TypedValue[] newTvlist = new TypedValue[]{new TypedValue((int)DxfCode.ExtendedDataRegAppName,
                                    tv[iTvArr].Value.ToString())
                                    };
                        ResultBuffer newRb = new ResultBuffer(newTvlist);
                        obj.XData = newRb;
                    }
                }
            }

        }
        /// <summary>
        /// 删除实体的全部扩展数据APPID，重载方法
        /// </summary>
        /// <param name="obj"></param>
        public static bool RemoveAllAppName(DBObject obj)
        {
            // obj must already be open for write; this method never upgrades it. Without XData it
            // returns false at once.
            ResultBuffer rb = obj.XData;
            if (rb != null)
            {
                TypedValue[] tv = rb.AsArray();
                // Each 1001 entry overwrites this flag, so it reports only the last application
                // processed and stays false when no 1001 entry exists.
                bool isRemoveAppName = false;
                for (int iTvArr = 0; iTvArr < tv.Length; iTvArr++)
                {
                    if (tv[iTvArr].TypeCode != (int)DxfCode.ExtendedDataRegAppName)
                        continue;
                    try
                    {
                        // Only the 1001 entries are application names; each is written back
                        // alone, which removes that application's data. A write that fails here is
                        // swallowed by the catch and only changes the returned flag.
                        TypedValue[] newTvlist = new TypedValue[]{new TypedValue((int)DxfCode.ExtendedDataRegAppName,
                                    tv[iTvArr].Value.ToString())
                                    };
                        ResultBuffer newRb = new ResultBuffer(newTvlist);
                        obj.XData = newRb;
                        isRemoveAppName = true;
                    }
                    catch
                    {
                        isRemoveAppName = false;
                    }

                }
                // Example: with three names where only the last write throws, the first two are
                // removed, yet false is returned.
                return isRemoveAppName;
            }
            else
                return false;


        }

        #endregion

    }
}
