/*
 * Binds the DC-drawing ribbon tab; BindRibTab receives the tab but adds no panels or buttons.
 */
using Autodesk.Windows;

namespace PELRADOR.Design.CADEx
{
    namespace Ribbon
    {
        /// <summary>
        /// 直流图专业
        /// </summary>
        public class RibbonDC
        {
            internal void BindRibTab(RibbonTab m_RibTab_DC)
            {
               
            }
        }
    }
}
