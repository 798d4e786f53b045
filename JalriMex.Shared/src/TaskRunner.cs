/*
 * Runs one delegate at a time on a shared BackgroundWorker, optionally behind a modal
 * ProgressForm. RunFunction and RunAction wait for any earlier run, reset per-run state, store the
 * delegate, start the worker and, when a dialog is requested, show the form modally so the caller
 * blocks until the run ends. On the worker thread DoWork raises RunWorderStarted, waits on
 * autoEvent when a dialog is used, then calls the delegate; completion clears the delegates,
 * records the error, closes the form and raises RunWorkerCompleted. ReportMessage and the two
 * ReportProgress overloads feed the form and listeners while work runs.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using JalriMex.Presentation;
using System.Threading;
using System.Timers;

namespace JalriMex.Shared
{
    public class TaskRunner
    {
        private static readonly object syncObj = new object();//同步锁

        private static TaskRunner runner = null;//静态对象

        private ProgressForm proFrm = null;

        /// <summary>
        /// Handed to each ProgressForm; when a dialog is shown the work waits on it before
        /// starting, so such a run does nothing until the event is set.
        /// </summary>
        AutoResetEvent autoEvent = new AutoResetEvent(false); 

        private BackgroundWorker backWorker;

        /// <summary>
        /// 外部引用直接调用RunFunction所调用的方法，需要指定方法参数和返回结果
        /// </summary>
        private Func<object, object> backFunction;

        /// <summary>
        /// 外部引用直接调用RunAction所调用的方法，不需要方法参数和返回结果
        /// </summary>
        private Action backAction;

        #region 事件定义
        private EventHandler<RunWorkerCompletedEventArgs> runWorkerCompleted;
        private EventHandler<ProgressChangedEventArgs> progressChanged;
        private EventHandler<DoWorkEventArgs> runWorderStarted;
        private Action<string> messageReported;
        #endregion


        /// <summary>
        /// Drives simulated progress when the work reports no real figures; it is replaced on each
        /// virtual ReportProgress call and stopped by real progress reports.
        /// </summary>
        private System.Timers.Timer virtualTimer;//当进度为上报时，启动虚拟进度定时器

        #region 构造函数和实例获得
        private TaskRunner()
        {
            InitialBackWorker();
        }

        public static TaskRunner TaskRunnerInstance
        {
            get
            {
                if (runner == null)
                {
                    // 确保只有一个控制器创建成功
                    lock (syncObj)
                    {
                        if (runner == null)
                        {
                            runner = new TaskRunner();
                        }
                    }
                }
                return runner;
            }
        }
        #endregion


        #region 事件
        /// <summary>
        /// 任务工作完成后
        /// </summary>
        public event EventHandler<RunWorkerCompletedEventArgs> RunWorkerCompleted
        {
            add { runWorkerCompleted += value; }
            remove { runWorkerCompleted -= value; }
        }

        /// <summary>
        /// 启动工作者线程时
        /// </summary>
        public event EventHandler<DoWorkEventArgs> RunWorderStarted
        {
            add { runWorderStarted += value; }
            remove { runWorderStarted -= value; }
        }

        /// <summary>
        /// 当工作者线程执行中汇报消息时
        /// </summary>
        public event Action<string> MessageReported
        {
            add { messageReported += value; }
            remove { messageReported -= value; }
        }


        /// <summary>
        /// 任务工作中进度完成显示更新后
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged
        {
            add { progressChanged += value; }
            remove { progressChanged -= value; }
        }


        #endregion

        #region 初始化BackWorker
        /// <summary>
        /// 初始化BackWorker
        /// </summary>
        private void InitialBackWorker()
        {
            backWorker = new BackgroundWorker();
            backWorker.DoWork += new
                DoWorkEventHandler(backWorker_DoWork);
            backWorker.ProgressChanged += new
              ProgressChangedEventHandler(backWorker_ProgressChanged);
            backWorker.RunWorkerCompleted += new
              RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
        }
        #endregion
        #region 工作者线程回调方法
        private void backWorker_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
            //使用完，一定要清空
            backAction = null;
            // Both delegates are cleared so the next run sees only the one it stores; DoWork
            // checks backAction first.
            backFunction = null;

            // Cancelled is true only if e.Cancel was set during DoWork, for example by a
            // RunWorderStarted handler; otherwise the pending flag stays until the next run resets
            // it.
            if (e.Cancelled)
            {
                isCancelPending = false;
            }
            isShowDialog = false;

            //如果进度框运行中
            if (proFrm != null && proFrm.Visible)
            {
                // The error is copied to LastError only when the dialog is visible;
                // RunWorkerCompleted listeners still get it through e.Error.
                if (e.Error != null)
                {
                    //捕获异常，在进度框上面显示 
                    LastError = e.Error;
                }
                // Closing the form ends the modal ShowModalDialog call made by RunFunction or
                // RunAction.
                proFrm.Invoke(new Action(() =>
                {
                    proFrm.Close();
                }));

            }
            //触发业务处理的工作结束事件
            OnWorkerCompleted(e);
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnWorkerProgressChanged(e);
        }

        /// <summary>
        /// 工作者线程调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backWorker_DoWork(object sender,
            DoWorkEventArgs e)
        {
            // Raised on the worker thread before the delegate runs, with the same DoWorkEventArgs.
            OnWorkerStarted(e);
            if (backAction != null)//执行外部引用对象的方法
            {
                if (isShowDialog)
                {
                    autoEvent.WaitOne();
                }
                backAction();
            }
            else if (backFunction != null)//执行外部引用对象的方法
            {
                if (isShowDialog)
                {
                    autoEvent.WaitOne();
                }
                // The function's return value becomes e.Result, which listeners read in
                // RunWorkerCompleted.
                e.Result = backFunction(e.Argument);
            }
        }
        #endregion

        /// <summary>
        /// 后台任务中诊的异常
        /// </summary>
        public Exception LastError { get; set; }

        private bool isCancelPending = false;
        private bool isShowDialog = false;
        /// <summary>
        /// 返回是否Cancel
        /// </summary>
        public bool IsCancelPending { get { return isCancelPending; } }

        private bool allowCancel = false;
        /// <summary>
        /// 是否允许操作取消
        /// </summary>
        public bool AllowCancel
        {
            get { return allowCancel; }
            set
            {
                allowCancel = value;
                // Only switches cancellation support on; setting false leaves
                // WorkerSupportsCancellation as it was, while CancelTask still checks allowCancel.
                if (allowCancel) backWorker.WorkerSupportsCancellation = true;
            }
        }
        /// <summary>
        /// 执行函数
        /// </summary>
        /// <param name="func"></param>
        /// <param name="arg"></param>
        /// <param name="supportCancel"></param>
        /// <param name="showProgressDialog"></param>
        public void RunFunction(Func<object, object> func, object arg, bool supportCancel, bool showProgressDialog)
        {
            //如果任务繁忙就等待
            lock (this)
            {
                // Pumping messages keeps the UI responsive and lets the previous run's completion,
                // which the worker posts back through the message loop, run and clear IsBusy.
                while (backWorker.IsBusy)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            // These fields are shared by all runs, so they are reset only after the previous run
            // has finished.
            isShowDialog = showProgressDialog;
            LastError = null;
            AllowCancel = supportCancel;
            isCancelPending = false;
            if (isShowDialog)
            {
                proFrm = new ProgressForm();
                proFrm.AutoEvent = autoEvent; 
            }
            backFunction = func;

            //开始运行后台进程,会启动线程池中的另一个线程执行backWorker_DoWork回调方法
            //最终调用到目标服务相应的方法
            backWorker.RunWorkerAsync(arg);
            if (isShowDialog)
            {
                // Called after RunWorkerAsync, so this method returns only once completion closes
                // the form; without a dialog it returns at once and the result arrives only
                // through RunWorkerCompleted.
                PresentationServiceContainer.GetService<DialogService>().ShowModalDialog(proFrm);
            }
        }

        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="action"></param>
        /// <param name="supportCancel"></param>
        /// <param name="showProgressDialog"></param>
        public void RunAction(Action action, bool supportCancel, bool showProgressDialog)
        {
            //如果任务繁忙就等待
            lock (this)
            {
                while (backWorker.IsBusy)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            isShowDialog = showProgressDialog;

            LastError = null;
            AllowCancel = supportCancel;
            isCancelPending = false;
            if (isShowDialog)
            {
                proFrm = new ProgressForm();
                proFrm.AutoEvent = autoEvent;
            }
            // Only backAction is set, and no argument is passed, so e.Argument in DoWork is null.
            backAction = action;

            //开始运行后台进程,会启动线程池中的另一个线程执行backWorker_DoWork回调方法
            //最终调用到目标服务相应的方法
            backWorker.RunWorkerAsync();
            if (isShowDialog)
            {
                PresentationServiceContainer.GetService<DialogService>().ShowModalDialog(proFrm);
            }
        }
        /// <summary>
        /// 取消任务
        /// </summary>
        public void CancelTask()
        {
            if (allowCancel)
            {
                isCancelPending = true;
                // The running delegate keeps going unless it reads IsCancelPending and returns
                // early; DoWork itself never checks for cancellation.
                backWorker.CancelAsync();
            }
        }

        /// <summary>
        /// 工作者线程报告信息
        /// </summary>
        /// <param name="reporter"></param>
        /// <param name="message"></param>
        public void ReportMessage(Object reporter, String message)
        {
            if (isShowDialog)
            {
                // Writes to the form only for runs with a dialog; MessageReported is raised in
                // every case, on the calling thread.
                proFrm.ReportWrite(reporter, null, MessageManage.MessageType.Information, message, null);
            }
            OnMessageReported(message);
        }

        /// <summary>
        /// 工作者线程报告进度
        /// </summary>
        /// <param name="reporter"></param>
        /// <param name="progress"></param>
        /// <param name="max"></param>
        public void ReportProgress(Object reporter, int progress, int max)
        {
            // A real report stops simulated progress so the two don't both move the bar.
            StopVirtualTimer();
            if (isShowDialog)
            {
                proFrm.SetMaxProgress(max);
                proFrm.RefreshProgress(null, progress);
            }
        }


        /// <summary>
        /// 模拟进度
        /// </summary>
        /// <param name="virtulSeconds">虚拟进度要完成的步骤</param>
        public void ReportProgress(Object reporter, int virtulSeconds)
        {
            StopVirtualTimer();
            // The interval is virtulSeconds * 10 ms, so the bar gains one point per tick across
            // about virtulSeconds seconds; 30 gives 300 ms per tick. virtulSeconds must be
            // positive, since a zero interval makes the timer constructor throw.
            virtualTimer = new System.Timers.Timer(virtulSeconds * 1000 / 100);
            virtualTimer.Elapsed += new ElapsedEventHandler(virtualTimer_Elapsed);
            virtualTimer.AutoReset = true;
            virtualTimer.Start();
        }

        private void virtualTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Simulated progress stops at 99 and never reaches 100; it also stops once the dialog
            // is gone or no dialog is used.
            if (isShowDialog && proFrm.Visible && proFrm.Progress < 99)
            {
                proFrm.SetMaxProgress(100);
                proFrm.RefreshProgress(null, proFrm.Progress + 1);
            }
            else
            {
                StopVirtualTimer();
            }
        }

        private void StopVirtualTimer()
        {
            // Only stops the timer; it stays assigned until the next virtual report replaces it.
            if (virtualTimer != null)
                virtualTimer.Stop();
        }
        #region 引发事件方法OnXXX

        protected virtual void OnWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (runWorkerCompleted != null)
            {
                runWorkerCompleted(this, e);
            }
        }

        protected virtual void OnWorkerStarted(DoWorkEventArgs e)
        {
            if (runWorderStarted != null)
            {
                runWorderStarted(this, e);
            }
        }

        protected virtual void OnMessageReported(string e)
        {
            if (messageReported != null)
            {
                messageReported(e);
            }
        }

        protected virtual void OnWorkerProgressChanged(ProgressChangedEventArgs e)
        {
            if (progressChanged != null)
            {
                progressChanged(this, e);
            }
        }
        #endregion
    }
}
