/*
 * Scans the font folders for SHX files and sorts them into big-font and main-font lists by a
 * keyword in each file's first line. It also checks or rewrites the text styles of a drawing
 * database against those lists. The constructor fills the static lists and CheckFonts reads them,
 * so a CADFonts instance must be built before CheckFonts is called. CheckFonts either forces
 * chosen fonts onto one named style or swaps in default fonts where a style's font file was not
 * found. It returns a text report of every change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using System.IO;
using System.Windows.Forms;
using PELRADOR.Common.CAD.UI;

[assembly: CommandClass(typeof(PELRADOR.Tools.FonRep.CADFonts))]

namespace PELRADOR.Tools.FonRep
{
    /// <summary>
    /// Keeps the scanned font lists in static fields, so every instance and the static CheckFonts
    /// share whatever the most recent constructor built.
    /// </summary>
    public class CADFonts
    {
        /// <summary>
        /// Set by each constructor call and read only by the constructor.
        /// </summary>
        private static AcadApplication cadApp;
        /// <summary>
        /// Holds lower-cased SHX file names with their extension; lstUniFont also receives shape
        /// files. A font found in several folders is listed more than once, which the Contains
        /// checks in CheckFonts tolerate.
        /// </summary>
        public static List<string> lstBigFont, lstUniFont, lstFontSuPath;
        /// <summary>
        /// The font choice of the last font dialog closed with OK.
        /// </summary>
        public static CFont CFont;
        /// <summary>
        /// Builds the font lists again on every call: the support paths, the drivers path and the
        /// program folder are scanned for SHX files. An empty or missing path is skipped.
        /// </summary>
        public CADFonts(AcadApplication _cadApp)
        {
            lstBigFont = new List<string>();
            lstUniFont = new List<string>();
            lstFontSuPath = new List<string>();

            cadApp = _cadApp;
            string strSuPath = cadApp.Application.Preferences.Files.SupportPath;
            // Each ';'-separated entry becomes one folder to scan, in the order of the support
            // path setting.
            string[] suPaths = strSuPath.Split(';');
            foreach (string item in suPaths)
            {
                lstFontSuPath.Add(item);
            }
            lstFontSuPath.Add(cadApp.Application.Preferences.Files.DriversPath);
            lstFontSuPath.Add(cadApp.Path);
            foreach (string item in lstFontSuPath)
            {
                if (!Directory.Exists(item)) continue;
                // Only the top level of each folder is read; subfolders are not scanned.
                string[] files = Directory.GetFiles(item);
                GetFont(files);
            }
        }
        /// <summary>
        /// Classifies each SHX file by a keyword in its first line, read as text in the system
        /// default encoding; any other file or header is ignored. Each call opens its own progress
        /// dialog, which the using block closes.
        /// </summary>
        private static void GetFont(string[] files)
        {
            using (frmWaiting fWait = new frmWaiting())
            {
                fWait.Count = files.Length;
                fWait.Fun = "得到字体";
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(fWait);

                int index = 0;
                foreach (string item in files)
                {
                    // The progress index is zero-based here.
                    fWait.Index = index++;
                    fWait.FileName = item;
                    // DoEvents lets the modeless dialog repaint while this loop blocks.
                    System.Windows.Forms.Application.DoEvents();
                    fWait.Update();

                    if (item.ToUpper().EndsWith(".SHX"))
                    {
                        using (StreamReader sReader = new StreamReader(item, Encoding.Default))
                        {
                            // An empty file yields null, which becomes an empty string so the
                            // keyword tests simply fail.
                            string info = sReader.ReadLine() ?? string.Empty;
                            // The tests run in this order, so a header that contains both
                            // "bigfont" and "unifont" counts as a big font only.
                            if (info.Contains("bigfont"))
                            {
                                string fName = Path.GetFileName(item);
                                lstBigFont.Add(fName.ToLower());
                            }
                            else if (info.Contains("unifont"))
                            {
                                string fName = Path.GetFileName(item);
                                lstUniFont.Add(fName.ToLower());
                            }
                            else if (info.Contains("shapes"))
                            {
                                string fName = Path.GetFileName(item);
                                lstUniFont.Add(fName.ToLower());
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 检查字体样式字体
        /// </summary>
        /// <param name="db"></param>
        public static string CheckFonts(Database db, CFont cfont)
        {
            // The report always begins with the drawing's file name, so the returned text is never
            // empty even when no style changes.
            StringBuilder sRt = new StringBuilder();
            sRt.Append("\r\n" + db.Filename + "\r\n");
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                TextStyleTable tstbl = trans.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                foreach (ObjectId item in tstbl)
                {
                    TextStyleTableRecord selTextstyle = trans.GetObject(item, OpenMode.ForRead) as TextStyleTableRecord;
                    string bigF, F, styName;
                    Base.GetFontStyBigUin(selTextstyle, out bigF, out F, out styName);
                    // Explicit replacement branch: IsRep is set and the style name matches
                    // case-insensitively (styName is already lower case). A matching style never
                    // reaches the missing-font branch, even if its font files are missing.
                    if (cfont.IsRep && cfont.FontSty != null && styName.ToUpper().Equals(cfont.FontSty.ToUpper()))
                    {
                        // The raw FileName and BigFontFileName are compared exactly with the
                        // chosen names, without the .shx normalisation; for example "txt" against
                        // "txt.shx" counts as a difference and is rewritten.
                        if (!(selTextstyle.FileName.Equals(cfont.UniFontRep) && selTextstyle.BigFontFileName.Equals(cfont.BigFontRep)))
                        {
                            sRt.Append("(指定替换)字体样式名：" + styName + "\t");
                            // The record was opened for read; write access is requested only once
                            // a change is certain.
                            selTextstyle.UpgradeOpen();
                            if (!selTextstyle.FileName.Equals(cfont.UniFontRep))
                            {
                                sRt.Append("常规字体：" + selTextstyle.FileName + "--" + cfont.UniFontRep + "\t");
                                selTextstyle.FileName = cfont.UniFontRep;
                            }
                            if (!selTextstyle.BigFontFileName.Equals(cfont.BigFontRep))
                            {
                                sRt.Append("大字体：" + selTextstyle.BigFontFileName + "--" + cfont.BigFontRep);
                                selTextstyle.BigFontFileName = cfont.BigFontRep;
                            }
                            sRt.Append("\r\n");
                        }
                    }
                    else
                    {
                        // Only styles with an empty font typeface are checked for missing files;
                        // all other styles are left as they are.
                        bool hv = selTextstyle.Font.TypeFace.Equals("");
                        if (hv)
                        {
                            bool isUf = lstUniFont.Contains(F);
                            bool isBf = lstBigFont.Contains(bigF);

                            // A style passes when its normalised main font is in lstUniFont and
                            // its big font is either unset (normalised to ".shx") or in
                            // lstBigFont. For example, FileName "txt" and BigFontFileName "" give
                            // "txt.shx" and ".shx", so nothing changes if txt.shx was found.
                            if (!(isUf && (bigF.Equals(".shx") ? true : isBf)))
                            {
                                sRt.Append("(缺少替换)字体样式名：" + styName + "\t");
                                selTextstyle.UpgradeOpen();
                                // Only the failing part is replaced; a main font that was found
                                // keeps its name even when the big font is swapped.
                                if (!isUf)
                                {
                                    sRt.Append("常规字体：" + selTextstyle.FileName + "--" + cfont.UniFont + "\t");
                                    selTextstyle.FileName = cfont.UniFont;
                                }
                                if (!(bigF.Equals(".shx") ? true : isBf))
                                {
                                    sRt.Append("大字体：" + selTextstyle.BigFontFileName + "--" + cfont.BigFont);
                                    selTextstyle.BigFontFileName = cfont.BigFont;
                                }
                                sRt.Append("\r\n");
                            }
                        }
                    }
                }
                // One commit covers every style change in the drawing.
                trans.Commit();
            }
            return sRt.ToString();
        }
    }
    /// <summary>
    /// Normalises text style font names so they can be compared with the scanned lists.
    /// </summary>
    public class Base
    {
        /// <summary>
        /// Returns the style's main font, big font and name, lower-cased, with ".shx" appended
        /// where it is missing; the record itself is not changed. For example, "Romans" and
        /// "GBCBIG.SHX" become "romans.shx" and "gbcbig.shx".
        /// </summary>
        public static void GetFontStyBigUin(TextStyleTableRecord tstr, out string bigFName, out string FName, out string textStyleName)
        {
            bigFName = tstr.BigFontFileName;
            FName = tstr.FileName;
            textStyleName = tstr.Name;
            // An empty big font name becomes just ".shx", which CheckFonts treats as having no big
            // font.
            if (!FName.ToLower().EndsWith(".shx"))
                FName = FName + ".shx";
            if (!bigFName.ToLower().EndsWith(".shx"))
                bigFName = bigFName + ".shx";

            FName = FName.ToLower();
            bigFName = bigFName.ToLower();
            textStyleName = textStyleName.ToLower();
        }
    }
}
