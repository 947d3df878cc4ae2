/*
 * Binds the cable-layout ribbon tab; BindRibTab receives the tab but adds no panels or buttons.
 */
using Autodesk.Windows;
namespace PELRADOR.Design.CADEx
{
    namespace Ribbon
    {
        /// <summary>
        /// 电缆布置
        /// </summary>
        public class RibbonCableLay
        {
            internal void BindRibTab(RibbonTab m_RibTab_CableLay)
            {
               
            }
        }
    }
}
