/*
 * Turns CRibbon descriptions into AutoCAD ribbon controls and routes button clicks to the AutoCAD
 * command line. AddPan is the one entry point for derived classes. It fills a RibbonPanelSource in
 * a fixed order: large buttons, then up to two large drop-downs, then columns of small buttons,
 * then an optional small drop-down under the last column. It then attaches the panel to the tab.
 * Every button and drop-down gets its own AdskCommandHandler, whose Execute sends the button's
 * CommandParameter to the active document. Icons are loaded from the ICO folder under the setup
 * path, and Common.ico is used when a named file is missing.
 */
using System;
using System.Collections.Generic;
using Autodesk.Windows;
using PELRADOR.Common.DAL;
using PELRADOR.Tools.CAD;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Input;
using Autodesk.AutoCAD.Ribbon;

namespace PELRADOR.Design.CADEx.Ribbon
{
    public class RibbonBase
    {
        /// <summary>
        /// Computed once when the type is first used. Each IcoName is a bare file name appended to
        /// it, so "EA.ico" becomes SetupPath + "ICO\\EA.ico".
        /// </summary>
        private static string loginPath = LoginInfo.SetupPath + "ICO\\";

        /// <summary>
        /// Plain record whose three strings default to empty. Txt may hold a newline to break a
        /// label onto two lines, and Cmd is sent to AutoCAD exactly as written, followed by a
        /// newline.
        /// </summary>
        protected class CRibbon
        {
            string icoName = string.Empty;

            public string IcoName
            {
                get
                {
                    return icoName;
                }
                set
                {
                    icoName = value;
                }
            }
            string txt = string.Empty;

            public string Txt
            {
                get
                {
                    return txt;
                }
                set
                {
                    txt = value;
                }
            }
            string cmd = string.Empty;

            public string Cmd
            {
                get
                {
                    return cmd;
                }
                set
                {
                    cmd = value;
                }
            }

            public CRibbon()
            {
            }
        }

        /// <summary>
        /// Each non-null argument group adds its controls, and null groups are skipped. lstRiDatas,
        /// lstRiDatas2 and lstTerDataDwonSmall are walked without a null check, so each must be
        /// non-null whenever its matching CRibbon is passed. objData1Small is used only when lstRis
        /// holds at least one list, because it attaches to the row panel of the last column.
        /// </summary>
        protected static void AddPan(RibbonTab m_RibTab, string title, List<CRibbon> lstRiLarge, List<CRibbon>[] lstRis,
            CRibbon objData1, List<CRibbon>[] lstRiDatas,
            CRibbon objData2, List<CRibbon>[] lstRiDatas2,
            CRibbon objData1Small, List<CRibbon>[] lstTerDataDwonSmall)
        {
            RibbonPanel panel = new RibbonPanel();  //绑定按钮的容器panel
            RibbonPanelSource panelSource = new RibbonPanelSource();    //panel的分类栏目
            panelSource.Title = title;

            #region 大按钮
            // Each large button gets its own row panel, so each occupies a separate column.
            if (lstRiLarge!=null)
            {
                for (int i = 0; i < lstRiLarge.Count; i++)
                {
                    AddButtonLarge(panelSource, lstRiLarge[i]);
                }
            }
            #endregion

            #region 有子菜单的大按钮
            // With a null row panel, AddDataDown creates a new column for the drop-down.
            if (objData1!=null)
            {
                AddDataDown(null,panelSource, objData1, lstRiDatas, RibbonItemSize.Large, Orientation.Vertical);
            }
            #endregion

            #region 有子菜单的大按钮
            if (objData2 != null)
            {
                AddDataDown(null, panelSource, objData2, lstRiDatas2, RibbonItemSize.Large, Orientation.Vertical);
            }
            #endregion

            #region 大小按钮混合
            if (lstRis!=null)
            {
                // After the loop this holds the last column created; an empty array leaves it
                // null.
                RibbonRowPanel gallerySmall = null;

                for (int i = 0; i < lstRis.Length; i++)
                {
                    gallerySmall= AddButtonSmall(panelSource, lstRis[i]);
                }


                #region 当前一列小按钮下添加一个有子菜单的小按钮
                // Adds the drop-down below the buttons of the last small column, after a row
                // break, instead of in a column of its own.
                if (objData1Small != null && gallerySmall!=null)
                {
                    AddDataDown(gallerySmall, panelSource, objData1Small, lstTerDataDwonSmall, RibbonItemSize.Standard, Orientation.Horizontal);
                }
                #endregion
            }
            #endregion


            // The source must be complete before the panel is added, because nothing here edits it
            // later.
            panel.Source = panelSource;     //把栏目绑定到pannel上
            m_RibTab.Panels.Add(panel);     //把pannel添加到Tab上
        }

