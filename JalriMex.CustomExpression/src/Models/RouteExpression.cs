/*
 * Bindable item in the route expression list: an id, the expression text, the route it selects and
 * a sort order. Each setter raises a change notification.
 */
using System;
using JalriMex.CustomExpression.Kernels;

namespace JalriMex.CustomExpression.Models
{
    /// <summary>
    /// 路由表达式（表达式列表中的一项）
    /// </summary>
    public class RouteExpression : Notification
    {
        /// <param name="id">路由表达式ID；为null时新建</param>
        public RouteExpression(string id)
        {
            // A null id creates a new Guid. An id that is not in Guid format makes the Guid
            // constructor throw FormatException.
            Id = id == null ? Guid.NewGuid() : new Guid(id);
        }

        public Guid Id { get; private set; }

        private string _expression;
        /// <summary>
        /// 表达式
        /// </summary>
        public string Expression
        {
            get { return _expression; }
            set { _expression = value; RaisePropertyChanged(() => Expression); }
        }

        private string _route;
        /// <summary>
        /// 分支名称（路由值）
        /// </summary>
        public string Route
        {
            get { return _route; }
            set { _route = value; RaisePropertyChanged(() => Route); }
        }

        private int _listOrder;
        /// <summary>
        /// 排序
        /// </summary>
        public int ListOrder
        {
            get { return _listOrder; }
            set { _listOrder = value; RaisePropertyChanged(() => ListOrder); }
        }

        /// <summary>
        /// 深复制（Id相同）
        /// </summary>
        public RouteExpression DeepClone()
        {
            // The copy keeps the same Id, so it still identifies the same list entry. Its text,
            // route and order can then change without touching the original.
            return new RouteExpression(Id.ToString()) { Expression = Expression, Route = Route, ListOrder = ListOrder };
        }
    }
}
