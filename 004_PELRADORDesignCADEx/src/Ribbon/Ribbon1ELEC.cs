/*
 * Builds the electrical design ribbon tab out of panels, each described by CRibbon records that
 * hold an icon file name, a label and the command string a click sends to AutoCAD. BindRibTab is
 * the entry point: it calls one panel builder per panel, and each builder hands its records to
 * AddPan in RibbonBase, which appends a finished panel to the tab. The drawing panel is four
 * columns of three small insert buttons. The seven panels after it each hold one large button.
 * AddPanCommonEdit and GetLstEdit describe a further edit panel: three large buttons followed by
 * four columns of small buttons.
 */
using System.Collections.Generic;
using Autodesk.Windows;
using Autodesk.AutoCAD.Ribbon;

namespace PELRADOR.Design.CADEx.Ribbon
{
    /// <summary>
    /// Holds only panel descriptions; building buttons, loading icons and dispatching commands all
    /// come from RibbonBase.
    /// </summary>
    public class Ribbon1ELEC : RibbonBase
    {
        /// <summary>
        /// AddPan appends to the tab's Panels collection, so the order of these calls is the
        /// left-to-right order of the panels. Calling this again on the same tab appends eight more
        /// new panels instead of replacing the existing ones.
        /// </summary>
        internal void BindRibTab(RibbonTab m_RibTab_1ELEC)
        {
            AddPanDrawDwg(m_RibTab_1ELEC);
            AddPan1ELEC1(m_RibTab_1ELEC);
            AddPan1ELEC2(m_RibTab_1ELEC);
            AddPan1ELEC3(m_RibTab_1ELEC);
            AddPan1ELEC4(m_RibTab_1ELEC);
            AddPan1ELEC5(m_RibTab_1ELEC);
            AddPan1ELEC6(m_RibTab_1ELEC);
            AddPan1ELEC7(m_RibTab_1ELEC);
        }

        /// <summary>
        /// Only the small-button array is passed, so this panel gets no large buttons and no
        /// drop-downs.
        /// </summary>
        private static void AddPanDrawDwg(RibbonTab m_RibTab_1ELEC)
        {
            string title = "绘图";
            List<CRibbon>[] lstRis =GetLstDrawDwg();
            AddPan(m_RibTab_1ELEC, title, null, lstRis, null, null, null, null, null, null);
        }

