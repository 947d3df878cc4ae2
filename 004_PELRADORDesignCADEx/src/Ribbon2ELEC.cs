/*
 * Builds the data for the secondary-circuit ribbon tab as nine panels. BindRibTab calls one
 * AddPan… builder per panel, and each builder fills CRibbon objects (icon file, caption, command
 * name) and passes them with a panel title to the inherited AddPan. Most panels pair a main button
 * with an array of entry groups from a matching GetLst… helper, where each inner list is one
 * group. Several main buttons repeat the first entry of their own group, so a command, icon or
 * caption edited in one place must also be edited in the other.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
namespace PELRADOR.Design.CADEx
{
    namespace Ribbon
    {
        /// <summary>
        /// 二次回路专业
        /// </summary>
        public class Ribbon2ELEC : RibbonBase
        {
            /// <summary>
            /// Takes the tab that all panels are attached to and returns nothing; every builder
            /// below receives this same tab reference unchanged.
            /// </summary>
            internal void BindRibTab(RibbonTab m_RibTab_2ELEC)
            {    
                // The panels reach AddPan in exactly this call order, from the definition panel
                // down to help, one AddPan call per builder.
                AddPanDefine(m_RibTab_2ELEC);
                AddPanUpgrade(m_RibTab_2ELEC);
                AddPanEqu(m_RibTab_2ELEC);
                AddPanTer(m_RibTab_2ELEC);
                AddPanWire(m_RibTab_2ELEC);
                AddPanCommonEdit(m_RibTab_2ELEC);
                AddPanComitCL(m_RibTab_2ELEC);
                AddPanFinish(m_RibTab_2ELEC);
                AddPanHelp(m_RibTab_2ELEC);
            }
            /// <summary>
            /// 定义
            /// </summary>
            /// <param name="m_RibTab_2ELEC">二次回路专业Tab</param>
            private static void AddPanDefine(RibbonTab m_RibTab_2ELEC)
            {
                string panName = "定义";
                // Main button for cable numbering; its command, icon and caption match the first
                // entry GetLstDefines builds, so both copies must be changed together.
                CRibbon btn = new CRibbon() 
                {
                    IcoName = "DB.ico",
                    Txt = "电缆\n编号",
                    Cmd = "DB_Cable"
                };
                // The definition group arrives as a one-element array, because each list slot of
                // AddPan takes an array of groups rather than a single list.
                var lstDown = GetLstDefines();
                // AddPan's arguments are the tab, the panel title, a plain button list with its
                // group array, and then three button/group-array pairs. This panel fills only the
                // first button pair and passes null everywhere else.
                AddPan(m_RibTab_2ELEC, panName, null, null, btn, lstDown, null, null, null, null);
            }
            /// <summary>
            /// Builds six definition entries: cable, optical cable and tail cable numbering,
            /// cable/optical type, equipment, and function loop. Every entry uses DB.ico and has
            /// its own DB_ command, and the entries are added in this order.
            /// </summary>
            private static List<CRibbon>[] GetLstDefines()
            {
                List<CRibbon> lstDefines = new List<CRibbon>();
                CRibbon cableNoRibbon = new CRibbon();
                cableNoRibbon.Cmd = "DB_Cable";
                cableNoRibbon.IcoName = "DB.ico";
                cableNoRibbon.Txt = "电缆\n编号";
                lstDefines.Add(cableNoRibbon);
                CRibbon opticalCableNoRibbon = new CRibbon();
                opticalCableNoRibbon.Cmd = "DB_OpticalCable";
                opticalCableNoRibbon.IcoName = "DB.ico";
                opticalCableNoRibbon.Txt = "光缆\n编号";
                lstDefines.Add(opticalCableNoRibbon);
                CRibbon shortOpticalCableNoRibbon = new CRibbon();
                shortOpticalCableNoRibbon.Cmd = "DB_ShortOpticalCable";
                shortOpticalCableNoRibbon.IcoName = "DB.ico";
                shortOpticalCableNoRibbon.Txt = "尾缆\n编号";
                lstDefines.Add(shortOpticalCableNoRibbon);
                CRibbon cableandOpticalType = new CRibbon();
                cableandOpticalType.Cmd = "DB_CableAndOpticalType";
                cableandOpticalType.IcoName = "DB.ico";
                cableandOpticalType.Txt = "电缆/光缆\n型号";
                lstDefines.Add(cableandOpticalType);
                CRibbon equipment = new CRibbon();
                equipment.Cmd = "DB_Equipment";
                equipment.IcoName = "DB.ico";
                equipment.Txt = "设备";
                lstDefines.Add(equipment);
                CRibbon funLoop = new CRibbon();
                funLoop.Cmd = "DB_FunLoop";
                funLoop.IcoName = "DB.ico";
                funLoop.Txt = "功能\n回路";
                lstDefines.Add(funLoop);
                // A single group goes into a one-element array; GetLstTer and GetLstWire are the
                // only helpers here that return two groups.
                return new List<CRibbon>[] 
                {
                    lstDefines
                };
            }
            /// <summary>
            /// 图纸升级
            /// </summary>
            private void AddPanUpgrade(RibbonTab m_RibTab_2ELEC)
            {
                string panName = "图纸升级";
                // Same command, icon and caption as the first entry of GetLstToNewVerDown, so this
                // button and that entry must change together.
                CRibbon btn = new CRibbon() 
                {
                    IcoName = "ToNewVer.ico",
                    Txt = "图纸\n升级",
                    Cmd = "ToNewVer"
                };
                var lstDown = GetLstToNewVerDown();
                // Like the definition panel, it fills only the first button pair with the upgrade
                // button and its group.
                AddPan(m_RibTab_2ELEC, panName, null, null, btn, lstDown, null, null, null, null);
            }
            /// <summary>
            /// Returns one group: single-drawing upgrade (ToNewVer), then batch upgrade
            /// (ToNewVers). The batch entry has its own icon file and a longer caption.
            /// </summary>
            private List<CRibbon>[] GetLstToNewVerDown()
            {
                List<CRibbon> lstDown = new List<CRibbon>();
                CRibbon btnToNewVer = new CRibbon()
                {
                    Cmd = "ToNewVer",
                    IcoName = "ToNewVer.ico",
                    Txt = "图纸\n升级"

                };
                lstDown.Add(btnToNewVer);
                CRibbon btnToNewVers = new CRibbon()
                {
                    Cmd = "ToNewVers",
                    IcoName = "ToNewVers.ico",
                    Txt = "批量图纸\n升级"
                };
                lstDown.Add(btnToNewVers);
                return new List<CRibbon>[] 
                {
                    lstDown
                };
            }
            /// <summary>
            /// 设备Pan
            /// </summary>
            /// <param name="m_RibTab_2ELEC">二次回路专业Tab</param>
            private static void AddPanEqu(RibbonTab m_RibTab_2ELEC)
            {
                string panName = "设备";
                CRibbon btn = new CRibbon() 
                {
                    IcoName = "InsertEqu.ico",
                    Txt = "插入\n设备",
                    Cmd = "InsertEqu"
                };
                // The insert-equipment button goes into the plain list instead of the
                // single-button slot. That puts this panel on AddPan's list pair, with all three
                // button pairs left null.
                List<CRibbon> lstEqu = new List<CRibbon>();
                lstEqu.Add(btn);
                var lstDown = GetLstEqu();
                AddPan(m_RibTab_2ELEC, panName, lstEqu, lstDown, null, null,null, null, null, null);
            }

            /// <summary>
            /// Returns one group of three equipment edits in this order: change shape, change size,
            /// and gather opposite-side equipment.
            /// </summary>
            private static List<CRibbon>[] GetLstEqu()
            {
                List<CRibbon> lstDown = new List<CRibbon>();
                // Written as RibbonBase.CRibbon. This is the same nested type that the other lines
                // reach as plain CRibbon, because this class inherits RibbonBase.
                CRibbon modifyEquShape = new RibbonBase.CRibbon()
                {
                    Cmd = "ModifyEquShape",
                    IcoName = "ModifyEquShape.ico",
                    Txt = "修改设备形状"
                };
                lstDown.Add(modifyEquShape);
                CRibbon changeEquSize = new CRibbon()
                {
                    Cmd = "ChangeEquSize",
                    IcoName = "ChangeEquSize.ico",
                    Txt = "改变设备大小"
                };
                lstDown.Add(changeEquSize);
                CRibbon general = new CRibbon()
                {
                    IcoName = "GeneralOtherEqu.ico",
                    Txt = "归纳对侧设备",
                    Cmd = "GeneralOtherEqu"
                };
                lstDown.Add(general);
                return new List<CRibbon>[] 
                {
                    lstDown
                };
            }
            /// <summary>
            /// 端子
            /// </summary>
            /// <param name="m_RibTab_2ELEC">二次回路专业Tab</param>
            private static void AddPanTer(RibbonTab m_RibTab_2ELEC)
            {
                string panName = "端子";
                // Insert-terminal button; it repeats the first entry of GetLstTerDataDown and is
                // paired with that group below.
                CRibbon btn = new CRibbon()
                {
                    IcoName = "InsertTer.ico",
                    Txt = "插入\n端子",
                    Cmd = "InsertTer"
                };
                var lstDown = GetLstTer();
                List<CRibbon> lstSmallIcoBtns = new List<CRibbon>();
                // Replace-vendor-terminal button, the only member of the plain list this panel
                // passes.
                CRibbon reFacTerBtn = new CRibbon()
                {
                    IcoName = "ReFacTer.ico",
                    Txt = "替换\n厂家端子",
                    Cmd = "ReFacTer"
                };
                lstSmallIcoBtns.Add(reFacTerBtn);
                var lstTerDataDown = GetLstTerDataDown();
                // Hide-header button; its three fields equal the first entry GetLstTerDown builds,
                // so the two copies must be kept identical.
                CRibbon hideTerHBtn = new CRibbon()
                {
                    Cmd = "HideTerH",
                    IcoName = "HideTerH.ico",
                    Txt = "隐藏排头"
                };
                var lstTerDowns = GetLstTerDown();
                // The terminal panel fills the most slots of any panel here. The
                // replace-vendor-terminal list is paired with the two-group array from GetLstTer,
                // and the insert-terminal button with the terminal-data group. The hide-header
                // button takes the third pair with the hide/show group, and the second pair is
                // null.
                AddPan(m_RibTab_2ELEC, panName, lstSmallIcoBtns, lstDown, btn, lstTerDataDown, null, null, hideTerHBtn, lstTerDowns);
            }

            /// <summary>
            /// One group: insert terminal, insert optical port, then virtual terminal information.
            /// </summary>
            private static List<CRibbon>[] GetLstTerDataDown()
            {
                List<CRibbon> termDataDown = new List<CRibbon>();
                CRibbon insertTerBtn = new CRibbon()
                {
                    Cmd = "InsertTer",
                    IcoName = "InsertTer.ico",
                    Txt = "插入\n端子"
                };
                termDataDown.Add(insertTerBtn);
                CRibbon insertOptBtn = new CRibbon()
                {
                    Cmd = "InsertOpt",
                    IcoName = "InsertOpt.ico",
                    Txt = "插入\n光口"
                };
                termDataDown.Add(insertOptBtn);
                CRibbon vTerBtn = new CRibbon()
                {
                    Cmd = "VirTer",
                    IcoName = "VirTer.ico",
                    Txt = "虚端子\n信息"
                };
                termDataDown.Add(vTerBtn);
                return new List<CRibbon>[] 
                {
                    termDataDown
                };
            }
            /// <summary>
            /// One group of two: hide the terminal-row header, then show it.
            /// </summary>
            private static List<CRibbon>[] GetLstTerDown()
            {
               List<CRibbon> termDown = new List<CRibbon>();
               CRibbon hideTerHBtn = new CRibbon()
               {
                   Cmd = "HideTerH",
                   IcoName = "HideTerH.ico",
                   Txt = "隐藏排头"
               };
               termDown.Add(hideTerHBtn);
               CRibbon showTerHBtn = new CRibbon()
               {
                   Cmd = "ShowTerH",
                   IcoName = "ShowTerH.ico",
                   Txt = "显示排头"
               };
               termDown.Add(showTerHBtn);
             return new List<CRibbon>[] 
                {
                    termDown
                };
            }
            /// <summary>
            /// Returns two groups. The first holds terminal interconnect, grounding and navigation;
            /// the second holds trimming (VTR) and snapping (XF).
            /// </summary>
            private static List<CRibbon>[] GetLstTer()
            {
                List<CRibbon> lstDown = new List<CRibbon>();
                CRibbon siTer = new CRibbon()
                {
                    Cmd = "SITer",
                    IcoName = "SITer.ico",
                    Txt = "端子互联"
                };
                lstDown.Add(siTer);
                CRibbon terGround = new CRibbon()
                {
                    Cmd = "TerGround",
                    IcoName = "TerGround.ico",
                    Txt = "端子接地"
                };
                lstDown.Add(terGround);
               CRibbon terNavigate = new CRibbon()
               {
                   Cmd = "TerNavigate",
                   IcoName = "TerNavigate.ico",
                   Txt = "端子导航"
               };
               lstDown.Add(terNavigate);
               // This local list is separate from the one of the same name in AddPanTer; it
               // becomes index 1 of the returned array.
               List<CRibbon> lstSmallIcoBtns = new List<CRibbon>();
               CRibbon vtrBtn = new CRibbon()
               {
                   Cmd = "VTR",
                   IcoName = "VTR.ico",
                   Txt = "端子修剪"
               };
               lstSmallIcoBtns.Add(vtrBtn);
               CRibbon xfBtn = new CRibbon()
               {
                   Cmd = "XF",
                   IcoName = "XF.ico",
                   Txt = "端子吸附"
               };
               lstSmallIcoBtns.Add(xfBtn);
                // Group order matters to the caller: index 0 is the interconnect/ground/navigate
                // group and index 1 is the trim/snap group.
                return new List<CRibbon>[] 
                {
                    lstDown,
                    lstSmallIcoBtns
                };
            }
            /// <summary>
            /// 芯线
            /// </summary>
            /// <param name="m_RibTab_2ELEC">二次回路专业Tab</param>
            private static void AddPanWire(RibbonTab m_RibTab_2ELEC)
            {
                string panName = "芯线";
                CRibbon btn = new CRibbon()
                {
                    IcoName = "InsertWire.ico",
                    Txt = "插入\n芯线",
                    Cmd = "InsertWire"
                };
                // Same layout as the equipment panel: one button in the plain list plus a group
                // array, with every button pair null.
                List<CRibbon> lstInsertWire = new List<CRibbon>();
                lstInsertWire.Add(btn);
                var lstDown = GetLstWire();
                AddPan(m_RibTab_2ELEC, panName, lstInsertWire, lstDown, null, null, null, null, null, null);
            }
            /// <summary>
            /// Returns two groups. The first holds align wires, gather wires and smart interlock;
            /// the second holds interlock schematic wiring, interlock equipment wiring and terminal
            /// box wiring.
            /// </summary>
            private static List<CRibbon>[] GetLstWire()
            {
                List<CRibbon> lstModis = new List<CRibbon>();
                CRibbon changeWireLBtn = new CRibbon()
                {
                    Cmd = "ChangeWireL",
                    IcoName = "ChangeWireL.ico",
                    Txt = "对齐芯线"
                };
                lstModis.Add(changeWireLBtn);
                CRibbon generalWireBtn = new CRibbon()
                {
                    Cmd = "GeneralWire",
                    IcoName = "GeneralWire.ico",
                    Txt = "归纳芯线"
                };
                lstModis.Add(generalWireBtn);
                CRibbon inteAssoLockBtn = new CRibbon()
                {
                    Cmd = "InteAssoLock",
                    IcoName = "InteAssoLock.ico",
                    Txt = "智能闭锁"
                };
                lstModis.Add(inteAssoLockBtn);
                // Second group; it lands at index 1 of the returned array after the editing group.
                List<CRibbon> lstWires = new List<CRibbon>();
                CRibbon assoLockLineBtn = new CRibbon()
                {
                    Cmd = "AssoLockLine",
                    IcoName = "AssoLockLine.ico",
                    Txt = "闭锁原理连线"
                };
                lstWires.Add(assoLockLineBtn);
                CRibbon assoLockEquWireBtn = new CRibbon()
                {
                    Cmd = "AssoLockEquWire",
                    IcoName = "AssoLockEquWire.ico",
                    Txt = "闭锁设备接线"
                };
                lstWires.Add(assoLockEquWireBtn);
                CRibbon terBoxWireBtn = new CRibbon()
                {
                    Cmd = "TerBoxWire",
                    IcoName = "TerBoxWire.ico",
                    Txt = "端子箱接线"
                };
                lstWires.Add(terBoxWireBtn);
                return new List<CRibbon>[]
                {
                    lstModis,
                    lstWires
                };
            }
            /// <summary>
            /// 通用编辑
            /// </summary>
            /// <param name="m_RibTab_2ELEC">二次回路专业Tab</param>
            private static void AddPanCommonEdit(RibbonTab m_RibTab_2ELEC)
            {
                string panName = "通用编辑";
                CRibbon btn = new CRibbon()
                {
                    IcoName = "EA.ico",
                    Txt = "修改\n属性",
                    Cmd = "EA"
                };
                CRibbon btn2 = new CRibbon()
                {
                    IcoName = "EE.ico",
                    Txt = "删除\n对象",
                    Cmd = "EE"
                };
                CRibbon btn3 = new CRibbon()
                {
                    IcoName = "RS.ico",
                    Txt = "替换\n数据",
                    Cmd = "RS"
                };
                // Edit attributes, delete object and replace data go into the plain list in this
                // order. The move/copy/stretch group from GetLstEdit accompanies them in the next
                // slot.
                List<CRibbon> lstRibbonArea = new List<CRibbon>();
                lstRibbonArea.Add(btn);
                lstRibbonArea.Add(btn2);
                lstRibbonArea.Add(btn3);
                var lstDown = GetLstEdit();
                AddPan(m_RibTab_2ELEC, panName, lstRibbonArea, lstDown, null, null, null, null, null, null);
            }

            /// <summary>
            /// One group: move (VV), copy (VC) and stretch (STE).
            /// </summary>
            private static List<CRibbon>[] GetLstEdit()
            {
                List<CRibbon> lstDown = new List<CRibbon>();
                CRibbon vv = new CRibbon()
                {
                    Cmd = "VV",
                    IcoName = "VV.ico",
                    Txt = "移动"
                };
                lstDown.Add(vv);
                CRibbon vc = new CRibbon()
                {
                    Cmd = "VC",
                    IcoName = "VC.ico",
                    Txt = "复制"
                };
                lstDown.Add(vc);
                CRibbon ste = new CRibbon()
                {
                    Cmd = "STE",
                    IcoName = "STE.ico",
                    Txt = "拉伸"
                };
                lstDown.Add(ste);
                return new List<CRibbon>[]
                {
                    lstDown
                };
            }
            /// <summary>
            /// 数据提交链接
            /// </summary>
            /// <param name="m_RibTab_2ELEC">二次回路专业Tab</param>
            private static void AddPanComitCL(RibbonTab m_RibTab_2ELEC)
            {
                string panName = "数据提交链接";
                CRibbon btnCI = new CRibbon()
                {
                    IcoName = "CI.ico",
                    Txt = "检查\n提交",
                    Cmd = "CI"
                };
                var lstCis = GetLstCIs();
                CRibbon btnCL = new CRibbon()
                {
                    IcoName = "CL.ico",
                    Txt = "交叉\n链接",
                    Cmd = "CL"
                };
                var lstCls = GetLstCLs();
                // This is the only panel that fills the second button pair. Check-and-submit takes
                // the first pair with its group, cross-link takes the second, and the plain list
                // and third pair are null.
                AddPan(m_RibTab_2ELEC, panName, null, null, btnCI, lstCis, btnCL, lstCls, null, null);
            }

            /// <summary>
            /// One group: check and submit (CI), then check and submit a selection (SCI); the first
            /// entry mirrors btnCI.
            /// </summary>
            private static List<CRibbon>[] GetLstCIs()
            {
                List<CRibbon> lstDown = new List<CRibbon>();
                CRibbon ci = new CRibbon()
                {
                    Cmd = "CI",
                    IcoName = "CI.ico",
                    Txt = "检查\n提交"
                };
                lstDown.Add(ci);
                CRibbon sci = new CRibbon()
                {
                    Cmd = "SCI",
                    IcoName = "SCI.ico",
                    Txt = "选择\n检查提交"
                };
                lstDown.Add(sci);
                return new List<CRibbon>[]
                {
                    lstDown
                };
            }
            /// <summary>
            /// One group: cross link (CL), then cross link a selection (SCL); the first entry
            /// mirrors btnCL.
            /// </summary>
            private static List<CRibbon>[] GetLstCLs()
            {
                List<CRibbon> lstDown = new List<CRibbon>();
                CRibbon cl = new CRibbon()
                {
                    Cmd = "CL",
                    IcoName = "CL.ico",
                    Txt = "交叉\n链接"
                };
                lstDown.Add(cl);
                CRibbon scl = new CRibbon()
                {
                    Cmd = "SCL",
                    IcoName = "SCL.ico",
                    Txt = "选择\n交叉链接"
                };
                lstDown.Add(scl);
                return new List<CRibbon>[] 
                {
                    lstDown
                };
            }
            /// <summary>
            /// 成品
            /// </summary>
            /// <param name="m_RibTab_2ELEC">二次回路专业Tab</param>
            private static void AddPanFinish(RibbonTab m_RibTab_2ELEC)
            {
                CRibbon btn = new CRibbon()
                {
                    IcoName = "TerRow.ico",
                    Txt = "CAD\n端子排",
                    Cmd = "TerRow"
                };
                string panName = "成品";
                var lstFinish = GetLstFinish();
                var lstRiFinish = GetLstRiFinish();
                // The plain-list slot gets null while the group-array slot after it gets the
                // schedules group from GetLstFinish. The CAD terminal-row button is paired with
                // the seven-entry group from GetLstRiFinish.
                AddPan(m_RibTab_2ELEC, panName, null, lstFinish, btn, lstRiFinish, null, null, null, null);
            }

            /// <summary>
            /// One group of seven output commands, in this order: CAD terminal row, Excel terminal
            /// row, vendor terminal row with direct wiring, and terminal row update. After them
            /// come the cable wiring table, optical distribution frame and virtual terminal
            /// configuration table; the first entry mirrors the TerRow button.
            /// </summary>
            private static List<CRibbon>[] GetLstRiFinish()
            {
                List<CRibbon> lstRiFinish = new List<CRibbon>();
                CRibbon tr = new CRibbon()
                {
                    Cmd = "TerRow",
                    IcoName = "TerRow.ico",
                    Txt = "CAD\n端子排"
                };
                lstRiFinish.Add(tr);
                CRibbon etr = new CRibbon()
                {
                    Cmd = "ExcelTerRow",
                    IcoName = "ExcelTerRow.ico",
                    Txt = "Excel\n端子排"
                };
                lstRiFinish.Add(etr);
                CRibbon fa = new CRibbon()
                {
                    Cmd = "Fa",
                    IcoName = "fa.ico",
                    Txt = "厂家端子排\n直接接线"
                };
                lstRiFinish.Add(fa);
                CRibbon ut = new CRibbon()
                {
                    Cmd = "UpTer",
                    IcoName = "UpTer.ico",
                    Txt = "端子排\n更新"
                };
                lstRiFinish.Add(ut);
                CRibbon ct = new CRibbon()
                {
                    Cmd = "CableTable",
                    IcoName = "CableTable.ico",
                    Txt = "电缆\n接线表"
                };
                lstRiFinish.Add(ct);
                CRibbon odf = new CRibbon()
                {
                    Cmd = "OpticalDistrFrame",
                    IcoName = "OpticalDistrFrame.ico",
                    Txt = "光缆\n配线架"
                };
                lstRiFinish.Add(odf);
                CRibbon vTerConfigTable = new CRibbon()
                {
                    Cmd = "VirTerConfigTable",
                    IcoName = "VirTerConfigTable.ico",
                    Txt = "虚端子\n配置表"
                };
                lstRiFinish.Add(vTerConfigTable);
                return new List<CRibbon>[] 
                {
                    lstRiFinish
                };
            }
            /// <summary>
            /// One group of three schedules: cable, optical cable, then tail cable.
            /// </summary>
            private static List<CRibbon>[] GetLstFinish()
            {
                List<CRibbon> lstFinish = new List<CRibbon>();
                CRibbon cableList = new CRibbon()
                {
                    Cmd = "CableList",
                    IcoName = "CableList.ico",
                    Txt = "电缆清册"
                };
                lstFinish.Add(cableList);
                CRibbon optcableList = new CRibbon()
                {
                    Cmd = "OpticalCableList",
                    IcoName = "OpticalCableList.ico",
                    Txt = "光缆清册"
                };
                lstFinish.Add(optcableList);
                CRibbon tailcableList = new CRibbon()
                {
                    Cmd = "TailCableList",
                    IcoName = "TailCableList.ico",
                    Txt = "尾缆清册"
                };
                lstFinish.Add(tailcableList);
                return new List<CRibbon>[] 
                {
                    lstFinish
                };
            }
            private static void AddPanWindown(RibbonTab m_RibTab_2ELEC)
            {
                CRibbon btn = new CRibbon() 
                {
                    IcoName = "ShowPan.ico",
                    Txt = "显示面板",
                    Cmd = "ShowPan"
                };
                string panName = "窗口";
                List<CRibbon> lstBtn = new List<CRibbon>();
                lstBtn.Add(btn);
                var lstWindow = GetLstWindow();
                AddPan(m_RibTab_2ELEC, panName, lstBtn, lstWindow, null, null, null, null, null, null);
            }
            private static List<CRibbon>[] GetLstWindow()
            {
                return null;
            }
            private static void AddPanHelp(RibbonTab m_RibTab_2ELEC)
            {
                CRibbon btn = new CRibbon()
                {
                    IcoName = "VHelp.ico",
                    Txt = "帮助\n文档",
                    Cmd = "VHelp"
                };
                string panName = "帮助";
                var lstHelps = GetLstHelp();
                // The help button takes the first button pair with the help group, whose first
                // entry repeats this button.
                AddPan(m_RibTab_2ELEC, panName, null, null, btn, lstHelps, null, null, null, null);
            }

            /// <summary>
            /// One group of five, in this order: help document, demo video, check for updates,
            /// software license, and about.
            /// </summary>
            private static List<CRibbon>[] GetLstHelp()
            {
                List<CRibbon> lstDown = new List<CRibbon>();
                CRibbon qVHelp = new CRibbon()
                {
                    Cmd = "VHelp",
                    IcoName = "VHelp.ico",
                    Txt = "帮助\n文档"
                };
                lstDown.Add(qVHelp);
                CRibbon qVQvd = new CRibbon()
                {
                    Cmd = "VQvd",
                    IcoName = "VQvd.ico",
                    Txt = "演示\n视频"
                };
                lstDown.Add(qVQvd);
                CRibbon qVUpdate = new CRibbon()
                {
                    Cmd = "VUpdate",
                    IcoName = "VUpdate.ico",
                    Txt = "检查\n更新"
                };
                lstDown.Add(qVUpdate);
                CRibbon qVRole = new CRibbon()
                {
                    Cmd = "VRole",
                    IcoName = "VRole.ico",
                    Txt = "软件\n授权"
                };
                lstDown.Add(qVRole);
                CRibbon qVABlout = new CRibbon()
                {
                    Cmd = "VABlout",
                    IcoName = "VABlout.ico",
                    Txt = "关于\nED"
                };
                lstDown.Add(qVABlout);
                return new List<CRibbon>[] 
                {
                    lstDown
                };
            }
        }
    }
}
