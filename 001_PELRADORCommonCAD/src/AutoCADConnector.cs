/*
 * Attaches to a running AutoCAD over COM or, failing that, starts a new one, and exposes the
 * application object through Application. _initialized records whether this connector started the
 * instance itself. The dispose methods only set a flag and leave the application running in both
 * cases.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using System.Runtime.InteropServices;


namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 与cad相关类库 ,如果没有electricCad.dll不要使用之前的那个，创建程序时，可以把源码直接放入程序
    /// </summary>
    public class AutoCADConnector : IDisposable
    {
        private AcadApplication _application;
        private bool _initialized;
        private bool _disposed;

        public AutoCADConnector()
        {
            // GetActiveObject looks the ProgID up among running COM objects and throws when none
            // is registered, so the catch below is the normal path when AutoCAD is closed.
            try
            {
                // 尝试连接已运行的AutoCAD实例
                _application = (AcadApplication)Marshal.GetActiveObject("AutoCAD.Application.17"); // AutoCAD 2008的版本号
            }
            catch
            {
                // 如果没有运行的实例，创建新实例
                try
                {
                    _application = new AcadApplicationClass();
                    // True only for an instance this connector created; an attached instance
                    // leaves it false.
                    _initialized = true;
                }
                catch
                {
                    // Rethrows the original exception, keeping its stack, so callers see the COM
                    // creation error itself.
                    throw;
                }
            }
        }

        ~AutoCADConnector()
        {
            Dispose(false);
        }

        public AcadApplication Application
        {
            get { return _application; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets _disposed, and only when _initialized is true; the application object is neither
        /// closed nor released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_initialized) _disposed = true;
            }
        }
    }
}
