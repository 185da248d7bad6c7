/******************************************************************
 
 파일명 : ListViewHelper.cs
 
 설  명 : ListView 항목 추가, 열 너비 맞춤
 
*******************************************************************/
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorlaVik
{
    /// <summary>
    /// Extension helpers that add rows as item text plus sub items and size columns; the two-column
    /// AddItem overloads all end in the colour variant.
    /// </summary>
    public static class ListViewHelper
    {
        // 이름과 값 두 열. 값은 그 색으로.
        public static void AddItem(this ListView lv, string name, string value, Color fore)
        {
            // The item is created with UseItemStyleForSubItems false, which is what lets the value
            // sub item keep fore rather than the item's style.
            lv.AddItem(name, false).AddSubItem(value, fore);
        }

        public static void AddItem(this ListView lv, string name, string value) => lv.AddItem(name, value, lv.ForeColor);

        public static void AddItem(this ListView lv, string name) => lv.AddItem(name, "");

        // UseItemStyleForSubItems 가 false 면 부항목이 제 색을 가진다.
        public static ListViewItem AddItem(this ListView lv, string text, bool UseItemStyleForSubItems)
        {
            ListViewItem lvi = lv.Items.Add(text);
            lvi.UseItemStyleForSubItems = UseItemStyleForSubItems;
            return lvi;
        }

        public static void AddSubItem(this ListViewItem lvi, string text) => lvi.SubItems.Add(text);

        /// <summary>
        /// SubItems.Add returns the new sub item, so its ForeColor is set directly; the colour
        /// shows only when the item's UseItemStyleForSubItems is false.
        /// </summary>
        public static void AddSubItem(this ListViewItem lvi, string text, Color fore) => lvi.SubItems.Add(text).ForeColor = fore;

        public static void AddSubItem(this ListViewItem lvi, string text, Color fore, Color back)
            => lvi.SubItems.Add(text, fore, back, lvi.Font);

        // 열 너비를 내용과 머리글 중 넓은 쪽에 맞춘다.
        public static void AutoResizeContent(this ListView lv)
        {
            foreach (ColumnHeader ch in lv.Columns)
            {
                ch.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                // The HeaderSize resize overwrites Width, so the content width is saved first;
                // e.g. content 60 and header 90 leaves 90.
                int iWidth = ch.Width;
                ch.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                ch.Width = Math.Max(iWidth, ch.Width);
            }
        }
    }
}
