/*
 * A batch-plot dialog that runs inside AutoCAD. It gathers either DWG file paths or rectangular
 * regions of the active drawing into one list box, then hands them to an OpePlot instance together
 * with the device, media, plot style, offset and centering chosen on the right-hand panel. The
 * mode field iType picks the path: 0 plots each listed file through pu.Plot(path, ...) and then
 * reopens, saves and closes the files that plotted; 1 copies the region strings into pu.Files and
 * calls pu.Plot() once. A 500 ms timer then watches the open-document count and closes the form
 * with a report of the collected failures.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PELRADOR.Common.UC.Frm;
using PELRADOR.Common.CAD;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.DAL;

namespace CADBatchPrint.UI
{
    public partial class frmPlot : PELRADOR.Common.DAL.Frm.FrmBase
    {
        
        /// <summary>
        /// Filled from the device combo and pushed into pu.CurrentDeviceName; an empty selection
        /// leaves the previous device and media list in place.
        /// </summary>
        string deviceName;
        string mediaName;
        /// <summary>
        /// Folder picked through the path dialog; Print uses it as PlotFilePath only when
        /// plot-to-file is checked, and never reads the text typed into txtPath.
        /// </summary>
        string destination;
        /// <summary>
        /// Receives the Document handed back by each pu.Plot call in file mode, so each call
        /// overwrites it.
        /// </summary>
        Document doc;

        /// <summary>
        /// 批量打印封装类
        /// </summary>
        OpePlot pu = null;

        /// <summary>
        /// 信息
        /// </summary>
        string strPlot = string.Empty;

        /// <summary>
        /// 记录当前窗口个数做判断
        /// </summary>
        int iFilSumStats = 1;

        /// <summary>
        /// 超时计数，超过50次后结束。
        /// </summary>
        int sum = 0;

        /// <summary>
        /// 记录打印信息
        /// </summary>
        string strReAll = string.Empty;

        /// <summary>
        /// 0:打开文件 1:拾取区域 2:图框区域  3:标记区域
        /// </summary>
        int iType = 0;

        int m;
        public frmPlot()
        {
            InitializeComponent();
            // pu is created before the form loads because the Load handler and the combo events it
            // triggers read and write pu.
            pu = new OpePlot();
        }

        private void frmPlot_Load(object sender, EventArgs e)
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            // Assigning DataSource raises cmbDevices_SelectedIndexChanged for the first device,
            // which fills the media list for it.
            this.cmbDevices.DataSource = pu.GetDeviceList();
            this.comPlotTypeList.DataSource = pu.GetPlotTypeList();
            //不自动选择纸张则不指定打印纸张，暂不指定
            this.cmbMediaList.Text = "";
        }

        private void cmbDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.deviceName = this.cmbDevices.SelectedItem.ToString();
            if (this.deviceName == "")
            {
                return;
            }
            this.pu.CurrentDeviceName = this.deviceName;
            // The media list is kept on pu and also bound to the combo; binding fires
            // cmbMediaList_SelectedIndexChanged, which sets pu.CurrentMediaName.
            this.pu.MediaList = this.pu.GetMediaList(deviceName);
            //不同的设备，纸张类型列表不同。2015-03-15   晚  加载时初始化值
            this.cmbMediaList.DataSource = pu.MediaList;
            // When automatic paper size is on, the combo is disabled and its text is cleared, so
            // Print later passes an empty media name.
            if (!this.cmbMediaList.Enabled)
                this.cmbMediaList.Text = "";
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Cleared on every click so files from an earlier attempt are not plotted again.
            this.pu.Files.Clear();
            // Every list entry must match the current mode. File paths contain the folder separator,
            // and picked regions are stored as two Point3d strings, which contain none.
            for (int i = 0; i < this.lstFile.Items.Count; i++)
            {
                //选择文件打开时，内容格式不正确提示
                if (iType == 0 && !lstFile.Items[i].ToString().Contains(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    // Any mismatching row aborts the whole run before printing starts, leaving the
                    // list unchanged so the user can remove that row.
                    ShowMgr.SInfor("选择文件操作和当前文件操作，一次只能选择一种执行,请移除坐标点格式的行数据");
                    return;
                }
                //坐标打印时，格式不正，提示
                if (iType == 1 && lstFile.Items[i].ToString().Contains(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    ShowMgr.SInfor("选择文件操作和当前文件操作，一次只能选择一种执行,请移除路径格式的行数据");
                    return;
                }
                // Example: in mode 0 "C:\dwg\a.dwg" is added, while "(0,0,0) (100,50,0)" stops the
                // run with the message above.
                this.pu.Files.Add(this.lstFile.Items[i].ToString());
            }
            this.Print();
        }

        private void Print()
        {
            // Checks run in order: output folder, offset format, then an empty list in file mode;
            // pu receives no settings until all of them pass.
            if (this.chkPlotToFile.Checked && this.txtPath.Text.Trim().Equals(""))
            {
                MessageBox.Show("请选择打印文件路径！", "Plot", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Accepts one to four digits only: "25" and "0" pass, while "-5", "2.5" and "12345"
            // fail. The offsets are checked even when centering has disabled their boxes.
            System.Text.RegularExpressions.Regex r = new
            System.Text.RegularExpressions.Regex("^\\d{1,4}\\Z",
            System.Text.RegularExpressions.RegexOptions.IgnoreCase
            | System.Text.RegularExpressions.RegexOptions.Singleline);
            string x = this.txtXOffset.Text, y = this.txtYOffset.Text;
            System.Text.RegularExpressions.Match mx = r.Match(x), my = r.Match(y);
            if (!mx.Success || !my.Success)
            {
                MessageBox.Show("X和Y偏移量必须是数字！", "Plot", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only file mode rejects an empty list; region mode goes on to call pu.Plot() with an
            // empty pu.Files.
            if (this.iType == 0 && this.lstFile.Items.Count == 0)
            {
                MessageBox.Show("没有需要打印的文件！", "Plot", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //禁用相关按钮
            this.btnPrint.Enabled = false;
            // Neither button is re-enabled here, because the timer closes the form once the run is
            // over.
            this.btnFileSelect.Enabled = false;
            
            pu.XOffset = double.Parse(x);
            pu.YOffset = double.Parse(y);
            pu.PlotToFile = this.chkPlotToFile.Checked;
            pu.Centered = this.chkCenter.Checked;
            pu.PlotFilePath = this.chkPlotToFile.Checked ? this.destination : null;
            pu.PlotType = this.comPlotTypeList.Text.Trim();
            // Empty when automatic paper size is on, because the media combo was cleared.
            pu.CurrentMediaName = this.cmbMediaList.Text.Trim();
            // The media-to-frame dictionary is rebuilt on every run, after the device and media
            // settings above have been assigned.
            pu.DicMediaFrame = pu.GetDicMediaFrame();

            if (iType == 0)
            {
                PrintFiles();
            }
            else if (iType == 1)
            {
                PrintSelect();
            }

            // Started in both modes; timPrint_Tick decides when plotting has finished by polling
            // the document count.
            timPrint.Enabled = true;
        }

        private void PrintSelect()
        {
            // The returned failure text is appended to the report shown when the timer finishes.
            string strFailFile = pu.Plot();
            strReAll += strFailFile;
        }

        private void PrintFiles()
        {
            // Paths whose Plot call reported isNormal; only these are reopened, saved and closed
            // in the second loop.
            List<string> lstPlotted = new List<string>();
            //这里使用循环，尝试打开文件，预加载文件
            for (int i = 0; i < this.lstFile.Items.Count; i++)
            {
                this.tlInfo.Text = "正在打开文件：" + this.lstFile.Items[i].ToString();
                this.lstFile.SelectedItem = this.lstFile.Items[i].ToString();
                // Repaints the status text and selection before the blocking Plot call so the user
                // can see which file is being opened.
                this.Update();

                bool isNormal = false;
                // Returns failure text for the report and sets isNormal and doc for this path.
                string strFailFile = pu.Plot(this.lstFile.Items[i].ToString(), out this.doc, out isNormal);
                if (isNormal)
                {
                    lstPlotted.Add(this.lstFile.Items[i].ToString());
                }
                strReAll += strFailFile;
            }

            //利用反转执行打印命令，第一打印比第二个文件慢，IM()会返回当前执行的句柄，一直获取第一个，第一个执行完后
            //才到第二个文件，所有这时将获取不了第二个文件的句柄，导致无法关闭
            for (int i = this.lstFile.Items.Count - 1; i > -1; i--)
            {
                // Errors are swallowed per file so one failure does not stop the remaining files
                // from being saved and closed.
                try
                {
                    if (lstPlotted.Contains(this.lstFile.Items[i].ToString()))
                    {
                        this.tlInfo.Text = "正在印开文件：" + this.lstFile.Items[i].ToString();
                        this.lstFile.SelectedItem = this.lstFile.Items[i].ToString();
                        this.Update();

                        // SendStringToExecute only queues the commands on that document, so the
                        // save runs before the close in queue order, after the current call
                        // returns.
                        Document doc = CADFile.OpenFile(this.lstFile.Items[i].ToString(), false);
                        doc.SendStringToExecute("_qsave\n", true, false, false);
                        doc.SendStringToExecute("close\n", true, false, false);
                    }
                }
                catch
                { 
                }
            }
        }

        private void cmbMediaList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps pu.CurrentMediaName in step with the combo, including the change raised when
            // the list is rebound for a new device.
            this.mediaName = this.cmbMediaList.SelectedItem.ToString();
            this.pu.CurrentMediaName = this.mediaName;
        }

        private void chkPlotToFile_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkPlotToFile.Checked)
            {
                this.txtPath.Enabled = true;
                this.btnSelectPath.Enabled = true;
            }
            else
            {
                // Clears the visible path only; destination keeps its value, but Print passes null
                // as PlotFilePath while the box is unchecked.
                this.txtPath.Text = "";
                this.txtPath.Enabled = false;
                this.btnSelectPath.Enabled = false;
            }
        }

        private void chkCenter_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkCenter.Checked)
            {
                // Centering disables the offset boxes, yet their values are still validated and
                // copied into pu by Print.
                this.txtXOffset.Enabled = false;
                this.txtYOffset.Enabled = false;
            }
            else
            {
                this.txtXOffset.Enabled = true;
                this.txtYOffset.Enabled = true;
            }
        }

        private void btnFileSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Multiselect = true;
            ofd.Filter = "DWG文件 (*.dwg)|*.dwg";
            // A cancelled dialog leaves FileNames empty, so the method returns without adding
            // anything.
            ofd.ShowDialog();

            if (ofd.FileNames.Length < 1)
            {
                return;
            }

            string[] arr = ofd.FileNames;
            for (int i = 0; i < arr.Length; i++)
            {
                // Paths are appended without a duplicate check, so choosing the same file twice
                // lists it twice.
                this.lstFile.Items.Add(arr[i]);
            }

            this.tlInfo.Text = "数量：" + this.lstFile.Items.Count;
        }

        private void btnSelectPath_Click_1(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowDialog();
            // Whatever SelectedPath holds after the dialog closes becomes both the destination and
            // the visible path text.
            this.destination = fbd.SelectedPath;
            this.txtPath.Text = this.destination;
        }

        private void timPrint_Tick(object sender, EventArgs e)
        {
            // Ends when fewer than two documents are open or sum exceeds 50. Example: with three
            // documents open, the first tick stores 3, and every later tick that still sees 3 adds
            // one to sum. A count change never resets sum, so 51 unchanged ticks of 500 ms each,
            // about 25.5 s in total, also end the run.
            if (Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.Count < 2 || sum > 50)
            {
                tlInfo.Text = "打印完成";
                //打印完成后，显示未能打印的文件信息
                PELRADOR.Common.DAL.ShowMgr.LInfor("打印报告", strReAll);
                timPrint.Enabled = false;
                // Closing the form ends the run, so the disabled buttons are not restored.
                this.Close();
            }
            else
            {
                if (iFilSumStats == Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.Count)
                    sum++;
                iFilSumStats = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.Count;
            }
        }

        /// <summary>
        /// Field order and types mirror the Win32 JOB_INFO_1 record, because PtrToStructure maps
        /// the spooler buffer field by field. CharSet.Auto matches the EnumJobs declaration so the
        /// string pointers are read with the same width.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct JOB_INFO_1
        {
            public Int32 JobId;
            public String pPrinterName;
            public String pMachineName;
            public String pUserName;
            public String pDocument;
            public String pDatatype;
            public String pStatus;
            public Int32 Status;
            public Int32 Priority;
            public Int32 Position;
            public Int32 TotalPages;
            public Int32 PagesPrinted;
            public SYSTEMTIME Submitted;
        } ;

        /// <summary>
        /// Eight 16-bit fields, embedded as the last member of JOB_INFO_1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public Int16 wYear;
            public Int16 wMonth;
            public Int16 wDayOfWeek;
            public Int16 wDay;
            public Int16 wHour;
            public Int16 wMinute;
            public Int16 wSecond;
            public Int16 wMilliseconds;
        } ;

        // Declare the printing API's we will use.
        [DllImport("winspool.drv", CharSet = CharSet.Auto)]
        public static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);
        [DllImport("winspool.drv", CharSet = CharSet.Auto)]
        public static extern bool ClosePrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", CharSet = CharSet.Auto)]
        public static extern int EnumJobs(IntPtr hPrinter, Int32 FirstJob, Int32 NoJobs, Int32 Level, IntPtr pInfo, Int32 cdBuf, out Int32 pcbNeeded, out Int32 pcReturned);

        // Look up the job enteries for the passed printer name.
        private static string peekPrinterJobs(string printerToPeek)
        {
            // Uses the usual two-call pattern: the first EnumJobs call passes no buffer to learn
            // cbNeeded, and the second fills a buffer of that size. It returns the document name
            // only when exactly one job is queued; zero or several jobs give null.
            IntPtr hPrinter;
            Int32 cbNeeded, cReturned;
            int FirstJob = 0;               // This can be used to access the job info inside a range... start here.
            // At most 127 jobs are enumerated, starting from the first job in the queue.
            int NumberOfJobs = 127;

            OpenPrinter(printerToPeek, out hPrinter, IntPtr.Zero);

            EnumJobs(hPrinter, FirstJob, NumberOfJobs,
              1, IntPtr.Zero, 0, out cbNeeded, out cReturned);

            IntPtr pAddr = Marshal.AllocHGlobal(cbNeeded);
            EnumJobs(hPrinter, FirstJob, NumberOfJobs, 1,
              pAddr, cbNeeded, out cbNeeded, out cReturned);

            JOB_INFO_1[] JobInfo = new JOB_INFO_1[cReturned];
            // Walks the buffer one record at a time, moving by the marshalled size of JOB_INFO_1.
            long offset = pAddr.ToInt64();

            for (int i = 0; i < cReturned; i++)
            {
                JobInfo[i] = (JOB_INFO_1)Marshal.PtrToStructure(
                new IntPtr(offset), typeof(JOB_INFO_1));
                offset += Marshal.SizeOf(typeof(JOB_INFO_1));
            }

            // PtrToStructure has already copied the job strings into managed strings, so the
            // buffer can be freed before the names are returned.
            Marshal.FreeHGlobal(pAddr);
            ClosePrinter(hPrinter);
            if (JobInfo.Length == 1)
            {
                return JobInfo[0].pDocument;
            }
            else
            {
                return null;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Stopping the timer first prevents a pending Tick from running on a form that is
            // closing.
            this.timPrint.Enabled = false;
            this.Close();
        }

        private void chkAutoSelFrame_CheckedChanged(object sender, EventArgs e)
        {
            // Automatic paper size and manual media choice exclude each other, so the combo is
            // enabled only while the box is unchecked.
            this.cmbMediaList.Enabled = !this.chkAutoSelFrame.Checked;
            if (!this.cmbMediaList.Enabled)
                this.cmbMediaList.Text = "";
        }

        private void btnSelectArea_Click(object sender, EventArgs e)
        {
            // The form is hidden so the user can pick points in the drawing, and it is shown again
            // whether or not the pick succeeded.
            this.Hide();
            Point3d pt1 = new Point3d(), pt2 = new Point3d();
            if (CADInteract.SelectPt("\n选择区域一点", out pt1))
            {
                CADInteract.SelectCorner(pt1, "\n请选区域另一点", out pt2);
                // The region is stored as two Point3d strings joined by a space, such as "(0,0,0)
                // (100,50,0)". The result of the second-corner pick is not checked before the pair
                // is added.
                this.lstFile.Items.Add(pt1.ToString() + " " + pt2.ToString());
                this.iType = 1;
            }
            this.Show();
            this.tlInfo.Text = "数量：" + this.lstFile.Items.Count;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Going back one index after RemoveAt makes the item that slid into slot i get checked
            // on the next pass.
            for (int i = 0; i < this.lstFile.Items.Count; i++)
            {
                if (lstFile.SelectedItems.Contains(this.lstFile.Items[i]))
                {
                    this.lstFile.Items.RemoveAt(i);
                    i--;
                }
            }
            this.tlInfo.Text = "数量：" + this.lstFile.Items.Count;
        }

        private void radSelect_CheckedChanged(object sender, EventArgs e)
        {
            // The two radio handlers set each other; a Checked assignment raises CheckedChanged
            // only when the value changes, so the exchange stops after one round.
            this.radFile.Checked = !this.radSelect.Checked;
            this.btnSelectArea.Enabled = this.radSelect.Checked;
            this.btnLogArea.Enabled = this.radSelect.Checked;
            this.btnFrameArea.Enabled = this.radSelect.Checked;
            this.btnBlock.Enabled = this.radSelect.Checked;
            this.txtBlockNameBefore.Enabled = this.radSelect.Checked;
            this.btnFileSelect.Enabled = !this.radSelect.Checked;
        }

        private void radFile_CheckedChanged(object sender, EventArgs e)
        {
            this.radSelect.Checked = !this.radFile.Checked;
            // Only this handler sets iType to 0. Choosing radSelect leaves iType unchanged until a
            // region is added, because the region-adding methods are what set it to 1.
            if (this.radFile.Checked) this.iType = 0;
            this.btnSelectArea.Enabled = this.radSelect.Checked;
            this.btnLogArea.Enabled = this.radSelect.Checked;
            this.btnFrameArea.Enabled = this.radSelect.Checked;
            this.btnBlock.Enabled = this.radSelect.Checked;
            this.txtBlockNameBefore.Enabled = this.radSelect.Checked;

            this.btnFileSelect.Enabled = this.radFile.Checked;
        }

        private void btnFrameArea_Click(object sender, EventArgs e)
        {
            // Collects the extents of entities carrying the "FrameData" Add-In marker.
            AddLstPt("FrameData");
        }

        private void btnLogArea_Click(object sender, EventArgs e)
        {
            // Collects the extents of entities carrying the "SPLIT" Add-In marker.
            AddLstPt("SPLIT");
        }

        private void btnBlock_Click(object sender, EventArgs e)
        {
            // An empty prefix adds nothing, so block references are never matched on an empty
            // name.
            if (!this.txtBlockNameBefore.Text.Equals(string.Empty))
            {
                AddLstPtByBlockNameBefore(this.txtBlockNameBefore.Text);
            }
        }

        private void AddLstPtByBlockNameBefore(string blockNameBefore)
        {
            Autodesk.AutoCAD.DatabaseServices.ObjectId[] idArr = null;
            // Region mode is set before the selection runs, so it stays set even when no block
            // matches.
            iType = 1;
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Selects block references in the active drawing and resolves each one's block name
            // through GetNameByRef.
            if (PELRADOR.Common.CAD.CADSSet.GetSSetByType(doc.Editor, "INSERT", "INSERT", out idArr))
            {
                using (Autodesk.AutoCAD.DatabaseServices.Transaction tran = doc.TransactionManager.StartTransaction())
                {
                    for (int i = 0; i < idArr.Length; i++)
                    {
                        Autodesk.AutoCAD.DatabaseServices.BlockReference br = tran.GetObject(idArr[i], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                        string blockName = PELRADOR.Common.CAD.CADEntAdd.GetNameByRef(doc.Database, tran, br);
                        // Matches by name prefix: with "A", blocks named "A3" and "AB" are added
                        // but "B3" is not.
                        if (blockName.StartsWith(blockNameBefore))
                        {
                            Point3d minPt = new Point3d(), maxPt = new Point3d();
                            PELRADOR.Common.CAD.CADEntEdit.GetMinMaxPt(br, out minPt, out maxPt);
                            // The block's minimum and maximum extents are stored in the same
                            // two-point format as picked regions.
                            this.lstFile.Items.Add(minPt.ToString() + " " + maxPt.ToString());
                        }
                    }
                }
            }
            this.tlInfo.Text = "数量：" + this.lstFile.Items.Count;
        }

        /// <summary>
        /// 根据指定的区域所用的Add-In标记添加打印区
        /// </summary>
        /// <param name="appName">区域所用的Add-In标记</param>
        private void AddLstPt(string appName)
        {
            Autodesk.AutoCAD.DatabaseServices.ObjectId[] idArr = null;
            iType = 1;
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Selects entities by Add-In marker; each one found adds its bounding box as a region
            // row. The transaction is only read from.
            if (PELRADOR.Common.CAD.CADSSet.TryGetSSetByAppName(doc.Editor, appName, out idArr))
            {
                using (Autodesk.AutoCAD.DatabaseServices.Transaction tran = doc.TransactionManager.StartTransaction())
                {
                    for (int i = 0; i < idArr.Length; i++)
                    {
                        Autodesk.AutoCAD.DatabaseServices.Entity ent = tran.GetObject(idArr[i], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;
                        Point3d minPt = new Point3d(), maxPt = new Point3d();
                        PELRADOR.Common.CAD.CADEntEdit.GetMinMaxPt(ent, out minPt, out maxPt);
                        this.lstFile.Items.Add(minPt.ToString() + " " + maxPt.ToString());
                    }
                }
            }
        }
    }
}