        #region 选项按钮

        #region 选项下拉按钮

        /// <summary>
        /// With no row panel given, it creates one and adds it to the panel source. With an
        /// existing row panel, it adds a row break first so the drop-down starts a new row beneath
        /// what is already there.
        /// </summary>
        private static void AddDataDown(RibbonRowPanel gallery, RibbonPanelSource ribSourcePanel, CRibbon objData1, List<CRibbon>[] lstRiDatas, RibbonItemSize size, Orientation ori)
        {
            if (gallery==null)
            {
                gallery = new RibbonRowPanel();
                ribSourcePanel.Items.Add(gallery);
            }
            else
            {
                RibbonRowBreak rowBreak = new RibbonRowBreak();
                gallery.Items.Add(rowBreak);
            }
           
            

            string imagePath = loginPath + objData1.IcoName;
            RibbonButton ribButton = GetDataDown(ori,size,imagePath, objData1.Txt, objData1.Cmd,lstRiDatas);
            gallery.Items.Add(ribButton);

        }
        /// <summary>
        /// Builds a RibbonDataBoundDropDown with the same text, size, image and command handling as
        /// GetButton. All inner lists are then flattened in order into one item list, so lstRiDatas
        /// of {[A,B],[C]} shows A, B, C.
        /// </summary>
        private static RibbonButton GetDataDown(Orientation ori,RibbonItemSize size,string imagePath, string txt, string cmd, List<CRibbon>[] lstRiDatas)
        {
            // A missing icon produces a message naming the path and falls back to Common.ico, so a
            // bad IcoName does not prevent the button from being built.
            if (!File.Exists(imagePath))
            {
                ShowMgr.SInfor("不存在图标 " + imagePath);
                imagePath = loginPath + "Common.ico";
            }

            RibbonDataBoundDropDown ribButton = new RibbonDataBoundDropDown();
            ribButton.Text = txt;
            ribButton.ShowText = true;
            ribButton.Orientation = ori;
            ribButton.Size = size;
            ribButton.CommandParameter = cmd;
            ribButton.CommandHandler = new AdskCommandHandler(); //默认属性的设置方法

            // The Windows Forms Icon is written to a memory stream, and WPF's ImageSourceConverter
            // reads that stream back as an ImageSource the ribbon can display.
            ImageBrush brush = new ImageBrush();            //向按钮添加图片
            System.Drawing.Icon icon = new Icon(imagePath);
            MemoryStream iconstr = new MemoryStream();
            icon.Save(iconstr);
            ImageSourceConverter converter = new ImageSourceConverter();
            brush.ImageSource = (ImageSource)converter.ConvertFrom(iconstr);

            ribButton.Image = brush.ImageSource;
            ribButton.LargeImage = brush.ImageSource;
            ribButton.ShowImage = true;

            // Items in the opened list use small images, whatever the drop-down's own size.
            ribButton.ListImageSize = RibbonImageSize.Small;

           
            RibbonItemCollection nwlItemContainer = new RibbonItemCollection();

            // Child buttons are standard horizontal buttons, and each carries its own command
            // handler and Cmd.
            for (int i = 0; i < lstRiDatas.Length; i++)
            {
                for (int j = 0; j < lstRiDatas[i].Count; j++)
                {
                    string imagePath1 = loginPath + lstRiDatas[i][j].IcoName;
                    RibbonButton ribButton1 = GetButton(Orientation.Horizontal, RibbonItemSize.Standard, imagePath1, lstRiDatas[i][j].Txt, lstRiDatas[i][j].Cmd);
                    ribButton.Items.Add(ribButton1);
                }
            }

            return ribButton;
        }

        /// <summary>
        /// CanExecute always returns true, so ribbon buttons are never disabled by this handler.
        /// </summary>
        public class AdskCommandHandler : System.Windows.Input.ICommand
        {
            public bool CanExecute(object parameter)
            {
                return true;
            }

            EventHandler handler;

            /// <summary>
            /// Lock-free subscription: the loop combines the current delegate with the new one and
            /// stores the result with CompareExchange only if no other thread changed handler in
            /// the meantime, and otherwise retries with the fresh value. The same pattern applies
            /// to remove. The event is never raised here.
            /// </summary>
            public event EventHandler CanExecuteChanged
            {
                add
                {
                    EventHandler oldHandler;
                    EventHandler currHandler = handler;

                    do
                    {
                        oldHandler = currHandler;
                        EventHandler newHandler =
                            (EventHandler)Delegate.Combine(oldHandler, value);
                        currHandler = System.Threading.Interlocked.CompareExchange(
                            ref handler, newHandler, oldHandler);
                    }
                    while (currHandler != oldHandler);
                }
                remove
                {
                    EventHandler oldHandler;
                    EventHandler currHandler = handler;

                    do
                    {
                        oldHandler = currHandler;
                        EventHandler newHandler =
                            (EventHandler)Delegate.Remove(oldHandler, value);
                        currHandler = System.Threading.Interlocked.CompareExchange(
                            ref handler, newHandler, oldHandler);
                    }
                    while (currHandler != oldHandler);
                }
            }

