/*
 * Gives task view models shared access to the current user, the UI dispatcher, the authorization
 * and BPM managers, and Prism event publishing and subscribing. The user and the current workflow
 * template id are static, so every view model in the process reads and writes the same values. The
 * single-type event helpers key events by payload type through CompositePresentationEvent<T>,
 * while the two-type overloads use a named event class; a payload published through one form
 * reaches only subscribers of that same event type.
 */
using System;
using System.Linq;
using System.Windows.Threading;
using JalriMex.BPM.Base.TaskLib.Core;
using JalriMex.BPMObjectWrapper;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.Engine;
using JalriMex.DraviTec;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using JalriMex.Utility;
using System.Configuration;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class BaseViewModel : NotificationObject
    {
        #region properties

        private static CYUser user;
        /// <summary>
        /// Only a scratch target for TryParse in IsZalsaRelSystem; its value is overwritten on
        /// every read.
        /// </summary>
        private static bool iszalsarelsystem;

        /// <summary>
        /// Created empty on first read unless a user has been assigned before that.
        /// </summary>
        protected static CYUser CurrentUser
        {
            get
            {
                if (user == null)
                {
                    user = new CYUser();
                }
                return user;
            }
            set
            {
                user = value;
            }
        }

        protected string UserId
        {
            get { return this.User.UserID; }
        }

        protected string UserName
        {
            get { return this.User.UserName; }
        }

        public CYUser User
        {
            get { return CurrentUser; }
        }

        /// <summary>
        /// Always the application's main dispatcher, so Invoke on it runs work on the UI thread
        /// whatever thread calls it.
        /// </summary>
        protected Dispatcher Dispatcher
        {
            get { return System.Windows.Application.Current.Dispatcher; }
        }

        protected AppDomain Domain
        {
            get { return AppDomain.CurrentDomain; }
        }

        /// <summary>
        /// Both manager properties return whatever the static Manager properties provide; nothing
        /// is cached in this class.
        /// </summary>
        protected IAuthorizationWrapperManager AuthorManager
        {
            get { return AuthorizationWrapperManager.Manager; }
        }

        protected IBPMManager BpmManager
        {
            get { return BPMManager.Manager; }
        }


        public static bool IsZalsaRelSystem
        {
            get
            {
                // The setting is read on every access. A missing or unparsable value leaves the
                // flag false, so the property returns true; "true" gives false and "false" gives
                // true.
                string result = ConfigurationManager.AppSettings["IsProject"];
                bool.TryParse(result, out iszalsarelsystem);
                return !iszalsarelsystem;
            }
        }

        /// <summary>
        /// Static, so setting it from one view model changes WFTemplateId for all of them.
        /// </summary>
        public static string CurrentWFTemplateId { get; set; }

        public string WFTemplateId
        {
            get
            {
                return CurrentWFTemplateId;
            }
        }
        /// <summary>
        /// 判断当前任务的任务模板是否有值，有则说明任务已保存，避免重复保存，重复生成任务模板ID
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <returns></returns>
        public static bool IsTaskTemplateSaved(string wfTaskTemplateID)
        {
            if (!string.IsNullOrEmpty(wfTaskTemplateID))
            {
                // Any non-empty result counts as saved; a null or empty id returns false without
                // querying.
                var wrapper = BPMManager.Manager.GetWFTaskTemplatesByIDs(wfTaskTemplateID);
                if (wrapper.Count() > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取当前用户所属单位组织机构名称
        /// </summary>
        /// <returns></returns>
        public string GetLegalOrgName()
        {
            string orgID, orgName;
            // Starts from the user's own OrgName. When GetParentOrg, called with 0, finds nothing,
            // the name is replaced by the one GetOrgIdByUserId returns, and the org id it also
            // returns is discarded.
            orgName = this.User.OrgName;
            CYOrg orgInfo = this.BpmManager.GetParentOrg(this.User.OrgID, 0);
            if (orgInfo == null)
            {
                this.BpmManager.GetOrgIdByUserId(this.UserId, out orgID, out orgName);
            }
            else
            {
                orgName = orgInfo.OrgName;
            }
            return orgName;
        }
        #endregion

        #region EventAction

        /// <summary>

        /// 使用默认的EventAggregator订阅事件

        /// </summary>

        /// <typeparam name="T">继承自CompositeWPFEvent的事件类型</typeparam>

        /// <param name="action">事件触发的操作</param>

        public void Subscribe<T, T1>(Action<T1> action) where T : CompositePresentationEvent<T1>, new()
        {
            // T names a specific event class, so subscribers here share that class's event with
            // Publish<T, T1>, separate from the payload-keyed event.
            T _event = EventAggregatorRepository.EventAggregator.GetEvent<T>();
            _event.Subscribe(action);
        }

        /// <summary>
        /// 使用默认的EventAggregator订阅事件
        /// </summary>
        /// <typeparam name="T">事件类型</typeparam>
        /// <param name="action">事件触发的操作</param>
        public void Subscribe<T>(Action<T> action)
        {
            EventAggregatorRepository.EventAggregator.GetEvent<CompositePresentationEvent<T>>().Subscribe(action);
        }

        /// <summary>
        /// 使用默认的EventAggregator订阅事件
        /// </summary>
        /// <typeparam name="T">事件类型</typeparam>
        /// <param name="action">事件触发的操作</param>
        /// <param name="threadOption">线程选项</param>
        public void Subscribe<T>(Action<T> action, ThreadOption threadOption)
        {
            // ThreadOption decides where Prism runs the action, such as the UI thread or a
            // background thread, instead of the publisher's thread.
            EventAggregatorRepository.EventAggregator.GetEvent<CompositePresentationEvent<T>>().Subscribe(action, threadOption);
        }

        /// <summary>
        /// 使用默认的EventAggregator订阅事件
        /// </summary>
        /// <typeparam name="T">事件类型</typeparam>
        /// <param name="action">事件触发的操作</param>
        /// <param name="keepSubscriberReferenceAlive">是否保留对订阅者的引用</param>
        public void Subscribe<T>(Action<T> action, bool keepSubscriberReferenceAlive)
        {
            // With false, Prism holds only a weak reference to the action, so a subscriber that is
            // garbage-collected stops receiving events without unsubscribing.
            EventAggregatorRepository.EventAggregator.GetEvent<CompositePresentationEvent<T>>().Subscribe(action, keepSubscriberReferenceAlive);
        }

        /// <summary>
        /// 使用默认的EventAggregator订阅事件
        /// </summary>
        /// <typeparam name="T">事件类型</typeparam>
        /// <param name="action">事件触发的操作</param>
        /// <param name="threadOption">线程选项</param>
        /// <param name="keepSubscriberReferenceAlive">是否保留对订阅者的引用</param>
        public void Subscribe<T>(Action<T> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            EventAggregatorRepository.EventAggregator.GetEvent<CompositePresentationEvent<T>>().Subscribe(action, threadOption, keepSubscriberReferenceAlive);
        }

        /// <summary>
        /// 使用默认的EventAggregator订阅事件
        /// </summary>
        /// <typeparam name="T">事件类型</typeparam>
        /// <param name="action">事件触发的操作</param>
        /// <param name="threadOption">线程选项</param>
        /// <param name="keepSubscriberReferenceAlive">是否保留对订阅者的引用</param>
        /// <param name="filter">过滤器</param>
        public void Subscribe<T>(Action<T> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<T> filter)
        {
            // The filter runs before the action; payloads for which it returns false are skipped
            // for this subscriber only.
            EventAggregatorRepository.EventAggregator.GetEvent<CompositePresentationEvent<T>>().Subscribe(action, threadOption, keepSubscriberReferenceAlive, filter);
        }

        /// <summary>
        /// 使用默认的EventAggregator发布事件
        /// </summary>
        /// <typeparam name="T">事件类型</typeparam>
        /// <param name="t">发布的事件</param>
        public void Publish<T>(T t)
        {
            // Reaches every subscriber that used a single-type Subscribe overload with the same
            // payload type.
            EventAggregatorRepository.EventAggregator.GetEvent<CompositePresentationEvent<T>>().Publish(t);
        }

        /// <summary>
        /// 使用默认的EventAggregator发布事件
        /// </summary>
        /// <typeparam name="T">继承自CompositeWPFEvent的事件类型</typeparam>
        /// <param name="t1">发布的事件</param>
        public void Publish<T, T1>(T1  t1) where T : CompositePresentationEvent<T1>, new()
        {
            // Only subscribers registered through Subscribe<T, T1> with the same event class
            // receive this.
            T _event = EventAggregatorRepository.EventAggregator.GetEvent<T>();
            _event.Publish(t1);
        }

        #endregion
    }
}
