/*
 * Exercises LoginInfo's two ini files: the version read from Ver.ini, with a default when the file
 * is missing, and the user and project written to Login.ini and read back through IniMgr. Both
 * files are deleted at the end.
 */
using System.IO;
using PELRADOR.Common.DAL;
using Xunit;

namespace PELRADOR.Tests.DAL
{
    public class LoginInfoTests
    {
        // Ver.ini and Login.ini beside the assembly, through IniMgr: a missing file gives the default,
        // keys match in any case, a second write replaces the key instead of adding one.
        [Fact]
        public void IniSectionKeysReadAndWritten()
        {
            string ver = LoginInfo.SetupPath.Replace('\\', '/') + "Ver.ini";
            string login = LoginInfo.LoginFile.Replace('\\', '/');
            try
            {
                File.Delete(ver);
                LoginInfo.GetLocalVer();
                Assert.Equal("1.0.0.0001", LoginInfo.localVer);
                File.WriteAllText(ver, "[Other]\nInfo=x\n\n[ver]\n info = 2.1.0.7 \n");
                LoginInfo.GetLocalVer();
                Assert.Equal("2.1.0.7", LoginInfo.localVer);

                LoginInfo.isWriteLoginFile = true;
                LoginInfo.SetLoginInfo("张三", "P01", "工程一");
                LoginInfo.SetLoginInfo("李四", "P02", "工程二");
                IniMgr ini = new IniMgr(login);
                Assert.Equal("李四", ini.GetString("USER", "name", ""));
                Assert.Equal("P02", ini.GetString("Project", "ProCode", ""));
                Assert.Equal("工程二", ini.GetString("Project", "ProName", ""));
                Assert.Equal("none", ini.GetString("Project", "Missing", "none"));
                // Two section headers and three keys make five lines; a second write that appended
                // keys would give more.
                Assert.Equal(5, File.ReadAllLines(login).Length);
            }
            finally
            {
                LoginInfo.isWriteLoginFile = false;
                File.Delete(ver);
                File.Delete(login);
            }
        }
    }
}
