/*
 * Five software kinds, each pinned to an explicit integer code from zero to four.
 */
namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 软件类型
    /// </summary>
    public enum SoftwareType
    {
        PELRADOR = 0,
        ELEC = 1,
        ELD = 2,
        CSD = 3,
        DC = 4
    }
}