        /// <summary>
        /// Returns four lists, and AddButtonSmall turns each list into its own column. Within a
        /// list the order is top to bottom, so the first column reads INSERTCB, INSERTDS, INSERTES.
        /// Moving a record between lists moves the button to another column.
        /// </summary>
        private static List<CRibbon>[] GetLstDrawDwg()
        {
            // First column of the drawing panel.
            List<CRibbon> lstUpDown = new List<CRibbon>();
            CRibbon dataDown = new CRibbon();
            dataDown.Cmd = "INSERTCB";
            dataDown.IcoName = "INSERTCB.ico";
            dataDown.Txt = "断路器";
            lstUpDown.Add(dataDown);

            CRibbon dataDown2 = new CRibbon();
            dataDown2.Cmd = "INSERTDS";
            dataDown2.IcoName = "INSERTDS.ico";
            dataDown2.Txt = "隔离开关";
            lstUpDown.Add(dataDown2);

            CRibbon dataDown3 = new CRibbon();
            dataDown3.Cmd = "INSERTES";
            dataDown3.IcoName = "INSERTES.ico";
            dataDown3.Txt = "接地刀闸";
            lstUpDown.Add(dataDown3);

            // Second column.
            List<CRibbon> lstUpRow = new List<CRibbon>();

            CRibbon ribButton = new CRibbon();
            ribButton.Cmd = "INSERTTA";
            ribButton.IcoName = "INSERTTA.ico";
            ribButton.Txt = "电流互感器";
            lstUpRow.Add(ribButton);

            CRibbon ribButton1 = new CRibbon();
            ribButton1.Cmd = "INSERTCVT";
            ribButton1.IcoName = "INSERTCVT.ico";
            ribButton1.Txt = "电压互感器";
            lstUpRow.Add(ribButton1);

            CRibbon ribButton2 = new CRibbon();
            ribButton2.Cmd = "INSERTB";
            ribButton2.IcoName = "INSERTB.ico";
            ribButton2.Txt = "主变";
            lstUpRow.Add(ribButton2);

            // Third column.
            List<CRibbon> lstDownRow = new List<CRibbon>();
            CRibbon ribButton22 = new CRibbon();
            ribButton22.Cmd = "INSERTCAPACITOR";
            ribButton22.IcoName = "INSERTCAPACITOR.ico";
            ribButton22.Txt = "电容器";
            lstDownRow.Add(ribButton22);

            CRibbon ribButton21 = new CRibbon();
            ribButton21.Cmd = "INSERTREACTOR";
            ribButton21.IcoName = "INSERTREACTOR.ico";
            ribButton21.Txt = "电抗器";
            lstDownRow.Add(ribButton21);

            CRibbon ribButton11 = new CRibbon();
            ribButton11.Cmd = "INSERTZB";
            ribButton11.IcoName = "INSERTZB.ico";
            ribButton11.Txt = "站用变";
            lstDownRow.Add(ribButton11);

            // Fourth column; it ends with the connection-point command INSERTPOINT.
            List<CRibbon> lstDownRow3 = new List<CRibbon>();
            CRibbon ribButton32 = new CRibbon();
            ribButton32.Cmd = "INSERTBAR";
            ribButton32.IcoName = "INSERTBAR.ico";
            ribButton32.Txt = "母线";
            lstDownRow3.Add(ribButton32);

            CRibbon ribButton31 = new CRibbon();
            ribButton31.Cmd = "INSERTCABLE";
            ribButton31.IcoName = "INSERTCABLE.ico";
            ribButton31.Txt = "电缆线";
            lstDownRow3.Add(ribButton31);

            CRibbon ribButton42 = new CRibbon();
            ribButton42.Cmd = "INSERTPOINT";
            ribButton42.IcoName = "INSERTPOINT.ico";
            ribButton42.Txt = "连接点";
            lstDownRow3.Add(ribButton42);

            // The array order is the column order. An extra list here would add a fifth column
            // with no other change needed.
            List<CRibbon>[] lstRis = new List<CRibbon>[4] { lstUpDown, lstUpRow, lstDownRow, lstDownRow3 };

            return lstRis;
        }
        /// <summary>
        /// AddPan always places large buttons before small-button columns, so these three large
        /// buttons sit to the left of the four GetLstEdit columns whatever the argument order.
        /// </summary>
        private static void AddPanCommonEdit(RibbonTab m_RibTab_2ELEC)
        {
            string title = "通用编辑";
            CRibbon objRibLarge1 = new CRibbon();
            objRibLarge1.IcoName = "EA.ico";
            // The embedded newline splits the label over two lines under the large icon.
            objRibLarge1.Txt = "修改\n属性";
            objRibLarge1.Cmd = "EA";

            CRibbon objRibLarge2 = new CRibbon();
            objRibLarge2.IcoName = "EE.ico";
            objRibLarge2.Txt = "删除\n对象";
            objRibLarge2.Cmd = "EE";

            CRibbon objRibLarge3 = new CRibbon();
            objRibLarge3.IcoName = "RS.ico";
            objRibLarge3.Txt = "替换\n数据";
            objRibLarge3.Cmd = "RS";

            List<CRibbon> lstRibLarge = new List<CRibbon>();
            lstRibLarge.Add(objRibLarge1);
            lstRibLarge.Add(objRibLarge2);
            lstRibLarge.Add(objRibLarge3);

            // Same four-by-three shape as GetLstDrawDwg: each inner list becomes one column of
            // three small buttons.
            List<CRibbon>[] lstRis = GetLstEdit();

            AddPan(m_RibTab_2ELEC, title, lstRibLarge, lstRis, null, null, null, null, null, null);
        }

