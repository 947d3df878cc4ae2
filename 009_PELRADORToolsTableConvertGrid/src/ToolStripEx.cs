/*
 * Toolbar derived from TsrBase that adds Add and Delete buttons and a separator, and acts on the
 * DataGridViewEx assigned to DgvSource. Add makes the grid editable, shows its new-row line and
 * moves the current cell there. Delete either raises DeleteClick or, with no subscriber, removes
 * the selected rows itself, and both buttons then raise AfterItemClick. GiveUp rolls back pending
 * changes of the bound DataTable and makes the grid read-only again. DgvSource must be set before
 * any button is clicked, since every handler dereferences it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PELRADOR.Common.UC.DgvBase;

namespace PELRADOR.Tools.TableConvertGrid
{
    /// <summary>
    /// 扩展的toolstrip
    /// </summary>
    public partial class ToolStripEx : PELRADOR.Common.UC.Tsr.TsrBase
    {
        /// <summary>
        /// 事件点击委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void TolClickHandle(object sender, EventArgs e);
        /// <summary>
        /// 点击后事件
        /// </summary>
        public delegate void UpItemClick(object sender);
        /// <summary>
        /// The buttons are created with the project's add and delete images when the fields
        /// initialize, so they already exist when the constructor puts them into Items.
        /// </summary>
        private System.Windows.Forms.ToolStripButton btnAdd = new ToolStripButton("新增", global::PELRADOR.Tools.TableConvertGrid.Properties.Resources.add);
        private System.Windows.Forms.ToolStripButton btnDelete = new ToolStripButton("删除", global::PELRADOR.Tools.TableConvertGrid.Properties.Resources.delete);
        private System.Windows.Forms.ToolStripSeparator spt = new ToolStripSeparator();
       
        /// <summary>
        /// 依附对象
        /// </summary>
        private DataGridViewEx dgvSource;
        private bool showAddBtn = true;
        private bool showDelBtn = true;
        private bool showEditBtn = true;
        private bool deleteRecord = true;
        /// <summary>
        /// 操作权限标识：是否有新建修改删除按钮
        /// </summary>
        private int operationTag;

        /// <summary>
        /// 依附对象
        /// </summary>
        public DataGridViewEx DgvSource
        {
            get { return dgvSource; }
            set { dgvSource = value; }
        }
        /// <summary>
        /// 操作权限标识：是否有新建修改删除按钮
        /// </summary>
        public int OperationTag
        {
            get { return operationTag; }
            set { operationTag = value; }
        }

        /// <summary>
        /// 是否显示增加按钮
        /// </summary>
        public bool ShowAddBtn
        {
            get { return showAddBtn; }
            set 
            { 
                // The getter returns this field rather than btnAdd.Visible, which reads false
                // whenever the toolstrip itself is hidden.
                showAddBtn = value;
                this.btnAdd.Visible = value;
            }
        }
        /// <summary>
        /// 是否显示删除按钮
        /// </summary>
        public bool ShowDelBtn
        {
            get { return showDelBtn; }
            set 
            { 
                showDelBtn = value;
                this.btnDelete.Visible = value;
            }
        }
        /// <summary>
        /// 是否显示编辑按钮
        /// </summary>
        public bool ShowEditBtn
        {
            get { return showEditBtn; }
            set { showEditBtn = value; }
        }
        /// <summary>
        /// 删除是否删数据库记录
        /// </summary>
        public bool DeleteRecord
        {
            get { return deleteRecord; }
            set { deleteRecord = value; }
        }

        /// <summary>
        /// 删除时触发
        /// </summary>
        public event TolClickHandle DeleteClick;
        /// <summary>
        /// 单击以上按钮后触发
        /// </summary>
        public event UpItemClick AfterItemClick;
        
        public ToolStripEx()
        {
            this.Items.Add(this.btnAdd);
            this.Items.Add(this.btnDelete);
            this.Items.Add(this.spt);
            this.btnAdd.TextImageRelation =
                this.btnDelete.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnAdd.Click += new EventHandler(btnAdd_Click);
            this.btnDelete.Click += new EventHandler(btnDelete_Click);
            this.ShowItemToolTips = false;
            this.SetEnable(false);
        }

        private void SetEnable(bool flag)
        {
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            this.SetEnable(true);
            // A subscriber to DeleteClick replaces the built-in removal entirely and must delete
            // the rows itself.
            if (this.DeleteClick != null)
            {
                this.DeleteClick(this, new EventArgs());
            }
            else
            {
                DataTable dt = (DataTable)dgvSource.DataSource;
                // Turning off the new-row line first keeps that uncommitted row out of the rows
                // being removed, since removing it would throw.
                this.dgvSource.AllowUserToAddRows = false;
                // SelectedRows is filled only when whole rows are selected, so with just cells
                // selected nothing is removed. This return also skips AfterItemClick.
                if (this.dgvSource.SelectedRows == null || this.dgvSource.SelectedRows.Count == 0)
                {
                    return;
                }
                foreach (DataGridViewRow dr in this.dgvSource.SelectedRows)
                {
                    this.dgvSource.Rows.Remove(dr);
                }
            }
            if (this.AfterItemClick != null)//配置界面必须是工具栏和表格生成后调用
            {
                // 实现自己的操作
                this.AfterItemClick(sender);
            } 
        }

        private void btnGiveUp_Click(object sender, EventArgs e)
        {
            GiveUp();
            this.SetEnable(false);
        }
        /// <summary>
        /// 放弃修改
        /// </summary>
        public void GiveUp()
        {
            if (dgvSource.ClassName == null)
            {
                return;
            }
            // EndEdit first commits the cell being edited, so the RejectChanges below rolls that
            // edit back too.
            this.dgvSource.EndEdit();
            // After an error only the flag is cleared and the edits stay. A second GiveUp then
            // rolls them back.
            if (dgvSource.HasError)
            {
                dgvSource.HasError = false;//自定义错误属性
            }
            else
            {
                // Clearing the current cell first means no cell is being edited while
                // RejectChanges restores or removes rows.
                this.dgvSource.CurrentCell = null;
                // This assumes the grid is bound directly to a DataTable; any other non-null
                // source makes the cast throw.
                DataTable dt = (DataTable)dgvSource.DataSource;
                dt.RejectChanges();
                this.dgvSource.ReadOnly = true;
                this.dgvSource.AllowUserToAddRows = false;
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            this.SetEnable(true);
            // This edits existing rows only: the grid becomes writable but gets no new-row line.
            this.dgvSource.ReadOnly = false;
            dgvSource.AllowUserToAddRows = false;
            if (this.AfterItemClick != null)//配置界面必须是工具栏和表格生成后调用
            {
                AfterItemClick(sender);
            } 
        }

        /// <summary>
        /// 新增按钮，添加记录
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.SetEnable(true);
            dgvSource.ReadOnly = false;//开启编辑状态，否则添加不生效
            dgvSource.AllowUserToAddRows = true;
            int index = 0;
            // Finds the first visible column, because the current cell must be visible. With
            // column 0 hidden and column 1 shown, index becomes 1. If no column is visible, index
            // stays 0 and setting CurrentCell throws.
            for (int i = 0; i < dgvSource.Columns.Count; i++)
            {
                if (dgvSource.Columns[i].Visible)
                {
                    index = i;
                    break;
                }
            }
            // With AllowUserToAddRows now true, the last row is the new-row line, so this puts the
            // cursor there to start a new record.
            dgvSource.CurrentCell = dgvSource.Rows[dgvSource.Rows.Count - 1].Cells[index];
            if (this.AfterItemClick != null)//配置界面必须是工具栏和表格生成后调用
            {
                this.AfterItemClick(sender);
            } 
        }
    }//end
}//ns
