using System;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Tvw
{
    public class tvwBase : TreeView
    {
        /// <summary>
        /// Overwritten on every mouse down, even over empty space or the selected node, so it can
        /// equal SelectedNode.
        /// </summary>
        private TreeNode tnOld = null;
        public TreeNode TnOld { get { return tnOld; } set { tnOld = value; } }

        public tvwBase()
        {
            HideSelection = false;

            MouseDown += new MouseEventHandler(TvwBase_MouseDown);
        }

        private void TvwBase_MouseDown(object sender, MouseEventArgs e)
        {
            // Null when the click lands on no node.
            TreeNode tn = GetNodeAt(e.X, e.Y);

            //lưu lại node cũ
            tnOld = SelectedNode;

            //chỉ select khi nhấp chuột vào một node khác node đang được select
            if (!(tn is null) && !object.Equals(SelectedNode, tn)) SelectedNode = tn;
        }
    }
}
