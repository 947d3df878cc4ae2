/*
 * Rebuilds table structure from loose single-line texts and opens the grid form. GetDBtext turns
 * the DBText entities of a collection into TextModel records that hold the string, the height and
 * one bounding-box corner. GetRefPoint sorts their Y values from top to bottom and keeps one
 * reference Y per visual row. GetRowForEnt then buckets the texts into rows by how close they are
 * to each reference Y, and GetLine takes the fullest row and returns its sorted X values as column
 * positions. OpeCadTable instead fills the form's static table data and column X list from
 * CADTable before showing it.
 */
namespace PELRADOR.Tools.TableConvertGrid
{
    using PELRADOR.Common.DAL;
    using System;
    using System.Collections.Generic;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.EditorInput;
    using PELRADOR.Common.CAD;
    using PELRADOR.Tools.TableConvertGrid.BLL;

    public class CadTableCommands
    {
        /// <summary>
        /// 打开表格
        /// </summary>
        public void OpeCadTable()
        {
            try
            {
                FrmTableData f = new FrmTableData();
                // The statics must be set before Show, because the form's Load handler binds the
                // grid to TableData and sizes its columns from ColumnXList.
                FrmTableData.TableData = CADTable.GetDtByCADTable();
                FrmTableData.ColumnXList = CADTable.LstX;
                f.Show();
            }
            catch (System.Exception ex)
            {
                ShowMgr.ShowExMessage("错误提示", ex.ToString());
            }
        }
        /// <summary>
        /// 获得内容最多的一行
        /// </summary>
        /// <param name="dics"></param>
        /// <returns></returns>
        public double[] GetLine(Dictionary<int, List<TextModel>> dics)
        {
            int key = 0;
            int itemIndex = 0;
            int count = 0;
            List<TextModel> lstTexts = new List<TextModel>();
            foreach (var item in dics)
            {
                // The first row seeds the maximum, and later rows replace it only when strictly
                // larger, so on a tie the earliest row in enumeration order wins. An empty
                // dictionary gives a count of 0 and an empty result.
                if (itemIndex == 0)
                {
                    count = item.Value.Count;
                    lstTexts = item.Value;
                    key = item.Key;
                }
                else
                {
                    if (item.Value.Count > count)
                    {
                        count = item.Value.Count;
                        lstTexts = item.Value;
                        key = item.Key;
                    }
                }
                itemIndex += 1;
            }
            double[] _dou = new double[count];
            int index = 0;
            foreach (var item in lstTexts)
            {
                _dou[index] = item.PtLB.X;
                index += 1;
            }



            //从小到大排序
            for (int i = 1; i < _dou.Length; i++)
            {
                double temp = _dou[i];
                int j;
                for (j = i; j > 0 && _dou[j - 1] > temp; j--)
                {
                    _dou[j] = _dou[j - 1];
                }
                _dou[j] = temp;
            }

            return _dou;
        }
        /// <summary>
        /// 获得块中所有单独文本
        /// </summary>
        /// <returns></returns>
        public List<TextModel> GetDBtext(DBObjectCollection entityCollection)
        {
            List<TextModel> list = new List<TextModel>();

            foreach (Entity ent in entityCollection)
            {
                if (ent is DBText)
                {
                    DBText text = ent as DBText;
                    TextModel md = new TextModel();
                    md.TextString = text.TextString;

                    Point3d maxP;
                    Point3d minP;
                    ArxCAD.GetBoundBox(text, out minP, out maxP);

                    // PtLB stores the box's right-edge X (maxP.X) with its bottom Y (minP.Y) and Z
                    // set to zero; the later row and column grouping uses these coordinates.
                    Point3d maxPN = new Point3d(maxP.X, minP.Y, 0);
                    md.PtLB = maxPN;
                    md.TxtH = text.Height;
                    list.Add(md);
                }
            }
            return list;
        }
        /// <summary>
        /// 按从大到小，获取参考的Y坐标系
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<double> GetRefPoint(List<TextModel> list, double textRowH)
        {
            double[] douArr = new double[list.Count];
            int key = 0;
            foreach (TextModel item in list)
            {
                douArr[key] = item.PtLB.Y;
                key += 1;
            }
            #region 排序
            // Insertion sort in descending order, so the list runs from the top of the drawing
            // downward.
            for (int i = 1; i < douArr.Length; i++)
            {
                double temp = douArr[i];
                int j;
                for (j = i; j > 0 && douArr[j - 1] < temp; j--)
                {
                    douArr[j] = douArr[j - 1];
                }
                douArr[j] = temp;
            }
            #endregion
            List<double> _list = new List<double>();
            double dou = 0.1;
            for (int i = 0; i < douArr.Length; i++)
            {
                if (i == 0)
                {
                    dou = douArr[i];
                    _list.Add(douArr[i]);
                }
                else
                {
                    double dis = dou - douArr[i];
                    // A new row starts only when the gap to the immediately preceding sorted Y
                    // exceeds textRowH, not the gap to the last kept row. For example, Y values
                    // 10, 9.9, 8, 7.95 with textRowH 0.5 keep 10 and 8.
                    if (dou - douArr[i] > textRowH)
                    {
                        _list.Add(douArr[i]);
                    }
                    dou = douArr[i];
                }
            }
            return _list;
        }

        /// <summary>
        /// 对象字典
        /// KEY 行序号
        /// Value对象集合
        /// </summary>
        /// <param name="refList"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public Dictionary<int, List<TextModel>> GetRowForEnt(List<double> refList, List<TextModel> list, double disRow)
        {
            Dictionary<int, List<TextModel>> list_ = new Dictionary<int, List<TextModel>>();
            //判断哪个文本在这个点的范围内，与一致的文本加入到一个集合中进行单元格粘合
            int key = 0;
            foreach (double dou in refList)
            {
                List<TextModel> list__ = new List<TextModel>();
                foreach (TextModel md in list)
                {
                    Point3d point = md.PtLB;
                    // A text joins every row whose reference Y lies strictly within disRow of its
                    // Y, so it can land in two rows or in none. Keys follow refList order, with 0
                    // for the topmost row.
                    if (System.Math.Abs(point.Y - dou) < disRow)
                    {
                        list__.Add(md);
                    }
                }
                list_.Add(key, list__);
                key += 1;
            }
            return list_;
        }


    }
}
