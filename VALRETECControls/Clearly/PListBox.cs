/*
 * A checked list in which a single shared "..." button moves onto whichever row is selected,
 * clicked or dragged over. Rows are owner-drawn at 20 pixels high, and the button's height follows
 * the row. RelocateBrowseButton places the button flush against the row's right edge. Clicking it
 * hands the selected DBObjectType to the IBrowser, by default an OpenDBObjectBrowser, and reads
 * its Value. Public helpers add, remove and reorder rows while keeping the selection, and when
 * moving they also keep the check state.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using VALRETECControls;
using Common;

namespace Clearly
{
    /// <summary>
    /// Implements Checkbox list with browse button in each row
    /// </summary>
    public class PListBox : CheckedListBox
    {
        private const bool c_LabelEdit = false;

        public bool LabelEdit;

        public Button btnBrowse = new Button();

        #region Private Member variables
        /// <summary>
        /// This is the default browser, and the Browser property can replace it.
        /// </summary>
        private IBrowser iBrowser = new OpenDBObjectBrowser();
        #endregion

        public PListBox()
        {
          this.ScrollAlwaysVisible = false;

            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(20, 20);
            btnBrowse.BackColor = SystemColors.Control;
            btnBrowse.Text = "...";
            btnBrowse.Click+=new EventHandler(btnBrowse_Click);
            // Focus that lands on the button is handed straight back to the list.
            btnBrowse.GotFocus += new EventHandler(BrowseButtonGotFocus);

            CheckOnClick = true;

            // The button starts hidden as a child of the list. It only appears once
            // RelocateBrowseButton is given a valid row.
            btnBrowse.Hide();
            this.Controls.Add(btnBrowse);
            // OwnerDrawVariable makes OnMeasureItem run for each item, and that is where the
            // 20-pixel height is set.
            this.DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// The ListBox is resized, need to reposition the browse button over the selected item
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Keeps the button on the selected row after a size change. With no selection (-1) the
            // button stays where it is.
            RelocateBrowseButton(this.SelectedIndex);
        }
        private void BrowseButtonGotFocus(object sender, EventArgs e)
        {
            this.Focus();
        }


        protected override void OnGotFocus(EventArgs e)
        {
        }
        public IBrowser Browser
        {
            get { return iBrowser; }
            set { iBrowser = value; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // A blank row from NewItem names no object type, so there is nothing to browse.
            if (!(this.SelectedItem is DBObjectType)) return;
            // The type is set before Value is read, because OpenDBObjectBrowser builds its dialog
            // from that type.
            this.iBrowser.ObjectType = (DBObjectType) this.SelectedItem;
            ArrayList arr = this.iBrowser.Value;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // When the control has a Site, as in a designer, it returns before any size is set.
            if (this.Site != null) return;

            if (e.Index > -1)
            {
                e.ItemHeight = 20;
                // For example, a list 168 wide with the 20-wide button gives items 148 wide.
                e.ItemWidth = this.Width - this.btnBrowse.Width;
            }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (this.Site != null) return;

            if (e.Index > -1)
            {
                // The button height follows the drawn row, so it matches the 20-pixel rows set in
                // OnMeasureItem.
                this.btnBrowse.Height = e.Bounds.Height;
            }
            base.OnDrawItem(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A point below the last row gives -1 and leaves the button in place. The move happens
            // before the base handling.
            int idx = IndexFromPoint(e.X, e.Y);
            RelocateBrowseButton(idx);
            //If the user right-clicked on an item, highlight the item under the mouse
            if ((idx != -1) && (idx != 0xffff) && (e.Button == MouseButtons.Right))
                Select(idx);

            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // User has dragged on the control, show the browse button on the item under the cursor
            if (e.Button == MouseButtons.Left)
            {
                // Only drags with the left button move the button.
                RelocateBrowseButton(IndexFromPoint(e.X, e.Y));
            }
        }
        private void Select(int index)
        {
            this.SelectedIndex = index;
        }

        public void HighlightNext()
        {
            // Past the last row the index is out of range, and the ListBox setter throws
            // ArgumentOutOfRangeException.
            this.SelectedIndex = this.SelectedIndex + 1;
        }

        public void HighlightPrevious()
        {
            // At row 0 this sets -1, which clears the selection. The button stays put because
            // OnSelectedIndexChanged ignores -1.
            this.SelectedIndex = this.SelectedIndex - 1;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // -1 means nothing is selected, so the button is left where it is.
            if (this.SelectedIndex > -1)
            {
                RelocateBrowseButton(this.SelectedIndex);
            }
        }
        private void RelocateBrowseButton(int index)
        {
            // Needs a non-empty list and an index of 0 or more; otherwise the button keeps both
            // its place and its visibility.
            if ((Items.Count > 0) && (index > -1))
            {
                Rectangle rect = this.GetItemRectangle(index);
                // For example, a row at (0,40) that is 148 wide, with the 20-wide button, puts the
                // button at (128,40).
                this.btnBrowse.Location = new Point(rect.X + rect.Width - this.btnBrowse.Width, rect.Y);
                btnBrowse.Show();
            }
        }
        public void NewItem()
        {
            // The blank row holds no DBObjectType, so btnBrowse_Click does nothing for it.
            // Selecting the row moves the button onto it.
            this.Items.Add(String.Empty);
            Select(Items.Count - 1);
        }
        public void RemoveSelected()
        {
            if (Items.Count > 0 && this.SelectedIndex > -1)
            {
                int index = this.SelectedIndex;
                Items.RemoveAt(index);
                if (Items.Count > 0)
                    this.SelectedIndex = index == 0 ? 0 : index - 1;
            }
            // Once the list is empty the button is hidden here, since RelocateBrowseButton never
            // hides it.
            if (Items.Count == 0)
                btnBrowse.Hide();
        }
        public void MoveSelectedUp()
        {
            int index = this.SelectedIndex;
            if (index > 0)
            {
                Object selected = this.SelectedItem;
                // The check state is read before RemoveAt, because the reinserted item would
                // otherwise come back unchecked.
                bool isChecked = GetItemChecked(index);
                Items.RemoveAt(index);
                Items.Insert(index - 1, selected);
                SetItemChecked(index - 1, isChecked);
                this.SelectedIndex = index - 1;
            }
        }
        public void MoveSelectedDown()
        {
            int index = this.SelectedIndex;
            // index + 1 < Items.Count stops the last row from moving; with 4 rows, index 3 is left
            // alone.
            if (index > -1 && index + 1 < Items.Count)
            {
                Object selected = this.SelectedItem;
                bool isChecked = GetItemChecked(index);
                Items.RemoveAt(index);
                Items.Insert(index + 1, selected);
                SetItemChecked(index + 1, isChecked);
                this.SelectedIndex = index + 1;
            }
        }
    }
}
