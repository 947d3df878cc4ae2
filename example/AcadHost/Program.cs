// The host's part: `AcadHost.exe [drawing]` opens the drawing (or a new one) as the active document, loads
// PELRADOR.Design.CADEx.dll from its own folder when it is there, then runs the command lines read from standard input.
using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;

namespace AcadHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            CommandLine.Start(args.Length > 0 ? args[0] : null);
            string plugin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PELRADOR.Design.CADEx.dll");
            if (File.Exists(plugin)) CommandLine.Load(plugin);
            CommandLine.Run();
            return 0;
        }
    }
}
