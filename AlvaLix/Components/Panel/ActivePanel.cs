/*
 * A panel that shows one child control at a time: replacing the content clears all earlier
 * children, adds the new control, remembers it and docks it to fill the panel.
 */
using System.Windows.Forms;

namespace AlvaLix.Components.Panel
{
    public class ActivePanel : global::System.Windows.Forms.Panel
    {
        private Control content;
        public Control Content
        {
            get { return this.content; }
        }

        public void ReplaceContent(Control content)
        {
            this.content = content;

            Controls.Clear();
            Controls.Add(content);
            content.Dock = DockStyle.Fill;
        }
    }
}
