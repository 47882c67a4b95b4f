// Stand-in for a third-party wizard control that no package registry serves. Written from the
// calls dlgWiz makes: a Wizard that holds WizardPages and moves between them with Back, Next,
// Cancel and, on the last page, Finish; a header with the page's title, description and header
// image, and the welcome image on welcome and finish pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CristiPotlog.Controls
{
    public enum WizardPageStyle
    {
        Standard,
        Welcome,
        Finish
    }

    public class WizardPage : Panel
    {
        private string _title = string.Empty;
        private string _description = string.Empty;
        private WizardPageStyle _style = WizardPageStyle.Standard;

        public WizardPage()
        {
            this.BackColor = SystemColors.Control;
            this.Visible = false;
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; Invalidate(); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; Invalidate(); }
        }

        public WizardPageStyle Style
        {
            get { return _style; }
            set { _style = value; Invalidate(); }
        }

        /// <summary>
        /// Standard pages get a white header band with the header image at its right; welcome and
        /// finish pages show the welcome image at their left, with the text beside it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Wizard wizard = this.Parent as Wizard;
            Rectangle text;
            if (_style == WizardPageStyle.Standard)
            {
                e.Graphics.FillRectangle(Brushes.White, 0, 0, Width, 64);
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 64, Width, 64);
                if (wizard != null && wizard.HeaderImage != null)
                    e.Graphics.DrawImage(wizard.HeaderImage, Width - 60, 8, 48, 48);
                text = new Rectangle(12, 8, Width - 84, 52);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, 0, 0, Width, Height);
                if (wizard != null && wizard.WelcomeImage != null)
                    e.Graphics.DrawImage(wizard.WelcomeImage, 0, 0, 164, Height);
                text = new Rectangle(176, 12, Width - 188, Height - 24);
            }
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(_title, bold, Brushes.Black, text.Left, text.Top);
                e.Graphics.DrawString(_description, Font, Brushes.Black,
                    new RectangleF(text.Left + 8, text.Top + 20, text.Width - 8, text.Height - 20));
            }
        }
    }

    public class Wizard : UserControl
    {
        public delegate void AfterSwitchPagesEventHandler(object sender, AfterSwitchPagesEventArgs e);

        public class AfterSwitchPagesEventArgs : EventArgs
        {
            private readonly int _oldIndex;
            private readonly int _newIndex;

            public AfterSwitchPagesEventArgs(int oldIndex, int newIndex)
            {
                _oldIndex = oldIndex;
                _newIndex = newIndex;
            }

            public int OldIndex { get { return _oldIndex; } }
            public int NewIndex { get { return _newIndex; } }
        }

        public event AfterSwitchPagesEventHandler AfterSwitchPages;

        private readonly List<WizardPage> _pages = new List<WizardPage>();
        private readonly Button btnBack = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnCancel = new Button();
        private int _selectedIndex = -1;

        public Wizard()
        {
            btnBack.Name = "btnBack";
            btnBack.Text = "< Back";
            btnNext.Name = "btnNext";
            btnNext.Text = "Next >";
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            foreach (Button b in new[] { btnBack, btnNext, btnCancel })
            {
                b.Size = new Size(75, 23);
                b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                this.Controls.Add(b);
            }
            btnBack.Click += delegate { Back(); };
            btnNext.Click += delegate { Next(); };
            btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        public List<WizardPage> Pages
        {
            get { return _pages; }
        }

        public Image HeaderImage { get; set; }

        public Image WelcomeImage { get; set; }

        public bool NextEnabled
        {
            get { return btnNext.Enabled; }
            set { btnNext.Enabled = value; }
        }

        public void Next()
        {
            if (_selectedIndex < _pages.Count - 1)
                ActivatePage(_selectedIndex + 1);
        }

        public void Back()
        {
            if (_selectedIndex > 0)
                ActivatePage(_selectedIndex - 1);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int bottom = this.ClientSize.Height - 35;
            btnBack.Location = new Point(this.ClientSize.Width - 255, bottom);
            btnNext.Location = new Point(this.ClientSize.Width - 175, bottom);
            btnCancel.Location = new Point(this.ClientSize.Width - 87, bottom);
            if (_selectedIndex < 0 && _pages.Count > 0)
                ActivatePage(0);
        }

        /// <summary>
        /// Shows the page at newIndex alone and sets the buttons for it: no Back on the first page,
        /// and on a finish page Cancel becomes Finish. AfterSwitchPages follows.
        /// </summary>
        private void ActivatePage(int newIndex)
        {
            int oldIndex = _selectedIndex;
            _selectedIndex = newIndex;
            WizardPage page = _pages[newIndex];
            foreach (WizardPage p in _pages)
                p.Visible = p == page;
            page.BringToFront();
            bool finish = page.Style == WizardPageStyle.Finish;
            btnBack.Enabled = newIndex > 0 && !finish;
            btnNext.Enabled = newIndex < _pages.Count - 1 && !finish;
            btnCancel.Text = finish ? "Finish" : "Cancel";
            if (oldIndex >= 0 && AfterSwitchPages != null)
                AfterSwitchPages(this, new AfterSwitchPagesEventArgs(oldIndex, newIndex));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Form form = this.FindForm();
            if (form == null)
                return;
            form.DialogResult = _pages[_selectedIndex].Style == WizardPageStyle.Finish ? DialogResult.OK : DialogResult.Cancel;
            form.Close();
        }
    }
}
