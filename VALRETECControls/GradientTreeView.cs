using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.ComponentModel;

namespace VALRETECControls
{
    /// <summary>
    /// Tree view whose non-root nodes expand their whole subtree.
    /// </summary>
    public class GradientTreeView : TreeViewWithPaint
    {
        private System.ComponentModel.Container components = null;

        public GradientTreeView()
        {
            InitializeComponent();
            this.Paint += new PaintEventHandler(this.GradientTreeView_Paint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container(); 
        }
        #endregion
        private void GradientTreeView_Paint(object sender, PaintEventArgs e)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle,
            Color.White, Color.LightGray, LinearGradientMode.Vertical))
            {
            }
        }

        /// <summary>
        /// Expand All nodes
        /// </summary>
        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            // Only nodes below the top level expand fully. Expanding a root shows just its direct
            // children, which keeps the top of the tree compact.
            if (e.Node.Parent != null)
            {
                e.Node.ExpandAll();
            }
            base.OnAfterExpand (e);
        }
    }

}
