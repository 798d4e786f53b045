using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalriMex.Presentation.Controls
{
    /// <summary>
    /// Groups the rows of a <see cref="SageGridView"/> by one property of its data source. The grid
    /// is bound to a list holding, for each value in the order it first appears in the source, a
    /// group row followed by the items that have that value.
    /// </summary>
    internal class SageGridViewGrouper : IDisposable
    {
        private SageGridView grid;
        private BindingSource dataSource;
        private string groupOn;
        private string header;
        private GroupingList rows;

        public SageGridViewGrouper(SageGridView grid)
        {
            this.grid = grid;
        }

        public BindingSource DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource != null)
                {
                    dataSource.ListChanged -= DataSource_ListChanged;
                }
                dataSource = value;
                if (dataSource != null)
                {
                    dataSource.ListChanged += DataSource_ListChanged;
                }
            }
        }

        /// <summary>
        /// Groups the rows by the named property of the data source's items.
        /// </summary>
        public void GroupBy(string name)
        {
            groupOn = name;
            ResetGrouping();
        }

        /// <summary>
        /// Builds the group rows again from the data source in its current order.
        /// </summary>
        public void ResetGrouping()
        {
            if (dataSource == null || string.IsNullOrEmpty(groupOn))
            {
                return;
            }

            PropertyDescriptorCollection properties = dataSource.GetItemProperties(null);
            PropertyDescriptor groupProperty = properties.Find(groupOn, true);
            List<GroupRow> groups = new List<GroupRow>();
            Dictionary<object, GroupRow> groupOfValue = new Dictionary<object, GroupRow>();
            foreach (object item in dataSource)
            {
                // null and DBNull make one group.
                object value = groupProperty.GetValue(item) ?? DBNull.Value;
                GroupRow group;
                if (!groupOfValue.TryGetValue(value, out group))
                {
                    group = new GroupRow(value);
                    groupOfValue.Add(value, group);
                    groups.Add(group);
                }
                group.Items.Add(item);
            }

            rows = new GroupingList(properties);
            foreach (GroupRow group in groups)
            {
                rows.Add(group);
                rows.AddRange(group.Items);
            }

            header = groupProperty.DisplayName;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (string.Compare(column.DataPropertyName, groupOn, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    header = column.HeaderText;
                }
            }

            grid.DataSource = rows;
        }

        public bool IsGroupRow(int rowIndex)
        {
            return rows != null && rowIndex >= 0 && rowIndex < rows.Count && rows[rowIndex] is IGroupRow;
        }

        /// <summary>
        /// Gets the index of the group row the row belongs to (the row itself for a group row), or
        /// -1 when the rows are not grouped.
        /// </summary>
        public int GetGroupRowIndex(int rowIndex)
        {
            while (rowIndex >= 0 && !IsGroupRow(rowIndex))
            {
                rowIndex--;
            }
            return rowIndex;
        }

        /// <summary>
        /// Gets the text of a group row: the grouped column's header, and the value with the number
        /// of its rows.
        /// </summary>
        public GroupDisplayEventArgs GetDisplayValues(int rowIndex)
        {
            IGroupRow group = (IGroupRow)rows[rowIndex];
            GroupDisplayEventArgs args = new GroupDisplayEventArgs();
            args.Header = header;
            args.DisplayValue = string.Format("{0} ({1})", group.Value, group.Count);
            return args;
        }

        /// <summary>
        /// Selects the rows of the group that starts at the group row.
        /// </summary>
        public void SelectGroup(int rowIndex)
        {
            for (int i = rowIndex + 1; i < grid.Rows.Count && !IsGroupRow(i); i++)
            {
                grid.Rows[i].Selected = true;
            }
        }

        public void Dispose()
        {
            DataSource = null;
        }

        /// <summary>
        /// Added and removed items and a reset of the source change the groups; a changed item is
        /// only painted again.
        /// </summary>
        private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                grid.Invalidate();
            }
            else
            {
                ResetGrouping();
            }
        }

        private class GroupRow : IGroupRow
        {
            public GroupRow(object value)
            {
                Value = value;
                Items = new List<object>();
            }

            public object Value { get; private set; }

            public List<object> Items { get; private set; }

            public int Count
            {
                get { return Items.Count; }
            }
        }

        /// <summary>
        /// The rows the grid binds to. It offers the source's properties, reading null from a group
        /// row, so the grid keeps the source's columns.
        /// </summary>
        private class GroupingList : List<object>, ITypedList
        {
            private PropertyDescriptorCollection properties;

            public GroupingList(PropertyDescriptorCollection sourceProperties)
            {
                PropertyDescriptor[] items = new PropertyDescriptor[sourceProperties.Count];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i] = new GroupingPropertyDescriptor(sourceProperties[i]);
                }
                properties = new PropertyDescriptorCollection(items);
            }

            public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
            {
                return properties;
            }

            public string GetListName(PropertyDescriptor[] listAccessors)
            {
                return string.Empty;
            }
        }

        private class GroupingPropertyDescriptor : PropertyDescriptor
        {
            private PropertyDescriptor inner;

            public GroupingPropertyDescriptor(PropertyDescriptor inner) : base(inner)
            {
                this.inner = inner;
            }

            public override Type ComponentType
            {
                get { return typeof(object); }
            }

            public override bool IsReadOnly
            {
                get { return inner.IsReadOnly; }
            }

            public override Type PropertyType
            {
                get { return inner.PropertyType; }
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override object GetValue(object component)
            {
                return component is IGroupRow ? null : inner.GetValue(component);
            }

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                if (!(component is IGroupRow))
                {
                    inner.SetValue(component, value);
                }
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// What a group row shows: "Header: DisplayValue", or nothing when cancelled.
    /// </summary>
    internal class GroupDisplayEventArgs : CancelEventArgs
    {
        public string Header { get; set; }

        public string DisplayValue { get; set; }
    }
}
