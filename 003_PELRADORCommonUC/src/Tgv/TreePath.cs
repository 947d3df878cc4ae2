namespace PELRADOR.Common.UC.Tgv
{
    /// <summary>
    /// Named by ITreeModel; nothing in the suite uses a member of it.
    /// </summary>
    public class TreePath
    {
    }
}
