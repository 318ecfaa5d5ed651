using System.Windows.Forms;
using SWConfigDataClientLib.Proxies;

namespace DirectoryHelper.Wizzard
{
    public static class FormHelper
    {
        /// <summary>
        /// Fills the items (Key/Text) of the grid's combo box column from the value list, with an
        /// empty item (key 0) first when addEmptyItem is set.
        /// </summary>
        public static void setValueList(ValueList list, DataGridView grid, string columnName, bool addEmptyItem)
        {
            SimpleValueList items = new SimpleValueList();
            if (addEmptyItem)
                items.Add(new ValueItem(0, ""));
            items.AddRange(list.Values);
            ((DataGridViewComboBoxColumn)grid.Columns[columnName]).DataSource = items;
        }
    }
}
