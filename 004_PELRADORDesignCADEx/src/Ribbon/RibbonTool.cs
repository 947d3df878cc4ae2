/*
 * Fills a ribbon tab with the tool panels. BindRibTab calls one builder per panel, and each
 * builder creates CRibbon entries that hold a command name, an icon file name and a label, then
 * passes them to the inherited AddPan. Panels take two shapes. Simple panels pass a List<CRibbon>
 * of buttons as AddPan's third argument. The help, cloud-line and data panels instead pass a lead
 * CRibbon plus a one-element array of lists from a GetLst method, in the fifth and sixth arguments
 * (the data panel also uses the seventh and eighth). The builders share no state, and every call
 * creates fresh objects.
 */
#region 加载命名空间

using System.Collections.Generic;
using Autodesk.Windows;

#endregion 加载命名空间

namespace PELRADOR.Design.CADEx.Ribbon
{
    /// <summary>
    /// 工具模块
    /// </summary>
    public class RibbonTool : RibbonBase
    {
        /// <summary>
        /// The tab passed in goes unchanged to every builder, and each builder makes exactly one
        /// AddPan call, so the order of these calls is the order of the AddPan calls.
        /// </summary>
        internal void BindRibTab(RibbonTab m_RibTab_Tool)
        {
            //图块
            AddPanBlockStr(m_RibTab_Tool);

            //属性字符串及字体
            AddPanAttText(m_RibTab_Tool);

            //标识数据
            AddPanData(m_RibTab_Tool);

            //绘制云线
            AddPanCloudLine(m_RibTab_Tool);

            //选择集选择
            AddPanSSet(m_RibTab_Tool);

            //打印拆分标记
            AddPanSplitLog(m_RibTab_Tool);

            //批量打印
            AddPanBprs(m_RibTab_Tool);

            //图纸合并与拆分
            AddPanDwgOpe(m_RibTab_Tool);

            //CAD与EXCEL的转换
            AddPanExcelCADTrans(m_RibTab_Tool);

            //帮助
            AddPanHelp(m_RibTab_Tool);
        }

        /// <summary>
        /// This builder is static, unlike most of the others, so AddPan must be callable without an
        /// instance. Its lead entry repeats the command, icon and label of the first entry in
        /// GetLstHelp's list.
        /// </summary>
        private static void AddPanHelp(RibbonTab m_RibTab_2ELEC)
        {
            var crib1 = new CRibbon();
            string ownerTitlePan = "帮助";
            crib1.IcoName = "VHelp.ico";
            crib1.Txt = "帮助\n文档";
            crib1.Cmd = "VHelp";

            var libLstOwner = GetLstHelp();
            // The lead entry goes in the fifth argument and the help list array in the sixth,
            // while the button-list slots stay null.
            AddPan(m_RibTab_2ELEC, ownerTitlePan, null, null, crib1, libLstOwner, null, null,null,null);
        }

        /// <summary>
        /// Returns an array with exactly one list of five entries: help document, demo video,
        /// update check, licence, and VABlout. Each icon file is named after its command plus
        /// ".ico", for example VUpdate and VUpdate.ico.
        /// </summary>
        private static List<CRibbon>[] GetLstHelp()
        {
            var lst1 = new List<CRibbon>();
            var crib1 = new CRibbon();
            crib1.Cmd = "VHelp";
            crib1.IcoName = "VHelp.ico";
            crib1.Txt = "帮助\n文档";
            lst1.Add(crib1);

            var crib2 = new CRibbon();
            crib2.Cmd = "VQvd";
            crib2.IcoName = "VQvd.ico";
            crib2.Txt = "演示\n视频";
            lst1.Add(crib2);

            var crib3 = new CRibbon();
            crib3.Cmd = "VUpdate";
            crib3.IcoName = "VUpdate.ico";
            crib3.Txt = "检查\n更新";
            lst1.Add(crib3);

            var crib4 = new CRibbon();
            crib4.Cmd = "VRole";
            crib4.IcoName = "VRole.ico";
            crib4.Txt = "软件\n授权";
            lst1.Add(crib4);

            var crib5 = new CRibbon();
            crib5.Cmd = "VABlout";
            crib5.IcoName = "VABlout.ico";
            crib5.Txt = "关于\nED";
            lst1.Add(crib5);

            return new List<CRibbon>[] { lst1 };
        }

