namespace PELRADOR.Common.UC.DataGridViewBrowse
{
    partial class DataGridViewBrowse
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dg = new System.Windows.Forms.DataGridView();
            this.conMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsItemSpltGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemHideShowCol = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemFind = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemHFind = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemSort = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemOutExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemColorMark = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemLoopPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemRepTxt = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemInExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsItemSS10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsItemComp = new System.Windows.Forms.ToolStripMenuItem();
            this.tvType = new System.Windows.Forms.TreeView();
            this.sp1 = new System.Windows.Forms.SplitContainer();
            this.sp2 = new System.Windows.Forms.SplitContainer();
            this.tsRead = new System.Windows.Forms.ToolStrip();
            this.tsbSpltGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsComColName = new System.Windows.Forms.ToolStripComboBox();
            this.tsTxtValue = new System.Windows.Forms.ToolStripTextBox();
            this.tsbFind = new System.Windows.Forms.ToolStripButton();
            this.tsbHFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSort = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbOutExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHideShowCol = new System.Windows.Forms.ToolStripButton();
            this.tsbColorMark = new System.Windows.Forms.ToolStripButton();
            this.tsWrite = new System.Windows.Forms.ToolStrip();
            this.tsbDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsgCut = new System.Windows.Forms.ToolStripButton();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbPaste = new System.Windows.Forms.ToolStripButton();
            this.tsbLoopPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTxt = new System.Windows.Forms.ToolStripTextBox();
            this.tsbSetValue = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbSetValueSame = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSetValueA = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRepTxt = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUndo = new System.Windows.Forms.ToolStripButton();
            this.tsbRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExcelIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbComp = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
            this.conMenu.SuspendLayout();
            this.sp1.Panel1.SuspendLayout();
            this.sp1.Panel2.SuspendLayout();
            this.sp1.SuspendLayout();
            this.sp2.Panel1.SuspendLayout();
            this.sp2.Panel2.SuspendLayout();
            this.sp2.SuspendLayout();
            this.tsRead.SuspendLayout();
            this.tsWrite.SuspendLayout();
            this.SuspendLayout();
            // 
            // dg
            // 
            this.dg.AllowUserToAddRows = false;
            this.dg.AllowUserToDeleteRows = false;
            this.dg.AllowUserToOrderColumns = true;
            this.dg.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dg.ContextMenuStrip = this.conMenu;
            this.dg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg.Location = new System.Drawing.Point(0, 0);
            this.dg.Name = "dg";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dg.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dg.RowHeadersWidth = 50;
            this.dg.RowTemplate.Height = 23;
            this.dg.Size = new System.Drawing.Size(889, 443);
            this.dg.TabIndex = 14;
            this.dg.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dg_RowPostPaint);
            this.dg.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dg_UserDeletingRow);
            this.dg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dg_MouseDown);
            // 
            // conMenu
            // 
            this.conMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsItemSpltGroup,
            this.tsItemSS1,
            this.tsItemHideShowCol,
            this.tsItemSS2,
            this.tsItemFind,
            this.tsItemHFind,
            this.toolStripSeparator7,
            this.tsItemSort,
            this.tsItemSS3,
            this.tsItemOutExcel,
            this.tsItemSS4,
            this.tsItemColorMark,
            this.tsItemSS5,
            this.tsItemDel,
            this.tsItemSS6,
            this.tsItemCut,
            this.tsItemCopy,
            this.tsItemPaste,
            this.tsItemLoopPaste,
            this.tsItemSS7,
            this.tsItemRepTxt,
            this.tsItemSS8,
            this.tsItemUndo,
            this.tsItemRedo,
            this.tsItemSS9,
            this.tsItemInExcel,
            this.tsItemSS10,
            this.tsItemComp});
            this.conMenu.Name = "conMenu";
            this.conMenu.Size = new System.Drawing.Size(173, 444);
            // 
            // tsItemSpltGroup
            // 
            this.tsItemSpltGroup.Name = "tsItemSpltGroup";
            this.tsItemSpltGroup.Size = new System.Drawing.Size(172, 22);
            this.tsItemSpltGroup.Text = "对所选列分组";
            this.tsItemSpltGroup.Click += new System.EventHandler(this.tsbSpltGroup_Click);
            // 
            // tsItemSS1
            // 
            this.tsItemSS1.Name = "tsItemSS1";
            this.tsItemSS1.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemHideShowCol
            // 
            this.tsItemHideShowCol.Name = "tsItemHideShowCol";
            this.tsItemHideShowCol.Size = new System.Drawing.Size(172, 22);
            this.tsItemHideShowCol.Text = "设置表格显示样式";
            this.tsItemHideShowCol.Click += new System.EventHandler(this.tsbHideShowCol_Click);
            // 
            // tsItemSS2
            // 
            this.tsItemSS2.Name = "tsItemSS2";
            this.tsItemSS2.Size = new System.Drawing.Size(169, 6);
            this.tsItemSS2.Visible = false;
            // 
            // tsItemFind
            // 
            this.tsItemFind.Name = "tsItemFind";
            this.tsItemFind.Size = new System.Drawing.Size(172, 22);
            this.tsItemFind.Text = "查找";
            this.tsItemFind.Click += new System.EventHandler(this.tsbFind_Click);
            // 
            // tsItemHFind
            // 
            this.tsItemHFind.Name = "tsItemHFind";
            this.tsItemHFind.Size = new System.Drawing.Size(172, 22);
            this.tsItemHFind.Text = "高级查找";
            this.tsItemHFind.Click += new System.EventHandler(this.tsbHFind_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemSort
            // 
            this.tsItemSort.Name = "tsItemSort";
            this.tsItemSort.Size = new System.Drawing.Size(172, 22);
            this.tsItemSort.Text = "排序";
            this.tsItemSort.Click += new System.EventHandler(this.tsbSort_Click);
            // 
            // tsItemSS3
            // 
            this.tsItemSS3.Name = "tsItemSS3";
            this.tsItemSS3.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemOutExcel
            // 
            this.tsItemOutExcel.Name = "tsItemOutExcel";
            this.tsItemOutExcel.Size = new System.Drawing.Size(172, 22);
            this.tsItemOutExcel.Text = "导出Excel";
            this.tsItemOutExcel.Click += new System.EventHandler(this.tsbOutExcel_Click);
            // 
            // tsItemSS4
            // 
            this.tsItemSS4.Name = "tsItemSS4";
            this.tsItemSS4.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemColorMark
            // 
            this.tsItemColorMark.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.tsItemColorMark.Name = "tsItemColorMark";
            this.tsItemColorMark.Size = new System.Drawing.Size(172, 22);
            this.tsItemColorMark.Text = "颜色标记";
            this.tsItemColorMark.Click += new System.EventHandler(this.tsbColorMark_Click);
            // 
            // tsItemSS5
            // 
            this.tsItemSS5.Name = "tsItemSS5";
            this.tsItemSS5.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemDel
            // 
            this.tsItemDel.Name = "tsItemDel";
            this.tsItemDel.Size = new System.Drawing.Size(172, 22);
            this.tsItemDel.Text = "清除";
            this.tsItemDel.Click += new System.EventHandler(this.tsbDel_Click);
            // 
            // tsItemSS6
            // 
            this.tsItemSS6.Name = "tsItemSS6";
            this.tsItemSS6.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemCut
            // 
            this.tsItemCut.Name = "tsItemCut";
            this.tsItemCut.Size = new System.Drawing.Size(172, 22);
            this.tsItemCut.Text = "剪切";
            this.tsItemCut.Click += new System.EventHandler(this.tsgCut_Click);
            // 
            // tsItemCopy
            // 
            this.tsItemCopy.Name = "tsItemCopy";
            this.tsItemCopy.Size = new System.Drawing.Size(172, 22);
            this.tsItemCopy.Text = "复制";
            this.tsItemCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // tsItemPaste
            // 
            this.tsItemPaste.Name = "tsItemPaste";
            this.tsItemPaste.Size = new System.Drawing.Size(172, 22);
            this.tsItemPaste.Text = "粘贴";
            this.tsItemPaste.Click += new System.EventHandler(this.tsbPaste_Click);
            // 
            // tsItemLoopPaste
            // 
            this.tsItemLoopPaste.Name = "tsItemLoopPaste";
            this.tsItemLoopPaste.Size = new System.Drawing.Size(172, 22);
            this.tsItemLoopPaste.Text = "循环粘贴";
            this.tsItemLoopPaste.Click += new System.EventHandler(this.tsbLoopPaste_Click);
            // 
            // tsItemSS7
            // 
            this.tsItemSS7.Name = "tsItemSS7";
            this.tsItemSS7.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemRepTxt
            // 
            this.tsItemRepTxt.Name = "tsItemRepTxt";
            this.tsItemRepTxt.Size = new System.Drawing.Size(172, 22);
            this.tsItemRepTxt.Text = "字符替换";
            this.tsItemRepTxt.Click += new System.EventHandler(this.tsbRepTxt_Click);
            // 
            // tsItemSS8
            // 
            this.tsItemSS8.Name = "tsItemSS8";
            this.tsItemSS8.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemUndo
            // 
            this.tsItemUndo.Name = "tsItemUndo";
            this.tsItemUndo.Size = new System.Drawing.Size(172, 22);
            this.tsItemUndo.Text = "撤销";
            this.tsItemUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // tsItemRedo
            // 
            this.tsItemRedo.Name = "tsItemRedo";
            this.tsItemRedo.Size = new System.Drawing.Size(172, 22);
            this.tsItemRedo.Text = "重复";
            this.tsItemRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // tsItemSS9
            // 
            this.tsItemSS9.Name = "tsItemSS9";
            this.tsItemSS9.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemInExcel
            // 
            this.tsItemInExcel.Name = "tsItemInExcel";
            this.tsItemInExcel.Size = new System.Drawing.Size(172, 22);
            this.tsItemInExcel.Text = "导入Excel";
            this.tsItemInExcel.Click += new System.EventHandler(this.tsbExcelIn_Click);
            // 
            // tsItemSS10
            // 
            this.tsItemSS10.Name = "tsItemSS10";
            this.tsItemSS10.Size = new System.Drawing.Size(169, 6);
            // 
            // tsItemComp
            // 
            this.tsItemComp.Name = "tsItemComp";
            this.tsItemComp.Size = new System.Drawing.Size(172, 22);
            this.tsItemComp.Text = "计算";
            this.tsItemComp.Click += new System.EventHandler(this.tsbComp_Click);
            // 
            // tvType
            // 
            this.tvType.BackColor = System.Drawing.SystemColors.Window;
            this.tvType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvType.HideSelection = false;
            this.tvType.Location = new System.Drawing.Point(0, 0);
            this.tvType.Name = "tvType";
            this.tvType.Size = new System.Drawing.Size(228, 497);
            this.tvType.TabIndex = 15;
            this.tvType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvType_AfterSelect);
            this.tvType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvType_MouseDown);
            // 
            // sp1
            // 
            this.sp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sp1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sp1.Location = new System.Drawing.Point(0, 0);
            this.sp1.Name = "sp1";
            // 
            // sp1.Panel1
            // 
            this.sp1.Panel1.Controls.Add(this.tvType);
            // 
            // sp1.Panel2
            // 
            this.sp1.Panel2.Controls.Add(this.sp2);
            this.sp1.Size = new System.Drawing.Size(1121, 497);
            this.sp1.SplitterDistance = 228;
            this.sp1.TabIndex = 16;
            // 
            // sp2
            // 
            this.sp2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sp2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sp2.Location = new System.Drawing.Point(0, 0);
            this.sp2.Name = "sp2";
            this.sp2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sp2.Panel1
            // 
            this.sp2.Panel1.Controls.Add(this.tsRead);
            this.sp2.Panel1.Controls.Add(this.tsWrite);
            // 
            // sp2.Panel2
            // 
            this.sp2.Panel2.Controls.Add(this.dg);
            this.sp2.Size = new System.Drawing.Size(889, 497);
            this.sp2.TabIndex = 17;
            // 
            // tsRead
            // 
            this.tsRead.BackColor = System.Drawing.Color.Silver;
            this.tsRead.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsRead.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSpltGroup,
            this.toolStripSeparator10,
            this.tsComColName,
            this.tsTxtValue,
            this.tsbFind,
            this.tsbHFind,
            this.toolStripSeparator11,
            this.tsbSort,
            this.toolStripSeparator12,
            this.tsbOutExcel,
            this.toolStripSeparator1,
            this.tsbHideShowCol,
            this.tsbColorMark});
            this.tsRead.Location = new System.Drawing.Point(0, 0);
            this.tsRead.Name = "tsRead";
            this.tsRead.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsRead.Size = new System.Drawing.Size(889, 25);
            this.tsRead.TabIndex = 16;
            this.tsRead.Text = "toolStrip1";
            // 
            // tsbSpltGroup
            // 
            this.tsbSpltGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSpltGroup.Name = "tsbSpltGroup";
            this.tsbSpltGroup.Size = new System.Drawing.Size(33, 22);
            this.tsbSpltGroup.Text = "分组";
            this.tsbSpltGroup.Click += new System.EventHandler(this.tsbSpltGroup_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // tsComColName
            // 
            this.tsComColName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsComColName.Name = "tsComColName";
            this.tsComColName.Size = new System.Drawing.Size(121, 25);
            // 
            // tsTxtValue
            // 
            this.tsTxtValue.Name = "tsTxtValue";
            this.tsTxtValue.Size = new System.Drawing.Size(100, 25);
            this.tsTxtValue.TextChanged += new System.EventHandler(this.tsTxtValue_TextChanged);
            // 
            // tsbFind
            // 
            this.tsbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFind.Name = "tsbFind";
            this.tsbFind.Size = new System.Drawing.Size(33, 22);
            this.tsbFind.Text = "查找";
            this.tsbFind.Click += new System.EventHandler(this.tsbFind_Click);
            // 
            // tsbHFind
            // 
            this.tsbHFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHFind.Name = "tsbHFind";
            this.tsbHFind.Size = new System.Drawing.Size(57, 22);
            this.tsbHFind.Text = "高级查找";
            this.tsbHFind.Click += new System.EventHandler(this.tsbHFind_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbSort
            // 
            this.tsbSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSort.Name = "tsbSort";
            this.tsbSort.Size = new System.Drawing.Size(33, 22);
            this.tsbSort.Text = "排序";
            this.tsbSort.Click += new System.EventHandler(this.tsbSort_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbOutExcel
            // 
            this.tsbOutExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOutExcel.Name = "tsbOutExcel";
            this.tsbOutExcel.Size = new System.Drawing.Size(63, 22);
            this.tsbOutExcel.Text = "导出Excel";
            this.tsbOutExcel.Click += new System.EventHandler(this.tsbOutExcel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbHideShowCol
            // 
            this.tsbHideShowCol.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHideShowCol.Name = "tsbHideShowCol";
            this.tsbHideShowCol.Size = new System.Drawing.Size(69, 22);
            this.tsbHideShowCol.Text = "隐藏显示列";
            this.tsbHideShowCol.Click += new System.EventHandler(this.tsbHideShowCol_Click);
            // 
            // tsbColorMark
            // 
            this.tsbColorMark.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbColorMark.Name = "tsbColorMark";
            this.tsbColorMark.Size = new System.Drawing.Size(57, 22);
            this.tsbColorMark.Text = "颜色标记";
            this.tsbColorMark.Click += new System.EventHandler(this.tsbColorMark_Click);
            // 
            // tsWrite
            // 
            this.tsWrite.BackColor = System.Drawing.Color.Silver;
            this.tsWrite.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsWrite.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsWrite.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDel,
            this.toolStripSeparator9,
            this.tsgCut,
            this.tsbCopy,
            this.tsbPaste,
            this.tsbLoopPaste,
            this.toolStripSeparator3,
            this.tsbTxt,
            this.tsbSetValue,
            this.toolStripSeparator5,
            this.tsbRepTxt,
            this.toolStripSeparator4,
            this.tsbUndo,
            this.tsbRedo,
            this.toolStripSeparator2,
            this.tsbExcelIn,
            this.toolStripSeparator6,
            this.tsbComp});
            this.tsWrite.Location = new System.Drawing.Point(0, 25);
            this.tsWrite.Name = "tsWrite";
            this.tsWrite.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsWrite.ShowItemToolTips = false;
            this.tsWrite.Size = new System.Drawing.Size(889, 25);
            this.tsWrite.TabIndex = 15;
            this.tsWrite.Text = "toolStrip1";
            // 
            // tsbDel
            // 
            this.tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Size = new System.Drawing.Size(33, 22);
            this.tsbDel.Text = "清除";
            this.tsbDel.Click += new System.EventHandler(this.tsbDel_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // tsgCut
            // 
            this.tsgCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsgCut.Name = "tsgCut";
            this.tsgCut.Size = new System.Drawing.Size(33, 22);
            this.tsgCut.Text = "剪切";
            this.tsgCut.Click += new System.EventHandler(this.tsgCut_Click);
            // 
            // tsbCopy
            // 
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(33, 22);
            this.tsbCopy.Text = "复制";
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // tsbPaste
            // 
            this.tsbPaste.Enabled = false;
            this.tsbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPaste.Name = "tsbPaste";
            this.tsbPaste.Size = new System.Drawing.Size(33, 22);
            this.tsbPaste.Text = "粘贴";
            this.tsbPaste.Click += new System.EventHandler(this.tsbPaste_Click);
            // 
            // tsbLoopPaste
            // 
            this.tsbLoopPaste.Enabled = false;
            this.tsbLoopPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLoopPaste.Name = "tsbLoopPaste";
            this.tsbLoopPaste.Size = new System.Drawing.Size(57, 22);
            this.tsbLoopPaste.Text = "循环粘贴";
            this.tsbLoopPaste.Click += new System.EventHandler(this.tsbLoopPaste_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbTxt
            // 
            this.tsbTxt.BackColor = System.Drawing.SystemColors.Window;
            this.tsbTxt.Name = "tsbTxt";
            this.tsbTxt.Size = new System.Drawing.Size(100, 25);
            // 
            // tsbSetValue
            // 
            this.tsbSetValue.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSetValueSame,
            this.tsbSetValueA});
            this.tsbSetValue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetValue.Name = "tsbSetValue";
            this.tsbSetValue.Size = new System.Drawing.Size(69, 22);
            this.tsbSetValue.Text = "批量置值";
            // 
            // tsbSetValueSame
            // 
            this.tsbSetValueSame.Name = "tsbSetValueSame";
            this.tsbSetValueSame.Size = new System.Drawing.Size(166, 22);
            this.tsbSetValueSame.Text = "置相同值";
            this.tsbSetValueSame.Click += new System.EventHandler(this.tsbSetValueSame_Click);
            // 
            // tsbSetValueA
            // 
            this.tsbSetValueA.Name = "tsbSetValueA";
            this.tsbSetValueA.Size = new System.Drawing.Size(166, 22);
            this.tsbSetValueA.Text = "末尾数字升序置值";
            this.tsbSetValueA.Click += new System.EventHandler(this.tsbSetValueA_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbRepTxt
            // 
            this.tsbRepTxt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRepTxt.Name = "tsbRepTxt";
            this.tsbRepTxt.Size = new System.Drawing.Size(57, 22);
            this.tsbRepTxt.Text = "字符替换";
            this.tsbRepTxt.Click += new System.EventHandler(this.tsbRepTxt_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbUndo
            // 
            this.tsbUndo.Enabled = false;
            this.tsbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Size = new System.Drawing.Size(33, 22);
            this.tsbUndo.Text = "撤销";
            this.tsbUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // tsbRedo
            // 
            this.tsbRedo.Enabled = false;
            this.tsbRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRedo.Name = "tsbRedo";
            this.tsbRedo.Size = new System.Drawing.Size(33, 22);
            this.tsbRedo.Text = "重复";
            this.tsbRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbExcelIn
            // 
            this.tsbExcelIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExcelIn.Name = "tsbExcelIn";
            this.tsbExcelIn.Size = new System.Drawing.Size(63, 22);
            this.tsbExcelIn.Text = "导入Excel";
            this.tsbExcelIn.Click += new System.EventHandler(this.tsbExcelIn_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbComp
            // 
            this.tsbComp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbComp.Name = "tsbComp";
            this.tsbComp.Size = new System.Drawing.Size(93, 22);
            this.tsbComp.Text = "字段合并及计算";
            this.tsbComp.Click += new System.EventHandler(this.tsbComp_Click);
            // 
            // DataGridViewBrowse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sp1);
            this.Name = "DataGridViewBrowse";
            this.Size = new System.Drawing.Size(1121, 497);
            ((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
            this.conMenu.ResumeLayout(false);
            this.sp1.Panel1.ResumeLayout(false);
            this.sp1.Panel2.ResumeLayout(false);
            this.sp1.ResumeLayout(false);
            this.sp2.Panel1.ResumeLayout(false);
            this.sp2.Panel1.PerformLayout();
            this.sp2.Panel2.ResumeLayout(false);
            this.sp2.ResumeLayout(false);
            this.tsRead.ResumeLayout(false);
            this.tsRead.PerformLayout();
            this.tsWrite.ResumeLayout(false);
            this.tsWrite.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.SplitContainer sp1;
        private System.Windows.Forms.ContextMenuStrip conMenu;
        private System.Windows.Forms.ToolStripMenuItem tsItemSpltGroup;
        private System.Windows.Forms.ToolStripMenuItem tsItemFind;
        private System.Windows.Forms.ToolStripMenuItem tsItemHFind;
        private System.Windows.Forms.ToolStripMenuItem tsItemOutExcel;
        private System.Windows.Forms.ToolStripButton tsbDel;
        private System.Windows.Forms.ToolStripButton tsgCut;
        private System.Windows.Forms.ToolStripButton tsbCopy;
        private System.Windows.Forms.ToolStripButton tsbPaste;
        private System.Windows.Forms.ToolStripButton tsbLoopPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripTextBox tsbTxt;
        private System.Windows.Forms.ToolStripSplitButton tsbSetValue;
        private System.Windows.Forms.ToolStripMenuItem tsbSetValueSame;
        private System.Windows.Forms.ToolStripMenuItem tsbSetValueA;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbRepTxt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbUndo;
        private System.Windows.Forms.ToolStripButton tsbRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbComp;
        private System.Windows.Forms.ToolStripButton tsbExcelIn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        public System.Windows.Forms.ToolStrip tsRead;
        private System.Windows.Forms.ToolStripButton tsbFind;
        private System.Windows.Forms.ToolStripButton tsbHFind;
        private System.Windows.Forms.ToolStripButton tsbOutExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbColorMark;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        public System.Windows.Forms.SplitContainer sp2;
        private System.Windows.Forms.ToolStripMenuItem tsItemHideShowCol;
        private System.Windows.Forms.ToolStripMenuItem tsItemColorMark;
        private System.Windows.Forms.ToolStripSeparator tsItemSS1;
        private System.Windows.Forms.ToolStripSeparator tsItemSS5;
        private System.Windows.Forms.ToolStripMenuItem tsItemDel;
        private System.Windows.Forms.ToolStripSeparator tsItemSS6;
        private System.Windows.Forms.ToolStripMenuItem tsItemCut;
        private System.Windows.Forms.ToolStripMenuItem tsItemCopy;
        private System.Windows.Forms.ToolStripMenuItem tsItemPaste;
        private System.Windows.Forms.ToolStripMenuItem tsItemLoopPaste;
        private System.Windows.Forms.ToolStripSeparator tsItemSS7;
        private System.Windows.Forms.ToolStripMenuItem tsItemRepTxt;
        private System.Windows.Forms.ToolStripSeparator tsItemSS8;
        private System.Windows.Forms.ToolStripMenuItem tsItemUndo;
        private System.Windows.Forms.ToolStripMenuItem tsItemRedo;
        private System.Windows.Forms.ToolStripSeparator tsItemSS9;
        private System.Windows.Forms.ToolStripMenuItem tsItemInExcel;
        private System.Windows.Forms.ToolStripSeparator tsItemSS10;
        private System.Windows.Forms.ToolStripMenuItem tsItemComp;
        private System.Windows.Forms.ToolStripSeparator tsItemSS2;
        private System.Windows.Forms.ToolStripSeparator tsItemSS3;
        private System.Windows.Forms.ToolStripSeparator tsItemSS4;
        public System.Windows.Forms.DataGridView dg;
        public System.Windows.Forms.ToolStrip tsWrite;
        public System.Windows.Forms.TreeView tvType;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem tsItemSort;
        private System.Windows.Forms.ToolStripButton tsbSort;
        public System.Windows.Forms.ToolStripButton tsbSpltGroup;
        public System.Windows.Forms.ToolStripButton tsbHideShowCol;
        private System.Windows.Forms.ToolStripComboBox tsComColName;
        private System.Windows.Forms.ToolStripTextBox tsTxtValue;
    }
}
