/*
 * Plain data holders describing modules: ModuleConfiguration wraps a list of ModuleInfo entries,
 * and each ModuleInfo records a key, group name, display name, assembly name, full class name and
 * visibility. The properties only get and set their backing fields, with no validation.
 */
using System.Collections.Generic;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 模块配置信息
    /// </summary>
    public class ModuleConfiguration
    {
        /// <summary>
        /// 模型集合
        /// </summary>
        public List<ModuleInfo> Modules
        {
            get { return _modules; }
            set { _modules = value; }
        }

        /// <summary>
        /// Starts as an empty list, so Modules is non-null unless a caller assigns null.
        /// </summary>
        private List<ModuleInfo> _modules = new List<ModuleInfo>();
    }

    /// <summary>
    /// 模块类
    /// </summary>
    public class ModuleInfo
    {
        /// <summary>
        /// 模块项名
        /// </summary>
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// 组名
        /// </summary>
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        /// <summary>
        /// 模块名
        /// </summary>
        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }

        /// <summary>
        /// 模块的程序集名（dll名）
        /// </summary>
        public string AssemblyName
        {
            get { return _assemblyName; }
            set { _assemblyName = value; }
        }

        /// <summary>
        /// 模块的全名（包括命名空间名），即：命名空间名.类名
        /// </summary>
        public string FullClassName
        {
            get { return _fullClassName; }
            set { _fullClassName = value; }
        }

        /// <summary>
        /// 是否可见(false不可见，true可见)
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// String fields default to empty and visibility to true, so an entry built with the
        /// parameterless constructor is visible.
        /// </summary>
        private string _key = string.Empty;
        private string _groupName = string.Empty;
        private string _moduleName = string.Empty;
        private string _assemblyName = string.Empty;
        private string _fullClassName = string.Empty;
        private bool _visible = true;

        public ModuleInfo()
        {

        }

        /// <summary>
        /// Sets every field except Key, which stays empty.
        /// </summary>
        public ModuleInfo(string groupName, string moduleName, string assemblyName,string fullClassName,bool visible)
        {
            _groupName = groupName;
            _moduleName = moduleName;
            _assemblyName = assemblyName;
            _fullClassName = fullClassName;
            _visible = visible;
        }
    }
}
