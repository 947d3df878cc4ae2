using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 异步工作者
    /// </summary>
    public static class AsyncWorker
    {
        /// <summary>
        /// 异步执行
        /// </summary>
        /// <param name="doWork">执行委托</param>
        /// <param name="workCompleted">完成委托</param>
        /// <param name="args">要执行的参数</param> 
        public static void DoWork(AsyncWorkCallback doWork, AsyncWorkCallback workCompleted, params object[] args)
        {
            // 异步线程
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += new DoWorkEventHandler(ToDoWork);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ToRunWorkerCompleted);

            // 要传入异步线程的参数
            ArrayList list = new ArrayList();
            list.Add(doWork);
            list.Add(workCompleted);
            foreach (object arg in args)
            {
                list.Add(arg);
            }

            // 执行
            bgw.RunWorkerAsync(list);
        }

        /// <summary>
        /// 执行回调
        /// </summary>
        private static void ToDoWork(object sender, DoWorkEventArgs args)
        {
            // 执行委托
            ArrayList list = args.Argument as ArrayList;
            AsyncWorkCallback doWork = list[0] as AsyncWorkCallback;

            // 要返回的结果
            ArrayList result = new ArrayList();
            // The handle travels inside the result list so the completion handler can block until
            // this method has finished filling the list.
            AutoResetEvent waitHandle = new AutoResetEvent(false);
            result.Add(waitHandle);
            list.RemoveAt(0);
            result.Add(list[0]);

            // 执行
            list.RemoveAt(0);
            object value;
            try
            {
                value = doWork(list.ToArray());
            }
            catch (System.Exception ex)
            {
                // A thrown exception is not rethrown; it becomes the value handed to the
                // completion delegate, which must test for an Exception itself.
                value = ex;
            }
            result.Add(value);

            // 设置执行结果
            args.Result = result;
            waitHandle.Set();
        }

        /// <summary>
        /// 完成回调
        /// </summary>
        private static void ToRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            ArrayList result = args.Result as ArrayList;
            AutoResetEvent waitHandle = result[0] as AutoResetEvent;
            waitHandle.WaitOne();

            // 执行委托
            AsyncWorkCallback workCompleted = result[1] as AsyncWorkCallback;
            // A null completion delegate is allowed; the work still runs and its value is dropped.
            if (workCompleted != null)
            {
                workCompleted(result[2]);
            }
        }
    }
}
