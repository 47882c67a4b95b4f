/*
 * A TreeView whose OnPaint fills the client area with a vertical gradient, light gray at the top
 * to white at the bottom, before the base painting runs. The constructor that takes a container
 * registers the tree with it, so the container disposes it along with its other components.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace VALRETECControls
{
    public class GradientTree:TreeView
    {      private System.ComponentModel.Container components = null;
           public GradientTree(IContainer container)
           {
                // container must not be null, because Add is called on it directly.
                container.Add(this);
                InitializeComponent();
           }

           public GradientTree()
           {
                InitializeComponent();
           }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics graphics = e.Graphics;

                // The fill comes before base.OnPaint, so whatever the base draws lands on top of
                // the gradient.
                using (Brush backBrush = new LinearGradientBrush(this.ClientRectangle, Color.LightGray, Color.White, LinearGradientMode.Vertical))
                {
                    graphics.FillRectangle(backBrush, this.ClientRectangle);
                }

                base.OnPaint(e);
            }
            protected override void Dispose( bool disposing )
            {
                if( disposing )
                {
                    if( components != null )
                        components.Dispose();
                }
                base.Dispose( disposing );
            }

            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
            }

    }
}
