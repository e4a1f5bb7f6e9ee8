/*
 * Compares two ListView rows by the text of one column, either as numbers or as case-insensitive
 * strings depending on that column's Tag. The column index and sort order are read on each
 * comparison, so they are set through SortColumn and Order before a sort.
 */
using NnmMessaging.Util;
using System;
using System.Collections;
using System.Windows.Forms;

namespace XRC_9000_Launcher.FormUtil
{
    public class ListViewColumnSorter : IComparer
    {
        private int ColumnToSort;
        private System.Windows.Forms.SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;

        public ListViewColumnSorter()
        {
            ColumnToSort = 0;
            OrderOfSort = System.Windows.Forms.SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        public int Compare(object x, object y)
        {
            int compareResult;
            var listviewX = (ListViewItem)x;
            var listviewY = (ListViewItem)y;

            // A column with no Tag is given ASCENDING the first time it is compared, which marks
            // it as a text column from then on.
            if (listviewX.ListView.Columns[ColumnToSort].Tag == null)
            {
                listviewX.ListView.Columns[ColumnToSort].Tag = CommonConfig.SORT_TYPE.ASCENDING;
            }

            // Only the Tag in the first item's ListView is checked. Numeric text sorts by value,
            // so "9" comes before "10" here, while the text path puts "10" first.
            if ((CommonConfig.SORT_TYPE)listviewX.ListView.Columns[ColumnToSort].Tag == CommonConfig.SORT_TYPE.NUMBERICAL)
            {
                // Convert.ToInt32 throws FormatException on non-numeric text.
                int intX = Convert.ToInt32(listviewX.SubItems[ColumnToSort].Text);
                int intY = Convert.ToInt32(listviewY.SubItems[ColumnToSort].Text);

                if (OrderOfSort == System.Windows.Forms.SortOrder.Ascending)
                {
                    return intX.CompareTo(intY);
                }
                // With order None, every pair compares equal.
                return OrderOfSort == System.Windows.Forms.SortOrder.Descending ? intY.CompareTo(intX) : 0;
            }
            compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text,
                                                        listviewY.SubItems[ColumnToSort].Text);
            
            if (OrderOfSort == System.Windows.Forms.SortOrder.Ascending)
            {
                return compareResult;
            }
            else if (OrderOfSort == System.Windows.Forms.SortOrder.Descending)
            {
                // Descending negates the text result; for example, "apple" against "Banana" gives
                // a negative result ascending and a positive one descending.
                return (-compareResult);
            }

            return 0;   
        }

        public int SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        public System.Windows.Forms.SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }
    }
}
