// Stand-in for the TreeEx library (outside code, not served by any registry): TreeLE, a TreeView whose label edits
// are checked by a ValidateLabelEdit handler with the typed text before they end; a refused edit stays open with
// the handler's text, an accepted one keeps the text that the AfterLabelEdit handler set. Written for Mono's
// TreeView, which fills its edit box before BeforeLabelEdit, gives a null label on Escape or when nothing was
// typed, and writes the label over the node after AfterLabelEdit unless that cancels. AfterLabelEdit gets that
// null label as a TreeView gives it, and a null label leaves the node's text as it is.
using System;
using System.Windows.Forms;

namespace TreeEx
{
    public class ValidateLabelEditEventArgs : EventArgs
    {
        public string Label { get; set; }
        public bool Cancel { get; set; }

        public ValidateLabelEditEventArgs(string label)
        {
            Label = label;
        }
    }

    public class TreeLE : TreeView
    {
        public delegate void ValidateLabelEditEventHandler(object sender, ValidateLabelEditEventArgs e);

        public event ValidateLabelEditEventHandler ValidateLabelEdit;

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            //The edit box shows the text as the handler left it
            if (!e.CancelEdit)
            {
                foreach (Control control in Controls)
                {
                    TextBox editBox = control as TextBox;
                    if (editBox != null)
                    {
                        editBox.Text = e.Node.Text;
                        editBox.SelectAll();
                    }
                }
            }
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            TreeNode node = e.Node;
            string text = node.Text;
            ValidateLabelEditEventArgs validate = new ValidateLabelEditEventArgs(e.Label);
            if (e.Label != null && ValidateLabelEdit != null)
                ValidateLabelEdit(this, validate);
            //Cancelled, the TreeView leaves the node's text as set here (Mono cancels at once: do it before BeginEdit)
            e.CancelEdit = true;
            if (validate.Cancel)
            {
                node.Text = validate.Label;
                node.BeginEdit();
            }
            else
            {
                NodeLabelEditEventArgs after = new NodeLabelEditEventArgs(node, e.Label);
                base.OnAfterLabelEdit(after);
                if (!after.CancelEdit && after.Label != null && node.Text == text)
                    node.Text = after.Label;
            }
        }
    }
}
