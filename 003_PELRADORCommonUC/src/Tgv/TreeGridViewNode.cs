namespace PELRADOR.Common.UC.Tgv
{
    /// <summary>
    /// Named by IToolTipProvider; nothing in the suite uses a member of it.
    /// </summary>
    public class TreeGridViewNode
    {
    }
}
