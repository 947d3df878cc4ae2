using System;

namespace PELRADOR.Common.UC.Tgv
{
    /// <summary>
    /// Event data of ITreeModel's events; nothing in the suite uses a member of it.
    /// </summary>
    public class TreePathEventArgs : EventArgs
    {
    }
}
