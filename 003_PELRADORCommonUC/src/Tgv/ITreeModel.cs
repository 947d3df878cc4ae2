using System;
using System.Collections;

namespace PELRADOR.Common.UC.Tgv
{
	/// <summary>
	/// Provides the data tree.
	/// </summary>
	public interface ITreeModel
	{
		/// <summary>
		/// Return children of the treePath.
		/// Return empty enumerable if node is leaf or node doesn't have children.
		/// </summary>
		/// <param name="treePath">Path for parent node without root. Empty path for root node.</param>
		/// <returns>Return interator for children of specified node. Return empty interator, if node doesn't have children. Things like yield is good for this.</returns>
		IEnumerable GetChildren(TreePath treePath);

		/// <summary>
		/// Returns true if node is leaf (usually is file) and not parent (usually folder).
		/// For leaf node TreeModel don't call method GetChildren
		/// </summary>
		/// <param name="treePath">Path for node.</param>
		/// <returns>Returns true if node is leaf (usually is file) and not parent (usually folder).</returns>
		bool IsLeaf(TreePath treePath);

		/// <summary>
		/// Occurs after node is changed.
		/// In event args specified changed nodes parent. If nodes doesn't have parent, specified empty path
		/// and nonzero array indices and items (like a root node).
		/// </summary>
		event EventHandler<TreeModelEventArgs> NodesChanged;
		
		/// <summary>
		/// Occurs after nodes was inserted into their parent
		/// </summary>
		event EventHandler<TreeModelEventArgs> NodesInserted;

		/// <summary>
		/// Occurs after nodes was removed from their parent
		/// </summary>
		event EventHandler<TreeModelEventArgs> NodesRemoved;

		/// <summary>
		/// Occurs after structure of tree was changed.
		/// Event args should specify changed tree path. If root node changed, event args should specify tree path with one element - root node.
		/// </summary>
		event EventHandler<TreePathEventArgs> StructureChanged;
	}

}
