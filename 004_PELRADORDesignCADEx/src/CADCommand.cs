/*
 * Registers the plugin's AutoCAD commands, and most of them create a tool object from the
 * referenced libraries and call one entry method on it. AutoCAD builds a Cmd object per document
 * for instance commands. Its constructor captures the active editor and runs the registration
 * check, and it throws when that check fails, so the command never executes. The check passes when
 * the reg.key form reports the product registered or when the reg.ini trial is still open;
 * otherwise the registration dialog appears. Static commands such as FCR run without an instance
 * and so skip the check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using PELRADOR.Common.CAD;
using PELRADOR.Common.DAL;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Data;
using PELRADOR.Common.DAL.Xml.DataTableXmlConvert;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows.ToolPalette;
using PELRADOR.Tools.CAD;
using PELRADOR.Tools.CAD.UI;
using PELRADOR.Tools.FonRep;
using CADBatchPrint.BAT;
using CADBatchPrint.UI;
using PELRADOR.Tools.TableConvertGrid;
using Autodesk.Windows;
using Autodesk.AutoCAD.Ribbon;


[assembly: CommandClass(typeof(PELRADOR.Design.CADEx.Cmd))]
namespace PELRADOR.Design.CADEx
{
    public class Cmd
    {
        /// <summary>
        /// 取消符
        /// </summary>
        const char ESC = (char)3;

        /// <summary>
        /// Editor of the document that was active when this instance was built; only VDR writes to
        /// it.
        /// </summary>
        Editor ed = null;

        public Cmd()
        {
            ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            // Throwing aborts construction, so AutoCAD never reaches the command method; the
            // exception has no message, and the user sees only the dialogs that Reg showed.
            if(!Reg())
            {
                throw new System.Exception();
            }
        }

        /// <summary>
        /// 检测注册
        /// </summary>
        /// <returns></returns>
        private static bool Reg()
        {
            // The key file is read from the host application's startup folder, not from the
            // assembly folder that GetIsTime uses.
            Server.Registration.UI.frmReg frm = new Server.Registration.UI.frmReg(System.Windows.Forms.Application.StartupPath + @"\Config\reg.key");
            bool isReg = frm.GetIsReg();

            // The dialog appears only when the product is unregistered and the trial check also
            // fails; being registered or in trial returns true with no UI, and cancelling the
            // dialog returns false.
            if (!isReg && !GetIsTime())
            {
                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    MessageBox.Show("注册未成功，不能使用  support@vendor.example");

                    return false;
                }

                MessageBox.Show("注册成功，欢迎使用！");
            }
            return true;
        }

        /// <summary>
        /// 判断试用期
        /// </summary>
        /// <returns></returns>
        static bool GetIsTime()
        {
            string strR = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // reg.ini is looked up beside this assembly, while the expiry marker lives under
            // LoginInfo.SetupPath, so the two files can be in different folders.
            string strRegPath = strR.Substring(0, strR.LastIndexOf('\\')) + @"\Config\reg.ini";
            if(File.Exists(strRegPath))
            {
                IniMgr ini = new IniMgr(strRegPath);
                string DateTimeStr = ini.GetString("Purvrew", "DateTime", string.Empty);

                // The stored end date is passed through ExString.FromMD5 before parsing; an empty
                // result keeps the limit at DateTime.MaxValue, meaning no expiry.
                DateTimeStr = ExString.FromMD5(DateTimeStr);

                // One-row table holding the current time, which is written to disk as the marker
                // only when the trial is found expired.
                DataSet dsEndTime = new DataSet("EndTime");
                DataTable dtEndTime = new DataTable();
                dtEndTime.Columns.Add("DateTime");
                dtEndTime.Rows.Add(DateTime.Now.ToString());
                dsEndTime.Tables.Add(dtEndTime);

                string StrEndTimePath = LoginInfo.SetupPath + @"Config\EndTime.xml";

                // Once the marker file exists, every later call fails here before the date is even
                // read, so setting the clock back after expiry does not reopen the trial.
                if (File.Exists(StrEndTimePath))
                {
                    {
                        ShowMgr.SException("系统时间可能进行了修改，将不能继续使用，请与软件供应商联系  support@vendor.example！");

                        return false;
                    }
                }

                DateTime EndTime = DateTime.MaxValue;

                if (DateTimeStr != string.Empty)
                {
                    // Convert.ToDateTime throws on text it cannot parse, and the exception
                    // propagates out through Reg and the constructor.
                    EndTime = Convert.ToDateTime(DateTimeStr);
                }

                // Example: if the end date is the first of a month and now is the second, the
                // message shows, the marker is written and false is returned; the next start then
                // stops at the marker check.
                if (EndTime < DateTime.Now)
                {
                    MessageBox.Show("软件使用期已于" + EndTime.ToString() + "到期，将不能继续使用，请与软件供应商联系  support@vendor.example");
                    DataToXml.CDataToXmlFile(dtEndTime, StrEndTimePath);
                    return false;
                }
            }
            else
            {
                // Without reg.ini there is no trial, so an unregistered user goes straight to the
                // registration dialog.
                return false;
            }

            return true;
        }


        [CommandMethod("VA")]
        public void  VA()
        {
            new MoveAtt().ToMoveAtt();
        }

        /// <summary>
        /// 压缩属性
        /// </summary>
        [CommandMethod("RRA")]
        public void RRA()
        {
            new RarAttOrText().OpeRarAttOrText();      
        }

        [CommandMethod("VTAT")]
        public void VTAT()
        {
            new ChangeTextStyle().ChangeFontStyle();
        }

        /// <summary>
        /// Static with the Session flag, so it runs in application context without a Cmd instance
        /// and therefore without the registration check.
        /// </summary>
        [CommandMethod("FCR", CommandFlags.Session)]
        public static void RcCurrentFileFonts()
        {
            PELRADOR.Tools.FonRep.CADFonts_Ope.RcCurrentFileFonts();
        }
        /// <summary>
        /// 批量打印
        /// </summary>
        [CommandMethod("BPR")]
        public void BPR()
        {
            CADBatchPrint.UI.frmPlot frmPlot = new frmPlot();
            // Shown modeless, so the plot form stays open while the user keeps working in the
            // drawing.
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(frmPlot);
        }
        [CommandMethod("DRC")]
        public void DRC()
        {
            new DwgCloud().ToDwgCloud();
        }
        [CommandMethod("WRC")]
        public void WRC()
        {
            new DwgCloud().ToWriteCloud();
        }

        [CommandMethod("RCSET")]
        public void RCSET()
        {
            frmSetCloud frmSetCloud = new frmSetCloud();

            // Shown modal, so the command returns only after the settings form closes.
            frmSetCloud.ShowDialog();
        }

        /// <summary>
        /// 表格转换
        /// </summary>
        [CommandMethod("TT")]
        public void TT()
        {
            new PELRADOR.Tools.TableConvertGrid.CadTableCommands().OpeCadTable();            
        }
        [CommandMethod("STE")]
        public void STE()
        {
            new StrBlock().ToStretch();
        }
        [CommandMethod("VDR")]
        public void VDR()
        {
            ed.WriteMessage("\n********VDR");
        }
        [CommandMethod("AS")]
        public void HideShowAtt()
        {
            new PELRADOR.Tools.CAD.HideShowAtt().ToHideShowAtt();
        }
        [CommandMethod("XD")]
        public void ShowXData()
        {
            new PELRADOR.Tools.CAD.XDataOrEXData().GetXData();
        }
        [CommandMethod("VT")]
        public void ReplaceNullTxtStyle()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Does nothing until CADFonts.CFont has been set.
            if (CADFonts.CFont != null)
            {
                string str = string.Empty;
                // The font check runs on the database under a document lock, and the lock is
                // released before any output or queued command.
                using (DocumentLock tag = doc.LockDocument())
                {
                    str = CADFonts.CheckFonts(doc.Database, CADFonts.CFont);
                }

                // A result that is empty, or is only the drawing's file name wrapped in CRLF,
                // means there is nothing to report; for example "\r\nC:\\a.dwg\r\n" is skipped.
                if (!str.Equals(string.Empty) && !str.Equals("\r\n" + doc.Database.Filename + "\r\n"))
                {
                    doc.Editor.WriteMessage("\n" + str);
                    // The two ESC characters cancel any active command, then re is queued; the
                    // trailing newline submits it, and the last argument echoes it on the command
                    // line.
                    string cancelStr = string.Format("{0}{1}", ESC, ESC);
                    doc.SendStringToExecute(cancelStr + "re\n", true, false, true);
                }
            }
        }

        /// <summary>
        /// 清除扩展数据
        /// </summary>
        [CommandMethod("CDA")]
        public void ClearXData()
        {
            if (ShowMgr.STwoChoice("清除扩展数据后，将变为软件不可识别的普通CAD对象,不可恢复，\r\n是否继续清除？") == DialogResult.Yes)
            {
                // Passing true clears xdata, while CEDA passes false to clear extension records;
                // both run only after the user answers Yes.
                new PELRADOR.Tools.CAD.XDataOrEXData().ToClearXData(true);
            }
        }
        /// <summary>
        /// 清除扩展记录
        /// </summary>
        [CommandMethod("CEDA")]
        public void ClearEXData()
        {
            if (ShowMgr.STwoChoice("清除扩展记录后，将变为软件不可识别的普通CAD对象,不可恢复，\r\n是否继续清除？") == DialogResult.Yes)
            {
                new PELRADOR.Tools.CAD.XDataOrEXData().ToClearXData(false);
            }
        }
        [CommandMethod("EXD")]
        public void ShowExAtt()
        {
            CADExRecord.GetEXData();
        }
        [CommandMethod("AXD")]
        public void SetAddXData()
        {
            new PELRADOR.Tools.CAD.XDataOrEXData().AddXData();
        }
        [CommandMethod("AEXD")]
        public void SetAddEXData()
        {
            new PELRADOR.Tools.CAD.XDataOrEXData().AddEXData();
        }
        [CommandMethod("TRT")]
        public void TransAttToDBText()
        {
            new PELRADOR.Tools.CAD.AttTranText().ToAttTranText();
        }

        /// <summary>
        /// UsePickSet lets a preselection feed the tool, and Session runs it in application
        /// context.
        /// </summary>
        [CommandMethod("VCB", CommandFlags.UsePickSet | CommandFlags.Session)]
        public void CreateBlock()
        {
            new PELRADOR.Tools.CAD.CreateBlock().ToCreateBlock();
        }
        [CommandMethod("EC")]
        public void ChangeEntColor()
        {
            new PELRADOR.Tools.CAD.ChangeEntColor().ToChangeEntColor();
        }

        [CommandMethod("SPLT")]
        public void Split()
        {
            new PELRADOR.Tools.CAD.SplitDwgLog().ToSplitDwgLog();
        }

        /// <summary>
        /// 分割图纸
        /// </summary>
        [CommandMethod("SplitDwg")]
        public void SplitDwg()
        {
            new PELRADOR.Tools.CAD.SplitDwg().ToSplitDwg();

        }
        /// <summary>
        /// 合并图纸
        /// </summary>
        [CommandMethod("JoinDwg")]
        public void JoinDwg()
        {
            new PELRADOR.Tools.CAD.JoinDwg().ToJoinDwg();

        }

        /// <summary>
        /// Redraw keeps the pickfirst and grip sets from being cleared when they are retrieved.
        /// </summary>
        [CommandMethod("SSET", CommandFlags.UsePickSet | CommandFlags.Redraw)]
        public void SSetSelect()
        {
            new PELRADOR.Tools.CAD.SSetSelect().ToSSetSelect();
        }
        [CommandMethod("VABLOUT")]
        public void ABlout()
        {
            string StrNote = "ED For AutoCAD2013  本软件产品版权属于 support@vendor.example 所有，并受著作权法、国际版权公约以及其它知识产权之法律及条约之保护，因此您不得复制本软件和附随之使用手册及其他书面资料，并不得利用任何方法取得、使用本软件之程序代码、文字资料、图片、影像、音乐和音效等电子文档。" + "\r\n\r\nsupport@vendor.example";

            ShowMgr.SInfor(StrNote);
        }


        [CommandMethod("dd")]
        public void dddd()
        {
            string str = "d:\\a.jpg";

            // The image path and name are fixed, and the image is inserted at the origin of the
            // active drawing's database.
            CADImage.InsertImage(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database, new Point3d(), str, "dddd");
        }



    }

    /// <summary>
    /// 测试用
    /// </summary>
    public class CmdTest
    {
        public CmdTest()
        {

        }
    }
}