        /// <summary>
        /// This is a single-button panel with one entry (SSET) in the button list, and every other
        /// AddPan slot is null.
        /// </summary>
        private void AddPanSSet(RibbonTab m_RibTab_Tool)
        {
            var ownerTitlePan = "选择集选择";
            var crib1 = new CRibbon();
            crib1.IcoName = "SSET.ico";
            crib1.Txt = "选择集\n选择";
            crib1.Cmd = "SSET";
            var lstBins = new List<CRibbon>();
            lstBins.Add(crib1);
            AddPan(m_RibTab_Tool, ownerTitlePan, lstBins, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// It has the same single-button shape as AddPanSSet, for command SPLT.
        /// </summary>
        private void AddPanSplitLog(RibbonTab m_RibTab_Tool)
        {
            var ownerTitlePan = "打印拆分标记";
            var crib1 = new CRibbon();
            crib1.IcoName = "SPLT.ico";
            crib1.Txt = "打印拆分\n标记";
            crib1.Cmd = "SPLT";
            var lstBins = new List<CRibbon>();
            lstBins.Add(crib1);
            AddPan(m_RibTab_Tool, ownerTitlePan, lstBins, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// This is a two-button panel, and SPLITDWG is added before JOINDWG, which fixes their
        /// order in the list.
        /// </summary>
        private void AddPanDwgOpe(RibbonTab m_RibTab_Tool)
        {
            var ownerTitlePan = "图纸合并与拆分";
            var crib1 = new CRibbon();
            crib1.IcoName = "SPLITDWG.ico";
            crib1.Txt = "图纸\n拆分";
            crib1.Cmd = "SPLITDWG";

            var crib2 = new CRibbon();
            crib2.IcoName = "JOINDWG.ico";
            crib2.Txt = "图纸\n合并";
            crib2.Cmd = "JOINDWG";

            var lstBins = new List<CRibbon>();
            lstBins.Add(crib1);
            lstBins.Add(crib2);
            AddPan(m_RibTab_Tool, ownerTitlePan, lstBins, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// This is the only panel that fills two lead/list pairs: XD with the extended-data list in
        /// arguments five and six, and EXD with the extended-record list in arguments seven and
        /// eight. Each lead entry equals the first entry of its list.
        /// </summary>
        private void AddPanData(RibbonTab m_RibTab_Tool)
        {
            var ownerTitlePan = "标识数据";
            var crib1 = new CRibbon();
            crib1.Cmd = "XD";
            crib1.IcoName = "XD.ico";
            crib1.Txt = "扩展数据\n查看";

            var crib2 = new CRibbon();
            crib2.Cmd = "EXD";
            crib2.IcoName = "EXD.ico";
            crib2.Txt = "扩展记录\n查看";

            var libLstXD = GetLstXData();
            var libLstEXD = GetLstEXData();

            AddPan(m_RibTab_Tool, ownerTitlePan, null, null, crib1, libLstXD, crib2, libLstEXD, null, null);
        }

        /// <summary>
        /// Builds one list of three entries in view, add and clear order (XD, AXD, CDA) and wraps
        /// it in a one-element array.
        /// </summary>
        private static List<CRibbon>[] GetLstXData()
        {
            var crib1 = new CRibbon();
            crib1.Cmd = "XD";
            crib1.IcoName = "XD.ico";
            crib1.Txt = "扩展数据\n查看";

            var crib2 = new CRibbon();
            crib2.Cmd = "AXD";
            crib2.IcoName = "AXD.ico";
            crib2.Txt = "扩展数据\n添加";

            var crib3 = new CRibbon();
            crib3.Cmd = "CDA";
            crib3.IcoName = "CDA.ico";
            crib3.Txt = "扩展数据\n清除";

            var lst1 = new List<CRibbon>();
            lst1.Add(crib1);
            lst1.Add(crib2);
            lst1.Add(crib3);

            return new List<CRibbon>[] { lst1 };
        }

        /// <summary>
        /// Mirrors GetLstXData for extended records, with the entries EXD, AEXD and CEDA in the
        /// same view, add, clear order.
        /// </summary>
        private static List<CRibbon>[] GetLstEXData()
        {
            var crib1 = new CRibbon();
            crib1.Cmd = "EXD";
            crib1.IcoName = "EXD.ico";
            crib1.Txt = "扩展记录\n查看";

            var crib2 = new CRibbon();
            crib2.Cmd = "AEXD";
            crib2.IcoName = "AEXD.ico";
            crib2.Txt = "扩展记录\n添加";

            var crib3 = new CRibbon();
            crib3.Cmd = "CEDA";
            crib3.IcoName = "CEDA.ico";
            crib3.Txt = "扩展记录\n清除";

            var lst1 = new List<CRibbon>();
            lst1.Add(crib1);
            lst1.Add(crib2);
            lst1.Add(crib3);

            return new List<CRibbon>[] { lst1 };
        }

        /// <summary>
        /// Builds three buttons in the order STE, VCB, EC. The STE icon carries an L prefix
        /// (LSTE.ico), so icon names do not always match command names.
        /// </summary>
        private void AddPanBlockStr(RibbonTab m_RibTab_Tool)
        {
            var ownerTitlePan = "图块拉伸";
            var crib1 = new CRibbon();
            crib1.IcoName = "LSTE.ico";
            crib1.Txt = "图块\n拉伸";
            crib1.Cmd = "STE";

            var crib2 = new CRibbon();
            crib2.IcoName = "VCB.ico";
            crib2.Txt = "图块\n制作";
            crib2.Cmd = "VCB";

            var crib3 = new CRibbon();
            crib3.IcoName = "EC.ico";
            crib3.Txt = "改变\n颜色";
            crib3.Cmd = "EC";

            var lstBins = new List<CRibbon>();
            lstBins.Add(crib1);
            lstBins.Add(crib2);
            lstBins.Add(crib3);

            AddPan(m_RibTab_Tool, ownerTitlePan, lstBins, null, null, null, null,null,null,null);
        }

        //EXCEL转换
        private void AddPanExcelCADTrans(RibbonTab m_RibTab_Tool)
        {
            var ownerTitlePan = "EXCEL转换";
            var crib1 = new CRibbon();
            crib1.IcoName = "TT.ico";
            // The doubled backslash is a C# escape, so the first part of the label reads CAD\EXCEL
            // with a single backslash.
            crib1.Txt = "CAD\\EXCEL\n转换";
            crib1.Cmd = "TT";
            var lstBins = new List<CRibbon>();
            lstBins.Add(crib1);
            AddPan(m_RibTab_Tool, ownerTitlePan, lstBins, null, null, null, null, null, null, null);
        }

        //绘制云线
        private void AddPanCloudLine(RibbonTab m_RibTab_Tool)
        {
            // The title has three spaces on each side of the text, and those spaces are part of
            // the string passed to AddPan.
            var ownerTitlePan = "   云线   ";
            var crib1 = new CRibbon();
            crib1.IcoName = "LDRC.ico";
            crib1.Txt = "绘制\n云线";
            crib1.Cmd = "DRC";
            // The lead entry DRC repeats the first entry returned by GetLstCloudLines.
            var libLstOwner = GetLstCloudLines();
            AddPan(m_RibTab_Tool, ownerTitlePan, null, null, crib1, libLstOwner, null, null, null, null);
        }

        /// <summary>
        /// Returns one list holding DRC, WRC and RCSET, in that order.
        /// </summary>
        private static List<CRibbon>[] GetLstCloudLines()
        {
            var crib1 = new CRibbon();
            crib1.IcoName = "LDRC.ico";
            crib1.Txt = "绘制\n云线";
            crib1.Cmd = "DRC";
            var crib2 = new CRibbon();
            crib2.IcoName = "WRC.ico";
            crib2.Txt = "云线\n注释";
            crib2.Cmd = "WRC";
            var crib3 = new CRibbon();
            crib3.IcoName = "RCSET.ico";
            crib3.Txt = "云线\n设置";
            crib3.Cmd = "RCSET";
            List<CRibbon> lst1 = new List<CRibbon>();
            lst1.Add(crib1);
            lst1.Add(crib2);
            lst1.Add(crib3);
            return new List<CRibbon>[] { lst1 };
        }

        //批量打印
        private void AddPanBprs(RibbonTab m_RibTab_Tool)
        {
            // This is a single-button panel for BPR, with the same shape as AddPanSSet.
            var ownerTitlePan = "批量打印";
            var crib1 = new CRibbon();
            crib1.IcoName = "BPR.ico";
            crib1.Txt = "批量\n打印";
            crib1.Cmd = "BPR";
            var lstBins = new List<CRibbon>();
            lstBins.Add(crib1);
            AddPan(m_RibTab_Tool, ownerTitlePan, lstBins, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Builds five buttons in the order VA, AS, TRT, RRA, VTAT. VA, AS and RRA use an
        /// L-prefixed icon, TRT uses LATXT.ico, and VTAT uses its own name.
        /// </summary>
        private void AddPanAttText(RibbonTab m_RibTab_Tool)
        {
            var ownerTitlePan = "属性文字及字体";
            var crib1 = new CRibbon();
            crib1.Cmd = "VA";
            crib1.IcoName = "LVA.ico";
            crib1.Txt = "属性\n移动";

            var crib2 = new CRibbon();
            crib2.Cmd = "AS";
            crib2.IcoName = "LAS.ico";
            crib2.Txt = "属性\n隐显";

            var crib3 = new CRibbon();
            crib3.Cmd = "TRT";
            crib3.IcoName = "LATXT.ico";
            crib3.Txt = "属性\n转文字";

            var crib4 = new CRibbon();
            crib4.Cmd = "RRA";
            crib4.IcoName = "LRRA.ico";
            crib4.Txt = "文字\n压缩";

            var crib5 = new CRibbon();
            crib5.Cmd = "VTAT";
            crib5.IcoName = "VTAT.ico";
            crib5.Txt = "文字\n批处理";

            var lstBins = new List<CRibbon>();
            lstBins.Add(crib1);
            lstBins.Add(crib2);
            lstBins.Add(crib3);
            lstBins.Add(crib4);
            lstBins.Add(crib5);

            AddPan(m_RibTab_Tool, ownerTitlePan, lstBins, null, null, null, null,null,null,null);
        }
    }
}