        /// <summary>
        /// Builds move/copy/stretch, rotate/scale/mirror, trim/extend/cloud and three attribute
        /// commands as four columns, in that order.
        /// </summary>
        private static List<CRibbon>[] GetLstEdit()
        {
            List<CRibbon> lstUpDown = new List<CRibbon>();
            CRibbon dataDown = new CRibbon();
            dataDown.Cmd = "VV";
            dataDown.IcoName = "VV.ico";
            dataDown.Txt = "移动";
            lstUpDown.Add(dataDown);

            CRibbon dataDown2 = new CRibbon();
            dataDown2.Cmd = "VC";
            dataDown2.IcoName = "VC.ico";
            dataDown2.Txt = "复制";
            lstUpDown.Add(dataDown2);

            CRibbon dataDown3 = new CRibbon();
            dataDown3.Cmd = "STE";
            dataDown3.IcoName = "STE.ico";
            dataDown3.Txt = "拉伸";
            lstUpDown.Add(dataDown3);

            List<CRibbon> lstUpRow = new List<CRibbon>();

            CRibbon ribButton = new CRibbon();
            ribButton.Cmd = "VRA";
            ribButton.IcoName = "VRA.ico";
            ribButton.Txt = "旋转";
            lstUpRow.Add(ribButton);

            CRibbon ribButton1 = new CRibbon();
            ribButton1.Cmd = "VSCC";
            ribButton1.IcoName = "VSCC.ico";
            ribButton1.Txt = "缩放";
            lstUpRow.Add(ribButton1);

            CRibbon ribButton2 = new CRibbon();
            ribButton2.Cmd = "VRR";
            ribButton2.IcoName = "VRR.ico";
            ribButton2.Txt = "镜像";
            lstUpRow.Add(ribButton2);

            List<CRibbon> lstDownRow = new List<CRibbon>();

            CRibbon ribButton31 = new CRibbon();
            ribButton31.Cmd = "VTR";
            ribButton31.IcoName = "VTR.ico";
            ribButton31.Txt = "修剪";
            lstDownRow.Add(ribButton31);

            CRibbon ribButton21 = new CRibbon();
            ribButton21.Cmd = "VEX";
            ribButton21.IcoName = "VEX.ico";
            ribButton21.Txt = "延伸";
            lstDownRow.Add(ribButton21);

            CRibbon ribButton11 = new CRibbon();
            ribButton11.Cmd = "DRC";
            ribButton11.IcoName = "DRC.ico";
            ribButton11.Txt = "云线";
            lstDownRow.Add(ribButton11);

            List<CRibbon> lstDownRow3 = new List<CRibbon>();

            CRibbon ribBtnDown2 = new CRibbon();
            ribBtnDown2.Cmd = "AS";
            ribBtnDown2.IcoName = "AS.ico";
            ribBtnDown2.Txt = "隐显属性";
            lstDownRow3.Add(ribBtnDown2);

            CRibbon ribButton32 = new CRibbon();
            ribButton32.Cmd = "RRA";
            ribButton32.IcoName = "RRA.ico";
            ribButton32.Txt = "压缩属性";
            lstDownRow3.Add(ribButton32);

            CRibbon ribButton33 = new CRibbon();
            ribButton33.Cmd = "ATXT";
            ribButton33.IcoName = "ATXT.ico";
            ribButton33.Txt = "属性转文字";
            lstDownRow3.Add(ribButton33);

            List<CRibbon>[] lstRis = new List<CRibbon>[4] { lstUpDown, lstUpRow, lstDownRow, lstDownRow3 };

            return lstRis;
        }

