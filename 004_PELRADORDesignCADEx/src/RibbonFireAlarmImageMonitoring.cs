/*
 * Binds the fire-alarm and image-monitoring ribbon tab; BindRibTab receives the tab but leaves it
 * without panels or buttons.
 */
using Autodesk.Windows;
namespace PELRADOR.Design.CADEx
{
    namespace Ribbon
    {
        /// <summary>
        /// 火灾报警图像监控
        /// </summary>
        public class RibbonFireAlarmImageMonitoring
        {
            internal void BindRibTab(RibbonTab m_RibTab_FireAlarmImageMonitoring)
            {
               
            }  
        }
    }
}
