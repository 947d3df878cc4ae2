/*
 * Holds program-wide settings as static members. These include file paths built from
 * LoginInfo.SetupPath, drawing and layout values kept in the personal XML file, and software
 * identity read from the system XML file. The numeric and colour properties reread their XML node
 * on every get and fall back to a cached value, and most setters write straight back through
 * XmlMgr. GetPersonalInfo and GetSysInfo load plain fields in bulk; until they run, those fields
 * keep their initial values. DtSerialRule and GetVSet load further XML files on demand.
 */
using System;
using System.Data;
using System.Drawing;

namespace PELRADOR.Common.DAL
{
    /// <summary> 
    /// 全局参数类
    /// </summary> 
   public static class ConfigInfo
    {
        public static string imageShow;
        public static string frmColor;
        public static string btnMain;
        public static string photoPath;

        /// <summary>
        /// 个人设置文件完整路径串
        /// </summary>
        public static string PersonalFile
        {
            get
            {
                // Plain concatenation, so LoginInfo.SetupPath must already end with a separator.
                // For example, C:\App\ gives C:\App\Config\PersonalConfigInfo.xml.
                return LoginInfo.SetupPath + "Config\\PersonalConfigInfo.xml";
            }
        }
        /// <summary>
        /// 系统设置文件完整路径串
        /// </summary>
        public static string SysFile
        {
            get
            {
                return LoginInfo.SetupPath + "Config\\SysConfigInfo.xml";
            }
        }

        /// <summary>
        /// Set once when the class is first touched, from whatever LoginInfo.SetupPath holds at
        /// that moment. Later changes to SetupPath do not reach it; only the setter or
        /// GetPersonalInfo replace it.
        /// </summary>
        private static string productPath = LoginInfo.SetupPath + "Project\\";//本地工程目录
        /// <summary>
        /// 本地工程目录
        /// </summary>
        public static string ProductPath
        {
            get { return productPath; }
            set { productPath = value; }
        }

        /// <summary>
        /// GetPersonalInfo overwrites this with the file value and, unlike the project path, gives
        /// it no default when blank.
        /// </summary>
        private static string productBakPath = LoginInfo.SetupPath + "Project\\Bak\\";// 本地工程备份目录
        /// <summary>
        /// 本地工程备份目录
        /// </summary>
        public static string ProductBakPath
        {
            get { return productBakPath; }
            set { productBakPath = value; }
        }

        /// <summary>
        /// 所有只读工程文件卷，显示颜色 默认大红色
        /// </summary>
        private static Color volumeReadOnlyColor = Color.Red;
        /// <summary>
        /// Each read reloads the colour from the personal file as a packed ARGB integer; for
        /// example, -65536 is opaque red. If the node is missing or not a number, the exception is
        /// swallowed and the last cached colour is returned.
        /// </summary>
        public static Color VolumeReadOnlyColor
        {
            get
            {
                try
                {
                    string color = XmlMgr.GetValue(PersonalFile, "/PersonalSetting/FileTree/ReadOnlyColor");
                    volumeReadOnlyColor = Color.FromArgb(Convert.ToInt32(color));
                }
                catch { }
                return volumeReadOnlyColor;
            }
            // This setter only changes the cached value and does not write the file, so the next
            // read replaces it whenever the file holds a valid number.
            set { volumeReadOnlyColor = value; }
        }


