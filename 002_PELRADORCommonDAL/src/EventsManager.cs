/*
 * Holds one static event that StartShowChangePro raises with a null sender and null arguments.
 */
using System;

namespace PELRADOR.Common.DAL {
    //ModCtrStruct模型构件里体现"派遣线管理对话框"的事件，在一些特殊情况下自动触发设置进度条事件
    public static class EventsManager {
        public static event EventHandler ShowChangePro;
        public static void StartShowChangePro() {
            ShowChangePro?.Invoke(null, null);
        }
    }
}
