/*
 * Stores and reads string values as Xrecords in an object's extension dictionary, one Xrecord per
 * key, with each value held as a group-code-1 TypedValue. Writers create the extension dictionary
 * on first use, build a ResultBuffer from the values and put a new Xrecord under its key. Readers
 * walk the same dictionary and turn each TypedValue back into a string. Most operations come in
 * pairs: a Database overload opens and commits its own transaction around a Transaction overload,
 * which does the work and leaves committing to the caller. Removal erases Xrecords by key or all
 * at once, and GetEXData prints every key and value of a picked entity to the command line.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System;
using System.Collections;
using System.Collections.Generic;


namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// Xrecord操作类
    /// </summary>

    public class CADExRecord
    {

        #region 写、删Xrecord

        /// <summary>
        /// 写Xrecord
        /// 写字典
        /// </summary>
        public static bool WriteXrecord(Database db, ObjectId Id, Dictionary<string,List<string>> m_dict)//写入字典
        {
            // Commits only after the inner write returns; if that write throws, the using block
            // disposes the uncommitted transaction, so none of the entries are kept.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                WriteXrecord(trans,Id,m_dict);
                trans.Commit();
            }
            return true;
        }
        public static bool WriteXrecord(Database db, ObjectId Id, Dictionary<string, string> m_dict)//写入字典
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                WriteXrecord(trans, Id, m_dict);
                trans.Commit();
            }
            return true;
        }

        /// <summary>
        /// 写Xrecord
        /// 字典
        /// </summary>
        public static bool WriteXrecord(Transaction trans, ObjectId Id, Dictionary<string, List<string>> m_dict)
        {
            // The cast to Entity means this overload expects an entity id, while the
            // string-dictionary overload below opens a plain DBObject instead.
            Entity ent = (Entity)trans.GetObject(Id, OpenMode.ForWrite);//获取对象
            if (ent.ExtensionDictionary.IsNull)
            {
                ent.CreateExtensionDictionary();//扩展字段不存在则创建一个
            }
            DBDictionary NoDic = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForWrite, false);//打开扩展字段
            foreach (var item in m_dict)
            {
                // Each key gets its own Xrecord. For example, {"A": ["x","y"]} gives an Xrecord
                // under "A" holding two code-1 values, which TryGetXrecord reads back as ["x","y"]
                // and the string GetXrecord reads back as "x".
                var xRecord = new Xrecord();//初始化一个Xrecord
                var resultBuffer = new ResultBuffer();//初始化数据缓冲区

                foreach (string needy in item.Value)
                {
                    // Group code 1 is the DXF code for a text string, so every value is stored as
                    // text in list order.
                    resultBuffer.Add(new TypedValue(1, needy));//将需存储数据键入数据链表
                }
                xRecord.Data = resultBuffer;//将数据链表添加到Xrecord的Data属性
                // SetAt adds the Xrecord to the database through the dictionary, and
                // AddNewlyCreatedDBObject then registers it with the transaction so it is kept on
                // commit.
                NoDic.SetAt(item.Key, xRecord);//将值（Xrecord）添加到扩展字段字典下指定的键中
                trans.AddNewlyCreatedDBObject(xRecord, true);
            }
            return true;
        }
        public static bool WriteXrecord(Transaction trans, ObjectId Id, Dictionary<string, string> m_dict)
        {
            // Opened as DBObject rather than Entity, so this overload accepts any database object
            // that can carry an extension dictionary.
            DBObject ent = trans.GetObject(Id, OpenMode.ForWrite);//获取对象
            if (ent.ExtensionDictionary.IsNull)
            {
                ent.CreateExtensionDictionary();//扩展字段不存在则创建一个
            }
            DBDictionary NoDic = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForWrite, false);//打开扩展字段
            foreach (var item in m_dict)
            {
                var xRecord = new Xrecord();//初始化一个Xrecord
                var resultBuffer = new ResultBuffer();//初始化数据缓冲区
                 
                    // Exactly one value per key, which the single-value readers return as the
                    // first value.
                    resultBuffer.Add(new TypedValue(1, item.Value));//将需存储数据键入数据链表
                xRecord.Data = resultBuffer;//将数据链表添加到Xrecord的Data属性
                NoDic.SetAt(item.Key, xRecord);//将值（Xrecord）添加到扩展字段字典下指定的键中
                trans.AddNewlyCreatedDBObject(xRecord, true);
            }
            return true;
        }
        /// <summary>
        /// 去掉指定实体指定的Xrecord
        /// </summary>
        public static bool RemoveAppName(Database db, ObjectId Id, string key)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                    Entity ent = (Entity)tr.GetObject(Id, OpenMode.ForWrite);
                    // Commit sits inside this check, so when the entity has no extension
                    // dictionary the transaction is disposed uncommitted; the method returns true
                    // either way.
                    if (!ent.ExtensionDictionary.IsNull)
                    {
                        // 打开扩展字典
                        DBDictionary NoDictionary = (DBDictionary)tr.GetObject(ent.ExtensionDictionary, OpenMode.ForWrite, false);
                        // A missing key is not treated as an error: nothing is erased, the
                        // transaction is still committed and true is returned.
                        if (NoDictionary.Contains(key))
                        {
                            Xrecord xRecord1 = (Xrecord)tr.GetObject(NoDictionary.GetAt(key), OpenMode.ForWrite);
                            // Erasing the Xrecord takes its key out of the dictionary.
                            xRecord1.Erase();
                        }
                        tr.Commit();
                    }
            }

            return true;
        }
        /// <summary>
        /// 去掉指定实体所有Xrecord
        /// </summary>
        public static bool RemoveAllAppName(Transaction tr, Entity ent)
        {

                
                // The caller supplies the transaction and must commit it. The result only says
                // whether an extension dictionary was there, and is true even when the dictionary
                // held no entries.
                if (!ent.ExtensionDictionary.IsNull)//获取扩展字段不为空
                {
                    // 打开扩展字典
                    DBDictionary NoDictionary = (DBDictionary)tr.GetObject(ent.ExtensionDictionary, OpenMode.ForWrite, false);//打开扩展字段对应的字典
                    foreach (DBDictionaryEntry item in NoDictionary)//遍历扩展字典
                    {
                        string sKey = item.Key;//获取key
                        ObjectId ObjId = item.Value;//获取扩展字典中的Xrecord
                        // Every entry is cast to Xrecord, so the dictionary is expected to hold
                        // only Xrecords, such as the writers here create.
                        Xrecord xRecord1 = (Xrecord)tr.GetObject(ObjId, OpenMode.ForWrite);
                        // As in RemoveAppName, the Xrecord is erased with its key.
                        xRecord1.Erase();
                    }
                    return true;
                }
                else
                    return false;
        }
        #endregion


        #region 获取Xrecord
        /// <summary>
        /// 读取Xrecord
        /// 支持字典获取
        /// </summary>
        public static bool TryGetXrecord(Database db, ObjectId Id, string XrecordName, out List<string> xRecordDataList)
        {

            // Assigned before the transaction so the out parameter has a value on every path; the
            // inner call then replaces it.
            xRecordDataList = new List<string>();

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                var f = TryGetXrecord(trans, Id, XrecordName, out  xRecordDataList);//获取字典

                // The read changes nothing, so on a false result the transaction is simply
                // disposed without a commit.
                if (f)
                {
                    trans.Commit();
                    return true;
                }

                return false;
            }


        }
        /// <summary>
        /// 获取指定实体中对应的Xrecord
        /// </summary>
        /// <param name="XrecordName">Xrecord名字</param>
        public static bool TryGetXrecord(Transaction trans, ObjectId Id, string XrecordName, out List<string> xRecordDataList)
        {
            // On any false return the list stays empty, so callers should tell a missing key by
            // the result rather than by the list.
            xRecordDataList = new List<string>();

            Entity ent = (Entity)trans.GetObject(Id, OpenMode.ForRead);

            if (!ent.ExtensionDictionary.IsNull)
            {


                DBDictionary NoDictionary = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForRead);
                if (NoDictionary.Contains(XrecordName))
                {
                    Xrecord myXrecord = (Xrecord)trans.GetObject(NoDictionary.GetAt(XrecordName), OpenMode.ForRead);
                    // Every value is converted with ToString whatever its group code, and the
                    // values are kept in their stored order.
                    for (int i = 0; i < myXrecord.Data.AsArray().Length; ++i)
                    {
                        TypedValue typedValue = myXrecord.Data.AsArray()[i];
                        xRecordDataList.Add(typedValue.Value.ToString());
                    }
                    return true;

                }

            }

            return false;


        }

        /// <summary>
        /// 写字符串类型Xrecord
        /// </summary>
        public static bool WriteXrecord(Database db, ObjectId Id, string sKey, string sVvalue)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // A false result from the inner write returns before Commit, so the transaction is
                // disposed and the write is dropped.
                if (!WriteXrecord(trans, Id, sKey, sVvalue))//写
                    return false;
                trans.Commit();
            }
            return true;
        }
        public static bool WriteXrecord(Transaction trans, ObjectId Id, string sKey, string sValue)
        {
 
                Entity ent = (Entity)trans.GetObject(Id, OpenMode.ForWrite);//获取对象
    
                // Opening for write here lets the Entity overload below create the extension
                // dictionary if needed and add to it.
                return WriteXrecord(trans,ent , sKey, sValue);
          
        }
        /// <summary>
        /// The entity must already be open for write if its extension dictionary may need creating.
        /// The caller's transaction is not committed here.
        /// </summary>
        public static bool WriteXrecord(Transaction trans, Entity ent, string sKey, string sValue)
        {

                if (ent.ExtensionDictionary.IsNull)
                {
                    ent.CreateExtensionDictionary();//扩展字段不存在则创建一个
                }
                DBDictionary NoDic = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForWrite, false);//打开扩展字段


                var xRecord = new Xrecord();//初始化一个Xrecord
                var resultBuffer = new ResultBuffer();//初始化数据缓冲区


                resultBuffer.Add(new TypedValue(1, sValue));//将需存储数据键入数据链表

                xRecord.Data = resultBuffer;//将数据链表添加到Xrecord的Data属性
                NoDic.SetAt(sKey, xRecord);//将值（Xrecord）添加到扩展字段字典下指定的键中
                trans.AddNewlyCreatedDBObject(xRecord, true);

                return true;

        }


        /// <summary>
        /// 写字符串类型Xrecord
        /// </summary>
        public static bool WriteXrecord(Transaction trans, Entity ent, string sKey, string sValue, bool isDelOld)
        {
            // Any exception while opening, erasing or writing is caught and reported as false, and
            // the caller's transaction is left for the caller to commit or drop.
            try
            {

                if (ent.ExtensionDictionary.IsNull)
                {
                    ent.CreateExtensionDictionary();//扩展字段不存在则创建一个
                    // A dictionary that was just created has no keys yet, so the delete step is
                    // skipped.
                    isDelOld = false;
                }
                DBDictionary NoDic = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForWrite, false);//打开扩展字段

                // The clearing step erases the old Xrecord with its key before a new value, if
                // any, is written under it.
                if (isDelOld)//判断是否删除原来的值
                {
                    if (NoDic.Contains(sKey))
                    {
                        Xrecord xRecord1 = (Xrecord)trans.GetObject(NoDic.GetAt(sKey), OpenMode.ForWrite);
                        xRecord1.Erase();
                    }
                }
                // Passing a null value only runs the clearing step, so the key is removed.
                if (sValue != null)
                {
                    var xRecord = new Xrecord();//初始化一个Xrecord
                    var resultBuffer = new ResultBuffer();//初始化数据缓冲区


                    resultBuffer.Add(new TypedValue(1, sValue));//将需存储数据键入数据链表

                    xRecord.Data = resultBuffer;//将数据链表添加到Xrecord的Data属性
                    NoDic.SetAt(sKey, xRecord);//将值（Xrecord）添加到扩展字段字典下指定的键中
                    trans.AddNewlyCreatedDBObject(xRecord, true);
                }
                return true;
            }
            catch
            {
                return false;
            }


        }
        /// <summary>
        /// 读取字符串Xrecord
        /// </summary>
        public static string GetXrecord(Transaction trans, ObjectId Id, string XrecordName)
        {

            // Returns the first value of the named Xrecord as text. It returns null when the
            // entity has no extension dictionary, the key is missing or the Xrecord holds no
            // values. For example, an Xrecord holding ["x","y"] yields "x".
            Entity ent = (Entity)trans.GetObject(Id, OpenMode.ForRead);

            if (!ent.ExtensionDictionary.IsNull)
            {


                DBDictionary NoDictionary = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForRead);
                if (NoDictionary.Contains(XrecordName))
                {
                    Xrecord myXrecord = (Xrecord)trans.GetObject(NoDictionary.GetAt(XrecordName), OpenMode.ForRead);
                    if (myXrecord.Data.AsArray().Length > 0)
                    {
                        TypedValue typedValue = myXrecord.Data.AsArray()[0];
                        return typedValue.Value.ToString();
                    }


                }

            }

            return null;
        }
        /// <summary>
        /// Returns null, not an empty table, when the object has no extension dictionary. An
        /// Xrecord with an empty value list adds nothing, so its key is absent from the table.
        /// </summary>
        public static Hashtable GetXrecord(Transaction trans, ObjectId objId)
        {

             DBObject ent = trans.GetObject(objId, OpenMode.ForRead);
            Hashtable ht = new Hashtable();
            if (!ent.ExtensionDictionary.IsNull)//判断是否为空
            {//开始遍历

                DBDictionary NoDictionary = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForRead);//打开字典
                foreach (DBDictionaryEntry item in NoDictionary)   //遍历
                {
                    string sKey = item.Key;//获取key
                    // One value a key: an Xrecord with two or more values gives its first, as
                    // the string reader does.
                    if (!ht.ContainsKey(sKey))
                    {
                        ObjectId ObjId = item.Value;
                        Xrecord xRecord = (Xrecord)trans.GetObject(ObjId, OpenMode.ForRead);

                        for (int i = 0; i < xRecord.Data.AsArray().Length; ++i)
                        {//数据赋值
                            TypedValue typedValue = xRecord.Data.AsArray()[i];
                            ht.Add(sKey, typedValue.Value.ToString());
                            break;
                        }
                    }

                }
                return ht;

            }
            else
                return null;

        }
    
        /// <summary>
        /// Same result as the ObjectId overload, for an entity the caller already has.
        /// </summary>
        public static Hashtable GetXrecord(Transaction trans, Entity ent)
        {

            Hashtable ht = new Hashtable();
            if (!ent.ExtensionDictionary.IsNull)//判断是否为空
            {//开始遍历

                DBDictionary NoDictionary = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForRead);//打开字典
                foreach (DBDictionaryEntry item in NoDictionary)   //遍历
                {
                    string sKey = item.Key;//获取key
                    if (!ht.ContainsKey(sKey))
                    {
                        ObjectId ObjId = item.Value;
                        Xrecord xRecord = (Xrecord)trans.GetObject(ObjId, OpenMode.ForRead);

                        for (int i = 0; i < xRecord.Data.AsArray().Length; ++i)
                        {//数据赋值
                            TypedValue typedValue = xRecord.Data.AsArray()[i];
                            ht.Add(sKey, typedValue.Value.ToString());
                            break;
                        }
                    }

                }
                return ht;

            }
            else
                return null;

        }
        /// <summary>
        /// Typed counterpart of the Hashtable readers for any DBObject: null when there is no
        /// extension dictionary, otherwise each key mapped to its first value as a string.
        /// </summary>
        public static Dictionary<string, string> GetDicXrecord(Transaction trans, DBObject obj)
        {

            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!obj.ExtensionDictionary.IsNull)//判断是否为空
            {//开始遍历

                DBDictionary NoDictionary = (DBDictionary)trans.GetObject(obj.ExtensionDictionary, OpenMode.ForRead);//打开字典
                foreach (DBDictionaryEntry item in NoDictionary)   //遍历
                {
                    string sKey = item.Key;//获取key
                    if (!dic.ContainsKey(sKey))
                    {
                        ObjectId ObjId = item.Value;
                        Xrecord xRecord = (Xrecord)trans.GetObject(ObjId, OpenMode.ForRead);

                        for (int i = 0; i < xRecord.Data.AsArray().Length; ++i)
                        {//数据赋值
                            TypedValue typedValue = xRecord.Data.AsArray()[i];
                            // Same single-value rule as the Hashtable readers: the first value.
                            dic.Add(sKey, typedValue.Value.ToString());
                            break;
                        }
                    }

                }
                return dic;

            }
            else
                return null;

        }
        #endregion

        /// <summary>
        /// 获取扩展属性值
        /// </summary>
        public static void GetEXData()
        {
            // Uses the active document and prompts on its editor, so it needs an active document,
            // as when run from a command.
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;//获取文档
            Database cDb = acDoc.Database;//获取数据库
            Editor acDocEd = acDoc.Editor;//获取编辑器
            //  初始化PromptEntityOptions要选择的消息字符串，同时允许用户选择实体
            PromptEntityOptions prEntOpts = new PromptEntityOptions("\n请选择一个实体");

            // 允许用户选择一个实体
            PromptEntityResult prEntRes =acDocEd.GetEntity(prEntOpts);
            // If the pick is cancelled or fails, the method ends with no output.
            if (prEntRes.Status == PromptStatus.OK)//操作成功
            {
                // 获取选择实体的ObjectId 
                ObjectId acObjId = prEntRes.ObjectId;
                // Only reads; the transaction is never committed, so the drawing is left
                // unchanged.
                using (Transaction trans = acDoc.TransactionManager.StartTransaction())
                {
                    Entity ent = (Entity)trans.GetObject(acObjId, OpenMode.ForRead);//获取对象

                    if (!ent.ExtensionDictionary.IsNull)//判断是否为空
                    {//开始遍历

                        DBDictionary NoDictionary1 = (DBDictionary)trans.GetObject(ent.ExtensionDictionary, OpenMode.ForRead);//打开字典
                        foreach (DBDictionaryEntry item in NoDictionary1)
                        {//遍历字典

                            // GetAt(item.Key) looks up the same id that item.Value already holds.
                            Xrecord xRecord1 = (Xrecord)trans.GetObject(NoDictionary1.GetAt(item.Key), OpenMode.ForRead);//获取xRecord对象
                            acDocEd.WriteMessage("\n"+item.Key);
                            for (int i = 0; i < xRecord1.Data.AsArray().Length; ++i)
                            {
                                //循环数据赋值
                                TypedValue typedValue = xRecord1.Data.AsArray()[i];

                                // Each key prints on its own line with its values below it,
                                // indented by two tabs. For example, key A holding x and y prints
                                // A, then x, then y.
                                acDocEd.WriteMessage("\n\t\t"+typedValue.Value.ToString());
                            }
                        }
                    }
                }
            }
        }


    }
}
