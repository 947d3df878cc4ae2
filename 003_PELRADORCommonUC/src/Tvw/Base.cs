/*
 * Static helpers that walk a TreeView depth-first from its first root node. The Find methods
 * select the first node whose Name and Tag match, or whose Text matches. ContainsNode tells
 * whether a node lies within another node's subtree. Nodes under any root other than the first are
 * not visited.
 */
using System;
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Tvw
{
    public class Base
    {
        /// <summary>
        /// Needs at least one root node. The search result is not returned, so a miss leaves the
        /// current selection as it was.
        /// </summary>
        public static void FindAndSelectedByName(TreeView tv, object tag, string name)
        {
            TreeNode tn = tv.Nodes[0];
            FindAndSelectedByName(tv, tn, tag, name);
        }
        /// <summary>
        /// Checks tn itself, then each child in order followed by that child's subtree, so the
        /// first match in pre-order is selected and ends the search. Tag is compared with Equals,
        /// so boxed values such as ints match by value.
        /// </summary>
        private static bool FindAndSelectedByName(TreeView tv, TreeNode tn, object tag, string name)
        {
            if (tn.Name.Equals(name) && tn.Tag.Equals(tag))
            {
                tv.SelectedNode = tn;
                return true;
            }
            for (int i = 0; i < tn.Nodes.Count; i++)
            {
                if (tn.Nodes[i].Name.Equals(name) && tn.Nodes[i].Tag.Equals(tag))
                {
                    tv.SelectedNode = tn.Nodes[i];
                    return true;
                }
                if (FindAndSelectedByName(tv, tn.Nodes[i], tag, name))
                {
                    return true;
                }
            }
            return false;
        }

        public static void FindAndSelectedByText(TreeView tv, string text)
        {
            TreeNode tn = tv.Nodes[0];
            FindAndSelectedByText(tv, tn, text);
        }
        /// <summary>
        /// Follows the same pre-order walk as the Name-and-Tag search but compares Text only, with
        /// case-sensitive ordinal Equals.
        /// </summary>
        private static bool FindAndSelectedByText(TreeView tv, TreeNode tn, string text)
        {
            if (tn.Text.Equals(text))
            {
                tv.SelectedNode = tn;
                return true;
            }
            for (int i = 0; i < tn.Nodes.Count; i++)
            {
                if (tn.Nodes[i].Text.Equals(text))
                {
                    tv.SelectedNode = tn.Nodes[i];
                    return true;
                }
                if (FindAndSelectedByText(tv, tn.Nodes[i], text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when node is nodeSel itself or any descendant of it, comparing with Equals.
        /// </summary>
        public static bool ContainsNode(TreeNode nodeSel, TreeNode node)
        {
            if (nodeSel.Equals(node)) return true;
            for (int i = 0; i < nodeSel.Nodes.Count; i++)
            {
                if (ContainsNode(nodeSel.Nodes[i], node))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
