/*
 * Checks that setting ConfigInfo's properties writes each value into the personal XML file, and
 * that reading them afterwards gives the file's contents. The file is backed up first and restored
 * in the finally block, so the asserts after it read the restored values.
 */
using System.IO;
using System.Xml.Linq;
using PELRADOR.Common.DAL;
using Xunit;

namespace PELRADOR.Tests.DAL
{
    public class ConfigInfoTests
    {
        // The tools' settings go to Config\PersonalConfigInfo.xml beside the DAL assembly and are read back from it;
        // a setting whose node is missing gets its node created.
        [Fact]
        public void PersonalSettingsWrittenToAndReadFromFile()
        {
            string file = ConfigInfo.PersonalFile.Replace('\\', '/');
            string copy = file + ".bak";
            // The copy is the only way back to the shipped settings; true overwrites a .bak left
            // by an earlier run.
            File.Copy(file, copy, true);
            try
            {
                XDocument doc = XDocument.Load(file);
                // With the Cloud node removed, setting CloudColor, CloudR and CloudAngle has to
                // create it again.
                doc.Root.Element("Cloud").Remove();
                doc.Save(file);

                ConfigInfo.CloudColor = 5; ConfigInfo.CloudR = 20; ConfigInfo.CloudAngle = 45;
                ConfigInfo.AttTransTextColor = 3; ConfigInfo.ClearXDataColor = 4; ConfigInfo.ClearEXDataColor = 6;
                ConfigInfo.THeight = 7; ConfigInfo.WidthFactor = 0.5;

                XElement root = XDocument.Load(file).Root;
                Assert.Equal("5", root.Element("Cloud").Element("Color").Value);
                Assert.Equal("20", root.Element("Cloud").Element("R").Value);
                Assert.Equal("45", root.Element("Cloud").Element("Angle").Value);
                Assert.Equal("3", root.Element("AttTransText").Element("AttTransTextColor").Value);
                Assert.Equal("4", root.Element("XData").Element("clearXDataColor").Value);
                Assert.Equal("6", root.Element("EXData").Element("clearEXDataColor").Value);
                Assert.Equal("7", root.Element("ChangeTextStyle").Element("THeight").Value);
                // Compared as a number, not as the stored text.
                Assert.Equal(0.5, double.Parse(root.Element("ChangeTextStyle").Element("WidthFactor").Value));
            }
            finally
            {
                // This runs even when an assert fails, so later tests see the shipped file.
                File.Copy(copy, file, true);
                File.Delete(copy);
            }
            // Read from the shipped file again, not from what was set.
            Assert.Equal(0, ConfigInfo.CloudColor);
            Assert.Equal(10, ConfigInfo.CloudR);
            Assert.Equal(90, ConfigInfo.CloudAngle);
            Assert.Equal(2, ConfigInfo.AttTransTextColor);
            Assert.Equal(2, ConfigInfo.ClearXDataColor);
            Assert.Equal(2, ConfigInfo.ClearEXDataColor);
            Assert.Equal(3, ConfigInfo.THeight);
            Assert.Equal(0.7, ConfigInfo.WidthFactor);
        }
    }
}
