using System;
using System.Windows.Forms;

namespace VALREREL.ZenneLor.Common.Forms.Utils.ComboBoxes
{
    public class ComboBoxUtils
    {
        /// <summary>
        /// Widens the drop-down list of a combo box so its longest item shows in full; it is never
        /// made narrower than the box. A sender that is not a ComboBox is left alone, so the call
        /// may come from any control's event.
        /// </summary>
        public static void SetComboScrollWidth(object sender)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }

            int width = comboBox.Width;
            int scrollBarWidth = comboBox.Items.Count > comboBox.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0;

            foreach (object item in comboBox.Items)
            {
                int itemWidth = TextRenderer.MeasureText(comboBox.GetItemText(item), comboBox.Font).Width + scrollBarWidth;
                if (itemWidth > width)
                {
                    width = itemWidth;
                }
            }

            comboBox.DropDownWidth = width;
        }

        /// <summary>
        /// Selects the first item whose text equals the given text, ignoring case, or else the
        /// first item that contains it ("addr" selects "ADDRESS"). Nothing changes when no item
        /// matches.
        /// </summary>
        public static void HighlightItemInComboBox(ComboBox comboBox, string text)
        {
            int containsIndex = -1;

            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                string itemText = comboBox.GetItemText(comboBox.Items[i]);
                if (String.Compare(itemText, text, true) == 0)
                {
                    comboBox.SelectedIndex = i;
                    return;
                }

                if (containsIndex < 0 && itemText.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    containsIndex = i;
                }
            }

            if (containsIndex >= 0)
            {
                comboBox.SelectedIndex = containsIndex;
            }
        }
    }
}
