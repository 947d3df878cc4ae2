/*
 * Holds the logged-in user, project, server and offline settings as process-wide static fields
 * shared by all callers. GetLoginInfo fills most of them from Login.ini in the setup folder, then
 * loads the local version and configuration, while SetLoginInfo writes the user and project back
 * only when isWriteLoginFile is set. Derived properties build the SQL Server connection string,
 * the offline Access connection string, the data-access names chosen by isOffline and the system
 * database name from these fields, so they reflect whatever values are current when read.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 登录用户信息类
    /// </summary>
    public static class LoginInfo
    {
        /// <summary>
        /// Gates SetLoginInfo; while false, no login details are written to the file.
        /// </summary>
        public static bool isWriteLoginFile = false;
        //用户
        public static int userID = 0;
        public static string userName = string.Empty;
        public static string userPwd = string.Empty;
        public static string moduleName = string.Empty;
        public static string userSysRole = string.Empty;
        public static string userProRole = string.Empty;

        //工程
        public static int proID = 0;
        public static string proCode = string.Empty;
        public static string proName = string.Empty;
        public static string proDBName = "";
        public static string proCodeRule = string.Empty;
        public static string proLanguage = string.Empty;
        private static bool proAllUserVolumeReadOnly = false;
        /// <summary>
        /// 专业是否化锁定 true：锁定,不能编辑  false：可以编辑
        /// </summary>
        private static bool isLock = false;
        public static bool IsLock { get { return isLock; } set { isLock = value; } }

        //管理员
        private static bool _isRemember = false;
        public static bool IsRemember { get { return _isRemember; } set { _isRemember = value; } }

        //服务器
        public static string server = "";
        /// <summary>
        /// These defaults apply until GetLoginInfo replaces them; a missing UserID key then sets
        /// uid to an empty string.
        /// </summary>
        public static string uid = "sa";
        public static string pwd = "<sa-password>";
        public static string code = "";
        //专业
        public static string profession = string.Empty;
        private static string _serverForFile = string.Empty;
        public static string ServerForFile
        {
            get
            {
                // Keeps the part before the first backslash, so "PC01\INST" gives "PC01"; a server
                // name without a backslash is returned whole.
                string[] strTmp = server.Split('\\');
                if (strTmp.Length > 0)
                {
                    _serverForFile = strTmp[0];
                }

                return _serverForFile;
            }
        }
        public static bool isOffline = false;
        /// <summary>
        /// 服务器端正式版状态
        /// </summary>
        public static string serverVer = "";
        /// <summary>
        /// 终端显示的正式版状态
        /// </summary>
        public static string localVer = "";

        /// <summary>
        /// 离线数据库
        /// </summary>
        public static string OfflineDB
        {
            get
            {
                // Uses the Jet 4.0 OLE DB provider on ELEC2.mdb under the AccessDB folder of the
                // setup path.
                return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                                                + SetupPath + "\\AccessDB\\ELEC2.mdb";
            }
        }

        /// <summary>
        /// 所使用的连接库名称
        /// </summary>
        public static string FactoryAccessPath
        {
            get
            {
                // isOffline switches between the Access and SQL data-access names;
                // FactoryAccessName returns the same text with a trailing dot.
                if (isOffline)
                    return "ED.AccessDAL";
                else
                    return "ED.SQLDAL";
            }
        }
        public static string FactoryAccessName
        {
            get
            {
                if (isOffline)
                    return "ED.AccessDAL.";
                else
                    return "ED.SQLDAL.";
            }
        }

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string SqlConn
        {
            get
            {
                // The catalog is left empty at the end of the string, so appending a database name
                // to the result completes it.
                return string.Format("Data Source={0};User ID={1};Password={2};Initial Catalog=",
                    server, uid, pwd);
            }
        }

        /// <summary>
        /// 系统数据库名
        /// </summary>
        public static string SysDBName
        {
            // For code "01" this gives "ED01".
            get { return string.Format("ED{0}", code); }
        }
        private static string _testELDProDBName = string.Empty;
        public static string TestELDProDBName { get { return _testELDProDBName; } set { _testELDProDBName = value; } }

        private static string _testELDSysDBName = string.Empty;
        public static string TestELDSysDBName { get { return _testELDSysDBName; } set { _testELDSysDBName = value; } }

        private static string _testCSDDataDBName = string.Empty;
        public static string TestCSDDataDBName1 { get { return _testCSDDataDBName; } set { _testCSDDataDBName = value; } }

        private static string _desDBName = string.Empty;
        public static string DesDBName { get { return _desDBName; } set { _desDBName = value; } }

        /// <summary>
        /// 设置volume是否对所有用户是只读的,更改所有volume层级关系的标记
        /// </summary>
        public static bool ProAllUserVolumeReadOnly
        {
            get { return proAllUserVolumeReadOnly; }
            set { proAllUserVolumeReadOnly = value; }
        }
        /// <summary>
        /// Starts at 2, but GetLoginInfo sets it to 0 when the Point key is missing.
        /// </summary>
        public static int dogCount = 2;
        private static string _setupPath = string.Empty;
        public static string SetupPath
        {
            get
            {
                // Computed once from the executing assembly's folder and cached with a trailing
                // backslash, so LoginFile can append a file name directly.
                if (string.IsNullOrEmpty(_setupPath))
                {
                    string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    if (!path.EndsWith("\\")) path += "\\";
                    _setupPath = path;
                }

                return _setupPath;
            }
        }

        private static string setupPathForDesHLB = string.Empty;
        public static string SetupPathForDesHLB
        {
            get
            {
                // Reads the _setupPath field rather than the SetupPath property, so it stays empty
                // until SetupPath has been read at least once; the first non-empty value is cached
                // without its trailing backslash.
                if (string.IsNullOrEmpty(setupPathForDesHLB) && _setupPath.Length > 0)
                {
                    setupPathForDesHLB = _setupPath.TrimEnd('\\');
                }
                 
                return setupPathForDesHLB;
            }
        }

        /// <summary>
        /// 登录记录文件
        /// </summary>
        public static string LoginFile
        {
            get { return SetupPath + "Login.ini"; }
        }

        /// <summary>
        /// 从登录文件中读取登录信息
        /// </summary>
        public static bool GetLoginInfo()
        {
            // When the file is missing, no field is changed and false is returned.
            if (File.Exists(LoginFile))
            {
                IniMgr ini = new IniMgr(LoginFile);
                //登录信息
                userName = ini.GetString("User", "Name", "");
                proCode = ini.GetString("Project", "ProCode", "");
                proCodeRule = ini.GetString("Project", "ProCodeRule", "");
                proLanguage = ini.GetString("Project", "ProLanguage", "");
                _testELDSysDBName = ini.GetString("Project", "ELDSysDBName", "");
                _testELDProDBName = ini.GetString("Project", "ELDProDBName", "");
                _testCSDDataDBName = ini.GetString("Project", "CSDDataDBName", "");

                _desDBName = ini.GetString("DesDB", "Name", "");

                //服务器信息
                server = ini.GetString("Server", "DataSource", "");
                uid = ini.GetString("Server", "UserID", "");
                pwd = ExString.FromMD5(ini.GetString("Server", "Password", ""));
                code = ini.GetString("Server", "Code", "");
                profession = ini.GetString("Server", "Profession", "");

                //加载离线数据信息
                isOffline = bool.Parse(ini.GetString("Server", "IsOffline", "false"));

                dogCount = int.Parse(ini.GetString("Server", "Point", "0"));

                _isRemember = bool.Parse(ini.GetString("User", "IsRemember", "false"));
                userPwd = ExString.FromMD5(ini.GetString("User", "Password", ""));

                moduleName = ini.GetString("Module", "Name", "");

                // The version and configuration are loaded only after all the fields above are
                // set.
                GetLocalVer();
                ConfigInfo.GetSysInfo();
                ConfigInfo.GetPersonalInfo();
                return true;
            }
            else return false;
        }

        /// <summary>
        /// 将登录信息写入登录文件中
        /// </summary>
        public static bool SetLoginInfo(string userName, string proCode, string proName)
        {
            // Returns true whether or not anything is written.
            if (isWriteLoginFile)
            {
                IniMgr ini = new IniMgr(LoginFile);
                ini.WriteString("User", "Name", userName);
                ini.WriteString("Project", "ProCode", proCode);
                ini.WriteString("Project", "ProName", proName);
            }

            return true;
        }

        /// <summary>
        /// 获取本地发行版本
        /// </summary>
        public static void GetLocalVer()
        {
            IniMgr ver = new IniMgr(SetupPath + @"\Ver.ini");
            localVer = ver.GetString("Ver", "Info", "1.0.0.0001");
        }
    }
}
