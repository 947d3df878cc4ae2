/*
 * Creates or updates text styles by name in a given database; the add variants also make the style
 * current through db.Textstyle. AddTextSyte and AddTextSyteReId run the same steps, and the second
 * also returns the style id. ChangeTextSyte only updates a style that already exists. ChangeTxtSty
 * hands SetTextSty as a callback to CADDwgOps.SetDwgsDataHide, and SetTextSty sets the elec style
 * on the text objects and block attributes of the block table record it receives.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 说  明：CAD文本样式操作类
    /// </summary>
    public class CADTextStyle
    {
        /// <summary>
        /// 新增textStyleName样式(可以是新增、修改)
        /// </summary>
        /// <param name="db">数据库对象</param>
        /// <param name="textStyleName">样式名称</param>
        /// <param name="bigFName">包含 双—字节字符信息 的文件的名称</param>
        /// <param name="FName">包含 字体信息 的文件的名称</param>
        /// <param name="sc">设置 高度缩放因子(即所创建文本的宽度与高度之比)</param>
        public static void AddTextSyte(Database db, string textStyleName, string bigFName, string FName, double sc)
        {

            TextStyleTable tsl = null;
            TextStyleTableRecord tslr = null;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                tsl = trans.GetObject(db.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                // A missing name gets a new record that is added to the table and registered with
                // the transaction. An existing name is reopened for write and overwritten, so
                // calling twice with the same name never creates a duplicate.
                if (!tsl.Has(textStyleName))
                {
                    tslr = new TextStyleTableRecord();
                    tslr.BigFontFileName = bigFName;
                    tslr.FileName = FName;
                    tslr.Name = textStyleName;
                    // XScale is the width factor: with sc 0.7, characters are drawn 0.7 times as
                    // wide as they are tall.
                    tslr.XScale = sc;
                    tsl.Add(tslr);
                    trans.AddNewlyCreatedDBObject(tslr, true);
                }
                else
                {
                    tslr = trans.GetObject(tsl[textStyleName], OpenMode.ForWrite) as TextStyleTableRecord;
                    tslr.BigFontFileName = bigFName;
                    tslr.FileName = FName;
                    tslr.Name = textStyleName;
                    tslr.XScale = sc;
                }
                // Runs after both branches, so the named style is current in the database after
                // every call, whether it was created or only updated.
                db.Textstyle = tsl[textStyleName];
                trans.Commit();
            }
        }

        /// <summary>
        /// 修改textStyleName样式
        /// </summary>
        /// <param name="db">数据库对象</param>
        /// <param name="textStyleName">样式名称</param>
        /// <param name="bigFName">包含 双—字节字符信息 的文件的名称</param>
        /// <param name="FName">包含 字体信息 的文件的名称</param>
        /// <param name="sc">设置 高度缩放因子(即所创建文本的宽度与高度之比)</param>
        public static void ChangeTextSyte(Database db, string textStyleName, string bigFName, string FName, double sc)
        {
            TextStyleTable tsl = null;
            TextStyleTableRecord tslr = null;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                tsl = trans.GetObject(db.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                // When the name is missing, nothing is changed and the transaction is disposed
                // without Commit. Unlike the add variants, this method never changes the current
                // style.
                if (tsl.Has(textStyleName))
                {
                    tslr = trans.GetObject(tsl[textStyleName], OpenMode.ForWrite) as TextStyleTableRecord;
                    tslr.BigFontFileName = bigFName;
                    tslr.FileName = FName;
                    tslr.Name = textStyleName;
                    tslr.XScale = sc;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// 新增textStyleName样式(可以是新增、修改)并返回ObjectId,返回样式的ObjectId
        /// </summary>
        /// <param name="db">数据库对象</param>
        /// <param name="textStyleName">样式名称</param>
        /// <param name="bigFName">包含 双—字节字符信息 的文件的名称</param>
        /// <param name="FName">包含 字体信息 的文件的名称</param>
        /// <param name="sc">设置 高度缩放因子(即所创建文本的宽度与高度之比)</param>
        /// <returns>返回样式的ObjectId</returns>
        public static ObjectId AddTextSyteReId(Database db, string textStyleName, string bigFName, string FName, double sc)
        {

            TextStyleTable tsl = null;
            TextStyleTableRecord tslr = null;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                tsl = trans.GetObject(db.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                if (!tsl.Has(textStyleName))
                {
                    tslr = new TextStyleTableRecord();
                    tslr.BigFontFileName = bigFName;
                    tslr.FileName = FName;
                    tslr.Name = textStyleName;
                    tslr.XScale = sc;
                    tsl.Add(tslr);
                    trans.AddNewlyCreatedDBObject(tslr, true);
                }
                else
                {
                    tslr = trans.GetObject(tsl[textStyleName], OpenMode.ForWrite) as TextStyleTableRecord;
                    tslr.BigFontFileName = bigFName;
                    tslr.FileName = FName;
                    tslr.Name = textStyleName;
                    tslr.XScale = sc;
                }
                db.Textstyle = tsl[textStyleName];
                trans.Commit();
            }
            // Read after Commit, this holds the id assigned just above, which is the id of the
            // named style.
            return db.Textstyle;
        }


        /// <summary>
        /// 说明：替换当前字体为elec，大小为0.7
        /// </summary>
        public static void ChangeTxtSty()
        {
            // Passes SetTextSty as the callback together with three message strings.
            CADDwgOps.SetDwgsDataHide("请批量选择需要替换的文件", "替换", "替换字体完成", SetTextSty);
        }
        private static void SetTextSty(Database db, Transaction tr, BlockTable bt, BlockTableRecord btr)
        {
            // Each call re-applies the elec style to db through AddTextSyteReId, which starts its
            // own transaction on db while tr is still open, and makes that style current.
            ObjectId temp = AddTextSyteReId(db, "elec", "hztxta.shx", "simplex.shx", 0.7);
            foreach (ObjectId btrId in btr)
            {
                DBObject obj = tr.GetObject(btrId, OpenMode.ForRead);
                // Objects are opened for read and upgraded only when they are text.
                // AttributeReference is tested before DBText because it derives from DBText,
                // though both branches set the same style.
                if (obj is AttributeReference)
                {
                    AttributeReference att = obj as AttributeReference;
                    att.UpgradeOpen();
                    att.TextStyleId = temp;
                }
                else if (obj is DBText)
                {
                    DBText dbt = obj as DBText;
                    dbt.UpgradeOpen();
                    dbt.TextStyleId = temp;
                }
                else if (obj is MText)
                {
                    MText ms = obj as MText;
                    ms.UpgradeOpen();
                    ms.TextStyleId = temp;
                }
                else if (obj is BlockReference)
                {
                    // Only attributes of block references placed directly in btr are changed; for
                    // example, a reference with two attributes gets both restyled. Text inside a
                    // block's definition keeps its style unless that definition itself is passed
                    // as btr.
                    foreach (ObjectId attId in (obj as BlockReference).AttributeCollection)
                    {
                        AttributeReference attRef = tr.GetObject(attId, OpenMode.ForWrite) as AttributeReference;
                        attRef.TextStyleId = temp;
                    }
                }
            }
        }



    }
}
