/*
 * Plain data holder for a text item: its string, a Point3d position PtLB, a text style ObjectId
 * and a height TxtH, each a get/set property without validation.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace PELRADOR.Tools.TableConvertGrid
{
    public class TextModel
    {
        private string textString;

        public string TextString
        {
            get { return textString; }
            set { textString = value; }
        }
        private Point3d ptLB;

        public Point3d PtLB
        {
            get { return ptLB; }
            set { ptLB = value; }
        }

        /// <summary>
        /// If it is never set, this holds the struct's default ObjectId.
        /// </summary>
        private ObjectId styleId;

        public ObjectId StyleId
        {
            get { return styleId; }
            set { styleId = value; }
        }

        private double txtH;

        public double TxtH
        {
            get { return txtH; }
            set { txtH = value; }
        }
    }//end
}//ns
