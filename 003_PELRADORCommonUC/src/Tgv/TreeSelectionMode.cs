/*
 * Lists three selection modes: single, multiple, or multiple under the same parent.
 */
namespace PELRADOR.Common.UC.Tgv
{
    public enum TreeSelectionMode
    {
        Single,
        Multi,
        MultiSameParent
    }
}
