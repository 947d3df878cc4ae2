/*
 * Drives batch plotting in AutoCAD by typing answers to the command-line -plot command rather than
 * calling the plot engine. The constructor copies the current layout's plot settings, so
 * GetDeviceList, GetMediaList and GetPlotTypeList can list devices, media and plot style tables
 * through the validator. A caller then fills the public properties. GetDicMediaFrame turns
 * MediaList into a map from media name to size, and GetTrueMediaName uses that map to pick the
 * smallest media that fits a drawing's extents when no media is set. Plot(string, ...) opens one
 * drawing and queues an extents plot, and Plot() queues one window plot per entry of Files in the
 * active drawing; both return a status text marked √ or ×.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.PlottingServices;
using System.Windows.Forms;
using System.Collections.Specialized;
using PELRADOR.Common.CAD;
using System.IO;

namespace CADBatchPrint
{
    public class OpePlot
    {
        /// <summary>
        /// Plot offset, typed into the script as "x,y" unless Centered is true, in which case C is
        /// typed and these values are ignored.
        /// </summary>
        double _xOffset;
        double _yOffset;
        /// <summary>
        /// Media and device names typed into the -plot script; an empty media name makes each Plot
        /// call choose one from DicMediaFrame by drawing size.
        /// </summary>
        string _currentMediaName;
        string _currentDeviceName;
        bool _plotToFile;
        bool _centered;
        /// <summary>
        /// 是否批量创建plt文件
        /// </summary>
        string _plotFilePath = null;

        /// <summary>
        /// Validator and settings built in the constructor from the current layout; GetMediaList
        /// changes the device stored in _psGlobal, so later lists follow the last device asked for.
        /// </summary>
        PlotSettingsValidator _psvGlobal;

        PlotSettings _psGlobal = null;

        /// <summary>
        /// Plot style table name, typed as the answer after plot styles are switched on;
        /// GetPlotTypeList gives the names the validator knows.
        /// </summary>
        string _plotType;

        public string PlotType
        {
            get { return _plotType; }
            set { _plotType = value; }
        }
        /// <summary>
        /// Plot(string, ...) reads only its count, while Plot() reads each entry as a pair of
        /// window corners such as "(0,0) (420,297)".
        /// </summary>
        List<string> _files = new List<string>();

        List<string> _mediaList;

        public List<string> MediaList
        {
            get { return _mediaList; }
            set { _mediaList = value; }
        }

        /// <summary>
        /// Maps each media name to {number before " x ", number after it}, as built by
        /// GetDicMediaFrame; it must be set before a Plot call with no media, since
        /// GetTrueMediaName enumerates its keys.
        /// </summary>
        Dictionary<string, double[]> _DicMediaFrame = null;

        public Dictionary<string, double[]> DicMediaFrame
        {
            get { return _DicMediaFrame; }
            set { _DicMediaFrame = value; }
        }

        int mm = 0;

        public OpePlot()
        {
            _currentDeviceName = "";
            _currentMediaName = "";
            _xOffset = 0.0;
            _yOffset = 0.0;
            _psvGlobal = null;
            _psGlobal = null;
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database acCurDb = doc.Database;

            // The current space and its layout are read inside a transaction, but _psGlobal is
            // created as a new object and kept after the transaction ends.
            using (Transaction trans = acCurDb.TransactionManager.StartTransaction())
            {
                // CurrentSpaceId is model space or the active paper space, so the copied settings
                // come from whichever layout is current.
                BlockTableRecord btr = (BlockTableRecord)trans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForRead);
                Layout lout = (Layout)trans.GetObject(btr.LayoutId, OpenMode.ForRead);

                PlotInfo pinfo = new PlotInfo();
                pinfo.Layout = btr.LayoutId;

                // The new PlotSettings takes the layout's model-or-paper type, then CopyFrom fills
                // it with that layout's device, media and other plot settings.
                _psGlobal = new PlotSettings(lout.ModelType);
                _psGlobal.CopyFrom(lout);
                _psvGlobal = PlotSettingsValidator.Current;

            }
        }

        public List<string> GetMediaList(string deviceName)
        {
            List<string> mediaList = new List<string>();


            // Null media lets the validator keep or choose a media for the new device;
            // RefreshLists reloads its lists for that device before they are read.
            _psvGlobal.SetPlotConfigurationName(_psGlobal, deviceName, null);
            _psvGlobal.RefreshLists(_psGlobal);
            System.Collections.Specialized.StringCollection localMediaList = _psvGlobal.GetCanonicalMediaNameList(_psGlobal);

            foreach (string mediaName in localMediaList)
            {
                // Canonical names are turned into localized display names, which is the form
                // GetDicMediaFrame later parses for sizes.
                mediaList.Add(_psvGlobal.GetLocaleMediaName(_psGlobal, mediaName));
            }
            return mediaList;
        }

        public StringCollection GetDeviceList()
        {
            return _psvGlobal.GetPlotDeviceList();
        }

        public StringCollection GetPlotTypeList()
        {
            // Plot style tables listed here are the candidates for PlotType.
            return _psvGlobal.GetPlotStyleSheetList();
        }



        public double XOffset
        {
            get
            {
                return _xOffset;
            }
            set
            {
                _xOffset = value;
            }
        }

        public double YOffset
        {
            get
            {
                return _yOffset;
            }
            set
            {
                _yOffset = value;
            }
        }

        public List<string> Files
        {
            get
            {
                return _files;
            }
            set
            {
                _files = value;
            }
        }
        public string CurrentMediaName
        {
            get
            {
                return _currentMediaName;
            }
            set
            {
                _currentMediaName = value;
            }
        }

        public string CurrentDeviceName
        {
            get
            {
                return _currentDeviceName;
            }
            set
            {
                _currentDeviceName = value;
            }
        }
        public bool PlotToFile
        {
            get
            {
                return _plotToFile;
            }
            set
            {
                _plotToFile = value;
            }
        }

        public bool Centered
        {
            get
            {
                return _centered;
            }
            set
            {
                _centered = value;
            }
        }

        public string PlotFilePath
        {
            get
            {
                return _plotFilePath;
            }
            set
            {
                _plotFilePath = value;
            }
        }


        public PlotSettingsValidator PsvGlobal
        {
            get { return _psvGlobal; }
            set { _psvGlobal = value; }
        }
        public PlotSettings PsGlobal
        {
            get { return _psGlobal; }
            set { _psGlobal = value; }
        }

        /// <summary>
        /// Opens docName, checks or picks media, and queues one -plot script for its extents. doc
        /// returns the opened document, and isPrint tells whether a script was queued. The returned
        /// text is a √ block, the media error text, "结束", or a × block with the exception.
        /// </summary>
        public string Plot(string docName, out Document doc,out bool isPrint)
        {
            StringBuilder sb = new StringBuilder();
            isPrint = false;
            doc = null;
            try
            {
                string currentDeviceName = _currentDeviceName;
                string currentMediaName = _currentMediaName;
                

                // With _files empty, Count - 1 is -1, so mm at its initial 0 returns here before
                // any drawing is opened.
                if (mm > _files.Count - 1)  //操作结束以后，如果不写此语句，会出现意想不到的结果，如死机、偏移量错误等
                {
                    return "结束\r\n";
                }

                if (CADFile.IsFileOpend(docName))
                {
                    CADFile.CloseFile(docName, true);
                }
                doc = CADFile.OpenFile(docName, false);

                #region 图纸较验通过,则往autocad 的命令行发送打印命令

                string trueMediaName = string.Empty;
                // Media is chosen by size only when none is set; otherwise trueMediaName stays
                // empty and the fixed _currentMediaName is used for every drawing.
                if (_currentMediaName.Equals(string.Empty))
                {
                    trueMediaName = GetTrueMediaName(doc, out currentMediaName);
                }


                // trueMediaName holds error text, not a media name: empty means the check passed
                // or was skipped, and currentMediaName is ready for the script.
                if (trueMediaName.Equals(string.Empty))
                {



                    StringBuilder b = new StringBuilder();
                    // FILEDIA 0 keeps file prompts on the command line so the script can type a
                    // file name; the script sets it back to 1 at its end.
                    b.Append("filedia\n0\n");
                    #region 批处理程序打印命令
                    // Each line answers the next -plot prompt in order, so adding or removing one
                    // shifts every later answer; E and F plot the drawing extents scaled to fit.
                    b.Append("-plot\n");
                    b.Append("y\n");
                    b.Append("\n");
                    b.Append(currentDeviceName + "\n");
                    b.Append(currentMediaName + "\n");
                    b.Append("M\n");
                    b.Append("L\n");
                    b.Append("N\n");
                    b.Append("E\n");
                    b.Append("F\n");
                    // Offsets are written in the invariant culture, so a decimal comma never breaks
                    // the x,y answer.
                    b.Append((_centered ? "C" : _xOffset.ToString(CultureInfo.InvariantCulture) + "," + _yOffset.ToString(CultureInfo.InvariantCulture)) + "\n");
                    b.Append("Y\n");
                    b.Append(_plotType + "\n" );
                    b.Append("Y\n");
                    b.Append("A\n");
                    #region 批量创建plt文件
                    // With a folder set, the full output path is typed as the answer; without one,
                    // N is typed in its place.
                    if (PlotFilePath != null)
                    {
                        // The file is named after the drawing, e.g. "C:\d\A1.dwg" gives
                        // PlotFilePath + "\A1.plt".
                        string fileName = PlotFilePath + "\\" + Path.GetFileNameWithoutExtension(doc.Name) + ".plt" ;
                        // A device name containing PDF, in any letter case, gives a .pdf name;
                        // every other device gives .plt.
                        if (currentDeviceName.ToUpper().Contains("PDF"))
                        { 
                            fileName = PlotFilePath + "\\" + Path.GetFileNameWithoutExtension(doc.Name) + ".pdf";

                        }
                        // An earlier file of the same name is deleted before the script is queued,
                        // so the path is free when the plot writes to it.
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                        b.Append(fileName  + "\n");
                    }
                    else
                    {
                        b.Append("N\n");
                    }
                    #endregion
                    b.Append("N\n");
                    b.Append("Y\n");
                    #endregion
                    b.Append("filedia\n1\n");

                    // SendStringToExecute only queues the text for the command line, with echo on
                    // and without activating the document, so isPrint means the script was queued,
                    // not that plotting finished.
                    doc.SendStringToExecute(b.ToString(), false,false,true);
                    isPrint = true;
                }
                else
                {
                    sb.Append("            " + trueMediaName + "\r\n");
                }
                #endregion
                // Only a sent script is reported as done; otherwise sb keeps the media-error text.
                if (isPrint)
                    sb = new StringBuilder("√ ******** " + Path.GetFileNameWithoutExtension(doc.Name) + "\t\t\t" + doc.Database.Filename + "\r\n\r\n\t\t打印完成\r\n\r\n");
            }
            catch (System.Exception ex)
            {
                // The exception message and stack trace are appended first, then wrapped inside
                // the × header below.
                sb.Append(ex.Message + "\n" + ex.StackTrace);
                // If the failure came before doc was assigned, the file name passed in is reported.
                sb = new StringBuilder("× ******** " + Path.GetFileNameWithoutExtension(docName) + "\t\t\t" + (doc == null ? docName : doc.Database.Filename) + "\r\n\r\n" + sb.ToString() + "\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Queues one window plot per entry of _files in the active drawing, using the same answers
        /// as Plot(string, ...) but W and two corners in place of E. Media is checked once for the
        /// whole drawing, and a single √ block is returned however many windows were queued.
        /// </summary>
        internal string Plot()
        {
            StringBuilder sb = new StringBuilder();
            

            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            try
            {
                string currentDeviceName = _currentDeviceName;
                string currentMediaName = _currentMediaName;
                string trueMediaName = string.Empty; ;

                #region 图纸较验通过,则往autocad 的命令行发送打印命令
                if (_currentMediaName.Equals(string.Empty))
                {
                    trueMediaName = GetTrueMediaName(doc, out currentMediaName);
                }
                if (trueMediaName.Equals(string.Empty))
                {
                    for (int i = 0; i < _files.Count;i++ )
                    {
                        StringBuilder b = new StringBuilder();
                        b.Append("filedia\n0\n");
                        #region 批处理程序打印命令
                        
                        b.Append("-plot\n");
                        b.Append("y\n");
                        b.Append("\n");
                        b.Append(currentDeviceName + "\n");
                        b.Append(currentMediaName + "\n");
                        b.Append("M\n");
                        b.Append("L\n");
                        b.Append("N\n");
                        b.Append("W\n");
                        // Parentheses are dropped and the text is split on spaces: "(0,0)
                        // (420,297)" gives "0,0" and "420,297", and each is split on its comma
                        // into x,y and x1,y1. An entry without the space or comma throws, and the
                        // catch reports it.
                        string[] points = _files[i].Replace("(", string.Empty).Replace(")", string.Empty).Split(' ');

                        string x = points[0].Split(' ')[0].Split(',')[0];
                        string y = points[0].Split(' ')[0].Split(',')[1];
                        string x1 = points[1].Split(',')[0];
                        string y1 = points[1].Split(',')[1];

                        b.Append(x + "," + y + "\n");
                        b.Append(x1 + "," + y1 + "\n");

                        b.Append("F\n");
                        b.Append((_centered ? "C" : _xOffset.ToString(CultureInfo.InvariantCulture) + "," + _yOffset.ToString(CultureInfo.InvariantCulture)) + "\n");
                        b.Append("Y\n");
                        b.Append(_plotType + "\n");
                        b.Append("Y\n");
                        b.Append("A\n");
                        #region 批量创建plt文件
                        if (PlotFilePath != null)
                        {
                            // The _files entry itself, as given, forms the file name under
                            // PlotFilePath.
                            string name = _files[i];
                            string fileName = PlotFilePath + "\\" + name + ".plt";
                            if (currentDeviceName.ToUpper().Contains("PDF"))
                            {
                                fileName = PlotFilePath + "\\" + name + ".pdf";

                            }
                            if (File.Exists(fileName))
                            {
                                File.Delete(fileName);
                            }

                            b.Append(fileName + "\n");
                        }
                        else
                        {
                            b.Append("N\n");
                        }
                        #endregion
                        b.Append("N\n");
                        b.Append("Y\n");
                        #endregion
                        b.Append("filedia\n1\n");

                        // Each pass of the loop queues another complete script on the same
                        // document.
                        doc.SendStringToExecute(b.ToString(), false, false, true);


                        
                    }
                }
                else
                {
                    sb.Append("            " + trueMediaName + "\r\n");
                }
                #endregion
                if (trueMediaName.Equals(string.Empty))
                    sb = new StringBuilder("√ ******** " + Path.GetFileNameWithoutExtension(doc.Name) + "\t\t\t" + doc.Database.Filename + "\r\n\r\n\t\t打印完成\r\n\r\n");
            }
            catch (System.Exception ex)
            {
                sb.Append(ex.Message + "\n" + ex.StackTrace);
                // doc?. keeps the header from throwing when there is no active document; the
                // exception text follows the header.
                sb = new StringBuilder("× ******** " + Path.GetFileNameWithoutExtension(doc?.Name) + "\t\t\t" + doc?.Database.Filename + "\r\n\r\n" + sb.ToString() + "\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 选定图纸或自动选定图纸逻辑
        /// </summary>
        private string GetTrueMediaName(Document doc,out string currentMediaName)
        {
            // Picks media through the Database overload and returns an empty string on success,
            // with the name in currentMediaName. When nothing fits, it returns the extents as
            // height x width (e.g. "307 x 430") followed by the no-fitting-size text.
            currentMediaName = string.Empty;
            if (currentMediaName.Equals(""))
            {
                currentMediaName = GetTrueMediaName(doc.Database);
                if (currentMediaName.Equals(""))//当设置的图纸不存在对应模板时
                {
                    string length = Convert.ToString(doc.Database.Extmax.Y - doc.Database.Extmin.Y) + " x " + Convert.ToString(doc.Database.Extmax.X - doc.Database.Extmin.X);
                    return length + ",没有找到合适的图纸尺寸\r\n";
                }
            }
            else
            {
                return "当前设备" + CurrentMediaName + "不存在" + "\r\n";
            }
            return string.Empty;
        }

        /// <summary>
        /// Chooses the smallest media that holds the extents less 10 units each way. It first takes
        /// the least second value that is at least the height, then, among entries with exactly
        /// that second value, the least first value that is at least the width. Example: extents of
        /// 430 by 307 give 420 by 297; with entries 420 x 297, 594 x 420 and 297 x 210, the height
        /// pass picks 297 and the width pass picks the 420 x 297 entry. It returns "" when nothing
        /// fits.
        /// </summary>
        private string GetTrueMediaName(Database db)
        {
            string currentMediaName = "";
            double docWidth = db.Extmax.X - db.Extmin.X - 10;
            double docHeight = db.Extmax.Y - db.Extmin.Y - 10;
            double mh = Double.MaxValue;
            foreach (string name in DicMediaFrame.Keys)
            {
                double[] dou = DicMediaFrame[name];
                if (docHeight <= dou[1] && mh > dou[1])
                    mh = dou[1];
            }

            double mw = Double.MaxValue;
            foreach (string name in DicMediaFrame.Keys)
            {
                double[] dou = DicMediaFrame[name];

                // Only entries of the chosen height are compared, so a taller entry wide enough
                // for the drawing is not tried; an mh left at MaxValue matches no entry and yields
                // "".
                if (dou[1] == mh)
                    if (docWidth <= dou[0] && mw > dou[0])
                    {
                        mw = dou[0];
                        currentMediaName = name;
                    }
            }

            return currentMediaName;
        }

        /// <summary>
        /// Builds the size map from _mediaList, which must be set first, for example from
        /// GetMediaList.
        /// </summary>
        public Dictionary<string, double[]> GetDicMediaFrame()
        {
            Dictionary<string, double[]> dic = new Dictionary<string, double[]>();
            foreach (string mediaName in _mediaList)
            {
                // Parentheses become spaces so that "x" stands alone as a token: "ISO A3 (420.00 x
                // 297.00 MM)" splits into ..., "420.00", "x", "297.00", ... and gives {420, 297}.
                // Names such as "420x297" have no lone x and are left out.
                string s = mediaName.Replace("(", " ").Replace(")", " ");
                string[] strs = s.Split(' ');
                for (int i = 0; i < strs.Length; i++)
                {
                    if (strs[i].Equals("x"))
                    {
                        double[] values = null;
                        try
                        {
                            values = new double[2];
                            values[0] = Convert.ToDouble(strs[i - 1]);
                            values[1] = Convert.ToDouble(strs[i + 1]);
                            dic.Add(mediaName, values);
                        }
                        catch { }
                    }
                }
            }
            return dic;
        }

    }
}