            /// <summary>
            /// 把按钮命令传递到AutoCAD
            /// </summary>
            /// <param name="parameter"></param>
            public void Execute(object parameter)
            {
                // The ribbon passes the clicked item as the parameter. Anything that is not a
                // RibbonButton is ignored.
                RibbonButton btn = parameter as RibbonButton;
                if (btn != null)
                {
                    string cmd = (string)btn.CommandParameter;
                    Autodesk.AutoCAD.ApplicationServices.Document doc =
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                    // The trailing newline submits the command as if Enter were pressed. The flags
                    // activate the document, do not wrap up an inactive document and do not echo
                    // the command.
                    doc.SendStringToExecute(cmd + "\n", true, false, false);
                }
            }
        }
        #endregion


        #region 大按钮


        /// <summary>
        /// Wraps a single large vertical button in its own row panel, so it takes a full column.
        /// </summary>
        private static void AddButtonLarge(RibbonPanelSource ribSourcePanel, CRibbon objRi)
        {
            RibbonRowPanel gallery = new RibbonRowPanel();

            string imagePath = loginPath + objRi.IcoName;
            RibbonButton ribButton = GetButton(Orientation.Vertical, RibbonItemSize.Large, imagePath, objRi.Txt, objRi.Cmd);
            ribButton.CommandParameter = objRi.Cmd;
            ribButton.CommandHandler = new AdskCommandHandler(); //默认属性的设置方法
            gallery.Items.Add(ribButton);

            ribSourcePanel.Items.Add(gallery);
        }
        #endregion

        #region 小按钮垂直排列


        /// <summary>
        /// Puts every record in the list into one row panel, adds that panel to the source, and
        /// returns it so AddPan can append a small drop-down under it.
        /// </summary>
        private static RibbonRowPanel AddButtonSmall(RibbonPanelSource ribSourcePanel, List<CRibbon> lstRi)
        {
            RibbonRowPanel gallerySmall = new RibbonRowPanel();

            for (int i = 0; i < lstRi.Count; i++)
            {
                AddButtonSmallToRow(gallerySmall, lstRi[i]);
            }

            ribSourcePanel.Items.Add(gallerySmall);

            return gallerySmall;
        }
        private static void AddButtonSmallToRow(RibbonRowPanel gallerySmall, CRibbon objRi)
        {
            // The row break before each button stacks the buttons vertically instead of placing
            // them side by side.
            RibbonRowBreak lineBreak = new RibbonRowBreak();
            gallerySmall.Items.Add(lineBreak);

            string imagePath = loginPath + objRi.IcoName;
            RibbonButton ribButton = GetButton(Orientation.Horizontal, RibbonItemSize.Standard, imagePath, objRi.Txt, objRi.Cmd);
            gallerySmall.Items.Add(ribButton);
        } 
        #endregion

        /// <summary>
        /// Shared button factory. It sets the text, orientation, size, Cmd and a new
        /// AdskCommandHandler, and uses the same icon for both Image and LargeImage, so one .ico
        /// file serves both button sizes.
        /// </summary>
        private static RibbonButton GetButton(Orientation orien, RibbonItemSize size, string path, string txt, string cmd)
        {
            if (!File.Exists(path))
            {
                ShowMgr.SInfor("不存在图标 "+path);
                path = loginPath + "Common.ico";
            }

            RibbonButton ribButton = new RibbonButton();
            ribButton.Text = txt;
            ribButton.ShowText = true;
            ribButton.Orientation = orien;
            ribButton.Size = size;
            ribButton.CommandParameter = cmd;
            ribButton.CommandHandler = new AdskCommandHandler(); //默认属性的设置方法

            ImageBrush brush = new ImageBrush();            //向按钮添加图片
            System.Drawing.Icon icon = new Icon(path);
            MemoryStream iconstr = new MemoryStream();
            icon.Save(iconstr);
            ImageSourceConverter converter = new ImageSourceConverter();
            brush.ImageSource = (ImageSource)converter.ConvertFrom(iconstr);

            ribButton.Image = brush.ImageSource;
            ribButton.LargeImage = brush.ImageSource;
            ribButton.ShowImage = true;
            return ribButton;
        }
        #endregion
    }
}
