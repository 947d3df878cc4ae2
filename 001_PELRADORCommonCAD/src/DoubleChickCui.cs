/*
 * Sets a customization file's double-click action for attributed block references to a menu macro
 * running the given command. The macro is found by a fixed name and updated, or created in a fixed
 * group; the action then gets a fixed macro ID and the file is saved.
 */
using System;
using Autodesk.AutoCAD.Customization;

namespace PELRADOR.Common.CAD
{
    public class DoubleChickCui
    {
        /// <summary>
        /// 修改双击块属性的命令
        /// </summary>
        /// <param name="cmd">命令名称</param>
        public static void ChangeCuiForDoubleChick(string cmd)
        {
            // The file is both opened and saved back at this fixed path.
            string filename = @"C:\Documents and Settings\Administrator\Application Data\Autodesk\AutoCAD 2007\R17.0\chs\Support\acad.cui";
            // 打开CUI文件
            CustomizationSection section = new CustomizationSection(filename, "ACAD");
            // 新建宏组
            string groupName = "SampleMenuGroups";
            string macroName = "SampleDblblockMacro";
            string macroMod = cmd; //修改宏命令内容
            string macroId = "ID_VFSampleForDoubleChick";
            // A macro already found by this name is reused, with its command set to cmd.
            MenuMacro macro = section.FindMenuMacro(macroName);
            if (macro != null)
            {
                macro.macro.Command = macroMod;
            }
            else
            {
                // A new macro is added to this group, which is created under the main menu group
                // if absent.
                MacroGroup group = section.MenuGroup.FindMacroGroup(groupName);
                if (group == null)
                    group = new MacroGroup(groupName, section.MenuGroup);
                macro = new MenuMacro(group, macroName, macroMod, macroId, MacroType.PlainText);
            }
           
            // 将双击属性块的功能设置为该菜单宏
            foreach (DoubleClickAction action in section.MenuGroup.DoubleClickActions)
            {
                // Only the first matching action is changed, and the file is saved only then.
                if (action.DxfName.Equals("ATTBLOCKREF"))
                {
                    action.DoubleClickCmd.MacroID = macroId;
                    section.SaveAs(filename);
                    return;
                }
            }

        }
    }
}
