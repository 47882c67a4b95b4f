/*
 * Hosts a PListBox that fills the control and seeds it with the four DBObjectType values: tables,
 * views, procedures and functions, in that order. The constructor stores the host in the inner
 * list's Tag. OnResize keeps the control at least 168 pixels wide, which is the designer width. A
 * private helper can swap one colour for another in a button's image.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Clearly
{
    public class ListBoxEx : System.Windows.Forms.UserControl
    {

        protected override void Dispose(bool disposing)
        {
        if(disposing && (components != null))
        {
        components.Dispose();
        }
        base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new Clearly.PListBox();
            this.SuspendLayout();
            //
            // listBox1
            //
            this.listBox1.CheckOnClick = true;
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.ScrollAlwaysVisible = true;
            this.listBox1.Size = new System.Drawing.Size(168, 349);
            this.listBox1.TabIndex = 5;
            //
            // ListBoxEx
            //
            this.Controls.Add(this.listBox1);
            this.Name = "ListBoxEx";
            this.Size = new System.Drawing.Size(168, 360);
            this.ResumeLayout(false);
        }
        #region Component Designer generated code
        private Clearly.PListBox listBox1;
        private System.ComponentModel.Container components = null;
        #endregion

        public ListBoxEx()
        {

            InitializeComponent();
            // Tag holds a reference back to this host control, so the inner list can be traced to
            // it.
            listBox1.Tag = this;

            listBox1.Items.AddRange(new object[] { Common.DBObjectType.TABLES, Common.DBObjectType.VIEWS, Common.DBObjectType.PROCEDURES, Common.DBObjectType.FUNCTIONS });
        }


        protected override void OnResize(EventArgs e)
        {
            Size sz = this.Size;
            // A width below 168 is pushed back to 168 and the height is kept, so a resize to
            // 120x300 becomes 168x300. Setting Size here can raise a further resize, which then
            // passes the check.
            if (sz.Width < 168)
                this.Size = new Size(168, this.Size.Height);

            base.OnResize(e);
        }

        /// <summary>
        /// Copies the button image pixel by pixel into a new 16x16 bitmap, writing colorTo wherever
        /// R, G and B match colorFrom; alpha plays no part in the match. The loops run over the
        /// source's width and height, so the source must be at most 16x16. Only btn.Image is
        /// replaced.
        /// </summary>
        private void ReplaceColor(Color colorFrom, Color colorTo, ref Button btn)
        {
            Color col;
            Bitmap b = new Bitmap(16, 16);
            Bitmap bmp = (Bitmap)btn.Image;

            //Iterate through the bitmap's pixels
            for (int i = 0; i < bmp.Width; i++)
                for (int a = 0; a < bmp.Height; a++)
                {
                    //Get the values of the current bmp
                    col = bmp.GetPixel(i, a);

                    //When the selected color is found, change it
                    if ((col.R == colorFrom.R) && (col.G == colorFrom.G) && (col.B == colorFrom.B))
                        b.SetPixel(i, a, colorTo);
                    else
                        b.SetPixel(i, a, col);
                }

            //Show the changes in the control
            btn.Image = b;
        }
    }
}
