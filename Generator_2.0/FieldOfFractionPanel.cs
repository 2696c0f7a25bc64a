using System.Collections.Generic;
using System.Windows.Forms;

namespace Generator_2._0
{
    class FieldOfFractionPanel : FieldPanel
    {
        public FieldOfFractionPanel(List<string> attributes, Dictionary<string, string> methods, RichTextBox sourceBox, string name, TextBox info)
            : base(attributes, methods, sourceBox, name, info)
        {
        }

        /// <summary>
        /// Overrides FieldPanel's list: here only the first type is listed, as the numerator/denominator
        /// pair "mem0 &amp; mem1".
        /// </summary>
        protected override void genMemberNames()
        {
            this.listView1.Items.Clear();
            if (attributes.Count > 0)
            {
                ListViewItem item = new ListViewItem(attributes[0]);
                item.SubItems.Add("mem0 & mem1");
                this.listView1.Items.Add(item);
            }
        }

    }
}