        /// <summary>
        /// The properties from here on share one pattern. The field holds the default and the last
        /// value read. Each get rereads the XML node and keeps the field on any failure, and each
        /// set updates the field and writes it back to the node as text.
        /// </summary>
        private static short cloudColor = 0;
        /// <summary>
        /// 绘制云线颜色 byLayer0
        /// </summary>   
        public static short CloudColor
        {
            get
            {
                try
                {
                    // Convert.ToInt16 accepts only -32768 to 32767; larger text throws
                    // OverflowException, which is caught, so the previous value stays.
                    cloudColor = Convert.ToInt16(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Cloud/Color"));
                }
                catch { }
                return cloudColor;
            }
            // Every assignment writes the personal file at once, so setting several properties
            // costs one file write each.
            set { cloudColor = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Cloud/Color", cloudColor.ToString(), true); }
        }

        private static int cloudR = 10;
        /// <summary>
        /// 绘制云线默认半径 10
        /// </summary> 
        public static int CloudR
        {
            get
            {
                try
                {
                    cloudR = Convert.ToInt32(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Cloud/R"));
                }
                catch { }
                return cloudR;
            }
            set { cloudR = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Cloud/R", cloudR.ToString(), true); }
        }

        private static int cloudAngle = 90;
        /// <summary>
        /// 绘制云线弧线度数 90
        /// </summary> 
        public static int CloudAngle
        {
            get
            {
                try
                {
                    cloudAngle = Convert.ToInt32(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Cloud/Angle"));
                }
                catch { }
                return cloudAngle;
            }
            set { cloudAngle = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Cloud/Angle", cloudAngle.ToString(), true); }
        }

        private static int tHeight = 3;
        /// <summary>
        /// 字体高度 
        /// </summary> 
        public static int THeight
        {
            get
            {
                try
                {
                    tHeight = Convert.ToInt32(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/ChangeTextStyle/THeight"));
                }
                catch { }
                return tHeight;
            }
            set { tHeight = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/ChangeTextStyle/THeight", tHeight.ToString(), true); }
        }

        private static double widthFactor = 0.7;
        /// <summary>
        /// 字体宽高比  0.7
        /// </summary>
        public static double WidthFactor
        {
            get
            {
                try
                {
                    // Parsing and writing both use the current culture, so the decimal separator
                    // stored in the file must match the culture the program runs under.
                    widthFactor = Convert.ToDouble(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/ChangeTextStyle/WidthFactor"));
                }
                catch { }
                return widthFactor;
            }
            set { widthFactor = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/ChangeTextStyle/WidthFactor", widthFactor.ToString(), true); }
        }

        private static short attTransTextColor = 2;
        /// <summary>
        /// 属性转文字文本颜色 默认2色
        /// </summary> 
        public static short AttTransTextColor
        {
            get
            {
                try
                {
                    attTransTextColor = Convert.ToInt16(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/AttTransText/AttTransTextColor"));
                }
                catch { }
                return attTransTextColor;
            }
            set { attTransTextColor = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/AttTransText/AttTransTextColor", attTransTextColor.ToString(), true); }
        }

        private static short clearXDataColor = 2;
        /// <summary>
        /// 清除填充色 默认2色
        /// </summary> 
        public static short ClearXDataColor
        {
            get
            {
                try
                {
                    // XPath is case-sensitive, so the lowercase element name clearXDataColor must
                    // match the file exactly; the EXData value below lives under its own separate
                    // node.
                    clearXDataColor = Convert.ToInt16(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/XData/clearXDataColor"));
                }
                catch { }
                return clearXDataColor;
            }
            set { clearXDataColor = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/XData/clearXDataColor", clearXDataColor.ToString(), true); }
        }

        private static short clearEXDataColor = 2;
        /// <summary>
        /// 清除填充色 默认2色
        /// </summary> 
        public static short ClearEXDataColor
        {
            get
            {
                try
                {
                    clearEXDataColor = Convert.ToInt16(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/EXData/clearEXDataColor"));
                }
                catch { }
                return clearEXDataColor;
            }
            set { clearEXDataColor = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/EXData/clearEXDataColor", clearEXDataColor.ToString(), true); }
        }

        private static int generalOtherEquDistU = 6;
        /// <summary>
        /// 通用设备间插入图片的水平距离U
        /// </summary>
        public static int GeneralOtherEquDistU
        {
            get
            {
                try
                {
                    // The horizontal U and vertical D distances are two children of the same
                    // GeneralOtherEquDist node.
                    generalOtherEquDistU = Convert.ToInt32(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/GeneralOtherEquDist/U"));
                }
                catch { }
                return generalOtherEquDistU;
            }
            set { generalOtherEquDistU = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/GeneralOtherEquDist/U", generalOtherEquDistU.ToString(), true); }
        }

        private static int generalOtherEquDistD = 2;
        /// <summary>
        /// 通用设备间插入图片的垂直距离D
        /// </summary>
        public static int GeneralOtherEquDistD
        {
            get
            {
                try
                {
                    generalOtherEquDistD = Convert.ToInt32(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/GeneralOtherEquDist/D"));
                }
                catch { }
                return generalOtherEquDistD;
            }
            set { generalOtherEquDistD = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/GeneralOtherEquDist/D", generalOtherEquDistD.ToString(), true); }
        }

        private static double dist = 0.0001;
        /// <summary>
        /// 设置距离 默认值0.0001
        /// </summary>
        public static double Dist
        {
            get
            {
                try
                {
                    // Dist, DistZoom, DistTerminalWire, DistDirectWire, DistReplaceTerminal and
                    // ColorReplaceTerminal are all separate children of the /PersonalSetting/Dist
                    // node.
                    dist = Convert.ToDouble(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Dist/Dist"));
                }
                catch { }
                return dist;
            }
            set { dist = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Dist/Dist", dist.ToString(), true); }
        }


        private static double distZoom = 2;
        /// <summary>
        /// 放大或缩小距离 默认值2
        /// </summary>
        public static double DistZoom
        {
            get
            {
                try
                {
                    distZoom = Convert.ToDouble(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Dist/DistZoom"));
                }
                catch { }
                return distZoom;
            }
            set { distZoom = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Dist/DistZoom", distZoom.ToString(), true); }
        }

        private static double distTerminalWire = 0.1;
        /// <summary>
        /// 给端子连接导线时的间隔距离,默认值0.1
        /// </summary>
        public static double DistTerminalWire
        {
            get
            {
                try
                {
                    distTerminalWire = Convert.ToDouble(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Dist/DistTerminalWire"));
                }
                catch { }
                return distTerminalWire;
            }
            set { distTerminalWire = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Dist/DistTerminalWire", distTerminalWire.ToString(), true); }
        }

        private static double distDirectWire = 2;
        /// <summary>
        /// 直拉导线间隔距离,默认值2
        /// </summary>
        public static double DistDirectWire
        {
            get
            {
                try
                {
                    distDirectWire = Convert.ToDouble(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Dist/DistDirectWire"));
                }
                catch { }
                return distDirectWire;
            }
            set { distDirectWire = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Dist/DistDirectWire", distDirectWire.ToString(), true); }
        }

        private static double distReplaceTerminal = 4;
        /// <summary>
        /// 两端子之间距离,默认值4
        /// </summary>
        public static double DistReplaceTerminal
        {
            get
            {
                try
                {
                    distReplaceTerminal = Convert.ToDouble(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Dist/DistReplaceTerminal"));
                }
                catch { }
                return distReplaceTerminal;
            }
            set { distReplaceTerminal = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Dist/DistReplaceTerminal", distReplaceTerminal.ToString(), true); }
        }
        /// <summary>
        /// 导线着色间隔距离,默认值6
        /// </summary>
        private static double colorReplaceTerminal = 6;
        public static double ColorReplaceTerminal
        {
            get
            {
                try
                {
                    // This value is also stored under the Dist node, although its name does not
                    // start with Dist.
                    colorReplaceTerminal = Convert.ToDouble(XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Dist/ColorReplaceTerminal"));
                }
                catch { }
                return colorReplaceTerminal;
            }
            set { colorReplaceTerminal = value; XmlMgr.SetValue(PersonalFile, "/PersonalSetting/Dist/ColorReplaceTerminal", colorReplaceTerminal.ToString(), true); }
        }

        /// <summary>
        /// 图号长度
        /// </summary>
        public static int dwgNoLen = 2;
        public static bool dwgNeedCode = false;
        private static string _designStartPic = string.Empty;
        /// <summary>
        /// 启动设计时显示的图片
        /// </summary>
        public static string DesignStartPic
        {
            get { return _designStartPic; }
            set { _designStartPic = value; }
        }
        public static string mainBackImagePath = string.Empty;

        private static string _customerName = "XX电力设计院";
        /// <summary>
        /// 客户名称
        /// </summary>
        public static string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        private static string _softName = "ED变电设计平台";
        /// <summary>
        /// 软件名称
        /// </summary>
        public static string SoftName
        {
            get { return _softName; }
            set { _softName = value; }
        }

        /// <summary>
        /// Stays ELD until GetSysInfo reads one of the recognised type strings.
        /// </summary>
        private static SoftwareType _currentSoftware = SoftwareType.ELD;
        /// <summary>
        /// 当前软件
        /// </summary>
        public static SoftwareType CurrentSoftware
        {
            get { return _currentSoftware; }
            set { _currentSoftware = value; }
        }

        private static string _adminExeName = string.Empty;
        /// <summary>
        /// 工程管理器程序名
        /// </summary>
        public static string AdminExeName
        {
            get { return _adminExeName; }
            set { _adminExeName = value; }
        }

        private static string _designExeName = string.Empty;
        /// <summary>
        /// 绘图环境程序名
        /// </summary>
        public static string DesignExeName
        {
            get { return _designExeName; }
            set { _designExeName = value; }
        }

        private static string _updateExeName = string.Empty;
        /// <summary>
        /// 文件更新程序
        /// </summary>
        public static string UpdateExeName
        {
            get { return _updateExeName; }
            set { _updateExeName = value; }
        }

        private static string _netloadDlls = string.Empty;
        /// <summary>
        /// VL插件程序
        /// </summary>
        public static string NetloadDlls
        {
            get { return _netloadDlls; }
            set { _netloadDlls = value; }
        }

        public static string DesFile
        {
            get
            {
                return LoginInfo.SetupPath + "Config\\Config.xml";
            }
        }

        /// <summary>
        /// 界面按钮颜色样式
        /// </summary>
        public static string mainStyle = "";
        /// <summary>
        /// 界面按钮颜色样式的末位字符
        /// </summary>
        public static string mainStyleSuffix = "";
        /// <summary>
        /// 按钮显示样式
        /// </summary>
        public static string tsrDispalyStyle = "";


        public static bool hasCableLay = false;
        public static bool hasPrimary = false;

        public static string Prof
        {
            get
            {
                return "电气一次专业";
            }
        }

        /// <summary>
        /// Loads the plain-field personal settings in one pass. Unlike the property getters,
        /// nothing here is wrapped in try, so a failed read or an unparsable flag propagates to the
        /// caller.
        /// </summary>
        public static void GetPersonalInfo()
        {
            mainBackImagePath = XmlMgr.GetValue(PersonalFile, "/PersonalSetting/MainPic/Path");
            productPath = XmlMgr.GetValue(PersonalFile, "/PersonalSetting/LocalDoc/Path");
            productBakPath = XmlMgr.GetValue(PersonalFile, "/PersonalSetting/LocalBakDoc/Path");
            mainStyle = XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Button/Color");
            tsrDispalyStyle = XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Button/Display");
            string v1 = XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Login/CableLay");
            // An empty value means false. Otherwise the text must be "True" or "False" in any
            // letter case, and anything else throws FormatException.
            hasCableLay = v1.Length != 0 && Convert.ToBoolean(v1);
            v1 = XmlMgr.GetValue(PersonalFile, "/PersonalSetting/Login/Primary");
            hasPrimary = v1.Length != 0 && Convert.ToBoolean(v1);
            // Only the project path falls back to its default when blank or whitespace; the backup
            // path keeps whatever the file gave.
            if (productPath.Trim().Length == 0)
            {
                productPath = LoginInfo.SetupPath + "Project\\";
            }
            if (mainStyle.Length > 0)
            {
                // Keeps the last character of the style, so "Blue2" gives "2". An empty style
                // leaves the suffix as it was before.
                mainStyleSuffix = mainStyle.Substring(mainStyle.Length - 1);
            }
        }

        public static void GetDesInfo()
        {
        }


        /// <summary>
        /// Cache for GetVSet; the value is stored as object so one field can serve whatever T is
        /// asked for.
        /// </summary>
        private static bool hasGetVSet = false;
        private static object vset = null;

        /// <summary>
        /// 应该在GetPersonalInfo方法之后调用
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T GetVSet<T>()
        {
            // The file is read until a non-null object comes back; a null result leaves the flag
            // false, so the next call tries again.
            if (!hasGetVSet)
            {
                string vsetPath = LoginInfo.SetupPath + "Config\\VSet.xml";

                vset = XmlMgr.GetSerializerObject<T>(vsetPath);

                hasGetVSet = vset != null;
            }

            // The cache is not keyed by T, so after a successful load a call with a different T
            // throws InvalidCastException unless the types match. A null cache with a value-type T
            // throws NullReferenceException.
            return (T)vset;
        }

        /// <summary>
        /// 设置个性化信息
        /// </summary>
        public static void SetPersonalInfo()
        {
        }

        /// <summary>
        /// 获取系统个性化信息
        /// </summary>
        public static void GetSysInfo()
        {
            // No try here, so XmlMgr failures propagate, and each string is stored as returned,
            // even when empty.
            _customerName = XmlMgr.GetValue(SysFile, "/Sys/DIInfo/Name");


            _softName = XmlMgr.GetValue(SysFile, "/Sys/Software/Name");
            string _softType = XmlMgr.GetValue(SysFile, "/Sys/Software/Type");
            // Only the five listed strings change the software type, and "ED" maps to
            // SoftwareType.PELRADOR. Any other value, empty included, keeps the current type.
            switch (_softType)
            {
                case "CSD":
                    _currentSoftware = SoftwareType.CSD;
                    break;
                case "ELEC":
                    _currentSoftware = SoftwareType.ELEC;
                    break;
                case "ED":
                    _currentSoftware = SoftwareType.PELRADOR;
                    break;
                case "DC":
                    _currentSoftware = SoftwareType.DC;
                    break;
                case "ELD":
                    _currentSoftware = SoftwareType.ELD;
                    break;
            }

            _adminExeName = XmlMgr.GetValue(SysFile, "/Sys/Software/AdminExeName");
            _designExeName = XmlMgr.GetValue(SysFile, "/Sys/Software/DesignExeName");
            _updateExeName = XmlMgr.GetValue(SysFile, "/Sys/Software/UpdateExeName");
            _netloadDlls = XmlMgr.GetValue(SysFile, "/Sys/Software/NetloadDlls");
        }
        /// <summary>
        /// 设置系统个性化信息
        /// </summary>
        public static void SetSysInfo()
        {

        }

        private static DataTable _dtSerialRule = null;
        /// <summary>
        /// 编号规则
        /// </summary>
        public static DataTable DtSerialRule
        {
            get
            {
                string xmlPath = LoginInfo.SetupPath + "\\Config\\CommonSerialRule.xml";

                // Reread on every get while the file exists. If the file is missing or the
                // conversion throws, the previous table is returned, which is null until one is
                // loaded or assigned.
                if (System.IO.File.Exists(xmlPath))
                {
                    try
                    {
                        _dtSerialRule = PELRADOR.Common.DAL.Xml.DataTableXmlConvert.XmlToData.CXmlToDataTable(xmlPath);
                    }
                    catch
                    {
                    }
                }


                return _dtSerialRule;
            }
            set
            {
                // An assigned table is replaced on the next get whenever the file exists and
                // converts without error.
                _dtSerialRule = value;
            }
        }

    }
}
