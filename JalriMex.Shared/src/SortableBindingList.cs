/*
 * Adds property-based sorting to BindingList<T> so bound controls can sort by a property.
 * ApplySortCore records the property and direction in two fields, sorts the underlying List<T> in
 * place with Comparer.Default and raises a Reset change. IsSortedCore works out from the current
 * items whether they still follow that order, and RemoveSortCore clears the fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace JalriMex.Shared
{
    /// <summary>
    /// 可排序的绑定数据源
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SortableBindingList<T> : BindingList<T>
    {
        #region private
        /// <summary>
        /// Starts as Ascending, and both the sort comparison and IsSortedCore read it.
        /// </summary>
        private ListSortDirection sortDirection;

        private PropertyDescriptor sortProperty;
        #endregion

        #region 重写属性

        /// <summary>
        /// 获取一个值，指示列表是否排序。
        /// </summary>
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        /// <summary>
        /// 获取一个值，指示是否已对 System.ComponentModel.BindingList`1 进行排序。
        /// </summary>
        protected override bool IsSortedCore
        {
            get
            {
                // Each adjacent pair is checked on every read, so items added or edited after
                // sorting are taken into account. An empty or one-item list, or a list with no
                // sort property, reports sorted. For example, ascending on values 1, 3, 2, the
                // pair (3, 2) compares above zero, so the result is false.
                for (int i = 0; i < Items.Count - 1; i++)
                {
                    T element1 = Items[i];
                    T element2 = Items[i + 1];
                    PropertyDescriptor property = SortPropertyCore;
                    if (property != null)
                    {
                        //反射获取属性值
                        object value1 = element1 == null ? null : property.GetValue(element1);
                        object value2 = element2 == null ? null : property.GetValue(element2);

                        //对元素进行比较。
                        bool isUnordered = Comparer.Default.Compare(value1, value2) > 0;
                        if (SortDirectionCore == ListSortDirection.Descending)
                        {
                            // A descending pair is out of order only when the first value is
                            // smaller; equal neighbours are in order.
                            isUnordered = Comparer.Default.Compare(value1, value2) < 0;
                        }

                        if (isUnordered)
                        {
                            return false; //排序的顺序不正确
                        }
                    }
                }

                return true;
            }

        }

        /// <summary>
        /// 获取排序的方式（顺序，降序）
        /// </summary>
        protected override ListSortDirection SortDirectionCore
        {
            get { return sortDirection; }
        }

        /// <summary>
        /// 获取当前排序依据的属性。
        /// </summary>
        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }

        /// <summary>
        /// 指示按指定属性说明符和排序方向进行的排序。
        /// </summary>
        /// <param name="prop"> 要排序的 System.ComponentModel.PropertyDescriptor。</param>
        /// <param name="direction">排序方向。</param>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // The fields are set before sorting because the comparison delegate reads
            // SortDirectionCore. They stay set even when Items is not a List<T>, in which case
            // nothing is reordered and no event is raised.
            sortProperty = prop;
            sortDirection = direction;

            List<T> list = Items as List<T>;
            if (list != null)
            {
                list.Sort(delegate(T t1, T t2)
                {
                    // PropertyDescriptor属性描述符类的GetValue方法的作用是获取基础组件属性的当前值（Get current value of the underlying component property）
                    object value1 = t1 == null ? null : prop.GetValue(t1);
                    object value2 = t2 == null ? null : prop.GetValue(t2);

                    int result = Comparer.Default.Compare(value1, value2);
                    if (SortDirectionCore == ListSortDirection.Descending)
                    {
                        // Negating the ascending result reverses the order: values 2 and 5 compare
                        // as -1, which is returned as 1, so 5 comes first.
                        return -result;
                    }
                    else
                    {
                        return result;
                    }
                });
                // A Reset with index -1 makes bound controls reload the whole list, since any
                // position may have changed.
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 删除用 System.ComponentModel.BindingList`1.ApplySortCore(System.ComponentModel.PropertyDescriptor,System.ComponentModel.ListSortDirection) 方法设置的排序。
        /// </summary>
        protected override void RemoveSortCore()
        {
            // clear the sort direction and pd
            sortDirection = ListSortDirection.Ascending;
            // The items keep their current order. With no property set, IsSortedCore reports true
            // from here on.
            sortProperty = null;
        }


        #endregion
    }
}
