using Autodesk.AutoCAD.Interop;
using PELRADOR.Common.DAL;

namespace PELRADOR.Design.CADEx
{
    public partial class Exten
    {
        /// <summary>
        /// 添加字体支持路径: the program's Fonts folder is added once, at the end of the host's
        /// support path, where the font tools look for SHX files.
        /// </summary>
        private void AddFontsSupport()
        {
            AcadApplication app = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as AcadApplication;
            string fontPath = LoginInfo.SetupPath + "Fonts";
            string supportPath = app.Preferences.Files.SupportPath;
            foreach (string item in supportPath.Split(';'))
            {
                if (item.ToUpper() == fontPath.ToUpper())
                    return;
            }
            app.Preferences.Files.SupportPath = supportPath + ";" + fontPath;
        }
    }
}