        /// <summary>
        /// This builder and the six after it share one pattern: a panel title, one large button
        /// with the shared comp.ico, and an AddPan call with every other argument null.
        /// </summary>
        private void AddPan1ELEC1(RibbonTab m_RibTab_1ELEC)
        {
            string title = "统计设备";
            CRibbon objRibLarge1 = new CRibbon();
            objRibLarge1.IcoName = "comp.ico";
            objRibLarge1.Txt = "统计\n设备";
            // "EA" is also the command of the first large button in AddPanCommonEdit, so both
            // buttons send the same string to the command line.
            objRibLarge1.Cmd = "EA";
            
            List<CRibbon> lstRibLarge = new List<CRibbon>();
            lstRibLarge.Add(objRibLarge1);

            AddPan(m_RibTab_1ELEC, title, lstRibLarge, null,null, null, null, null, null, null);
        }
        /// <summary>
        /// Sends ZEE when clicked.
        /// </summary>
        private void AddPan1ELEC2(RibbonTab m_RibTab_1ELEC)
        {
            string title = "导线张力计算";
            CRibbon objRibLarge1 = new CRibbon();
            objRibLarge1.IcoName = "comp.ico";
            objRibLarge1.Txt = "导线张力\n计算";
            objRibLarge1.Cmd = "ZEE";

            List<CRibbon> lstRibLarge = new List<CRibbon>();
            lstRibLarge.Add(objRibLarge1);

            AddPan(m_RibTab_1ELEC, title, lstRibLarge, null, null, null, null, null, null, null);
        }
        /// <summary>
        /// Cmd decides what a click runs; the label and icon do not.
        /// </summary>
        private void AddPan1ELEC3(RibbonTab m_RibTab_1ELEC)
        {
            string title = "导体选择计算";
            CRibbon objRibLarge1 = new CRibbon();
            objRibLarge1.IcoName = "comp.ico";
            objRibLarge1.Txt = "导体选择\n计算";
            // The panels built by AddPan1ELEC3 to AddPan1ELEC6 all use "RS", the same command as
            // the third large edit button, so all of them start the same AutoCAD command.
            objRibLarge1.Cmd = "RS";

            List<CRibbon> lstRibLarge = new List<CRibbon>();
            lstRibLarge.Add(objRibLarge1);

            AddPan(m_RibTab_1ELEC, title, lstRibLarge, null, null, null, null, null, null, null);
        }
        /// <summary>
        /// Same shape as the panel before; only the title and label differ.
        /// </summary>
        private void AddPan1ELEC4(RibbonTab m_RibTab_1ELEC)
        {
            string title = "金具选择";
            CRibbon objRibLarge1 = new CRibbon();
            objRibLarge1.IcoName = "comp.ico";
            objRibLarge1.Txt = "金具\n选择";
            objRibLarge1.Cmd = "RS";

            List<CRibbon> lstRibLarge = new List<CRibbon>();
            lstRibLarge.Add(objRibLarge1);

            AddPan(m_RibTab_1ELEC, title, lstRibLarge, null, null, null, null, null, null, null);
        }
        /// <summary>
        /// Another single-button panel with command RS.
        /// </summary>
        private void AddPan1ELEC5(RibbonTab m_RibTab_1ELEC)
        {
            string title = "防雷计算";
            CRibbon objRibLarge1 = new CRibbon();
            objRibLarge1.IcoName = "comp.ico";
            objRibLarge1.Txt = "防雷\n计算";
            objRibLarge1.Cmd = "RS";

            List<CRibbon> lstRibLarge = new List<CRibbon>();
            lstRibLarge.Add(objRibLarge1);

            AddPan(m_RibTab_1ELEC, title, lstRibLarge, null, null, null, null, null, null, null);
        }
        /// <summary>
        /// Last of the four panels that send RS.
        /// </summary>
        private void AddPan1ELEC6(RibbonTab m_RibTab_1ELEC)
        {
            string title = "电气距离校验";
            CRibbon objRibLarge1 = new CRibbon();
            objRibLarge1.IcoName = "comp.ico";
            objRibLarge1.Txt = "电气距离\n校验";
            objRibLarge1.Cmd = "RS";

            List<CRibbon> lstRibLarge = new List<CRibbon>();
            lstRibLarge.Add(objRibLarge1);

            AddPan(m_RibTab_1ELEC, title, lstRibLarge, null, null, null, null, null, null, null);
        }
        /// <summary>
        /// Added last in BindRibTab, so this is the rightmost panel; its button sends DRX.
        /// </summary>
        private void AddPan1ELEC7(RibbonTab m_RibTab_1ELEC)
        {
            string title = "绘制悬链线";
            CRibbon objRibLarge1 = new CRibbon();
            objRibLarge1.IcoName = "comp.ico";
            objRibLarge1.Txt = "悬链线\n绘制";
            objRibLarge1.Cmd = "DRX";

            List<CRibbon> lstRibLarge = new List<CRibbon>();
            lstRibLarge.Add(objRibLarge1);


            AddPan(m_RibTab_1ELEC, title, lstRibLarge, null, null, null, null, null, null, null);
        }
    }
}
