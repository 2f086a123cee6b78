/*
 * Hosts the action wizard. A WizardStateTraverser over a MainWizard built from the given settings
 * decides which page is current. ShowPage swaps that page into the panel, sets the title and icon,
 * subscribes to the page's validity event and asks the page to validate. Back and Next move the
 * traverser and call ShowPage again. UpdateButtons combines the page's last reported validity with
 * whether the traverser has a previous or next state. The constructor must create the traverser
 * before its first ShowPage call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvoRix.Config_Wizard
{
    /// <summary>
    /// The action wizard's window: shows WizardStateTraverser's current page under its title and
    /// icon, with Back, Next and Finish. Next and Finish follow the page's OnWizardFormChange;
    /// Finish closes with OK once the last page is valid, the pages having written the
    /// ActionControlSettings in place.
    /// </summary>
    public class WizardForm : Form
    {
        private readonly WizardStateTraverser traverser;
        private readonly Panel pagePanel = new Panel { Name = "pagePanel", Dock = DockStyle.Fill, AutoScroll = true };
        private readonly Label title = new Label { Name = "title", Dock = DockStyle.Top, Height = 48, Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold), ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Button btnBack = new Button { Name = "btnBack", Text = "< Back" };
        private readonly Button btnNext = new Button { Name = "btnNext", Text = "Next >" };
        private readonly Button btnFinish = new Button { Name = "btnFinish", Text = "Finish" };
        /// <summary>
        /// The page now in pagePanel; ShowPage detaches the handler from it before replacing it.
        /// </summary>
        private IWizardUserControl page;
        /// <summary>
        /// The last validity the current page reported. It is reset to false on each page change,
        /// so Next and Finish stay disabled until the page reports true.
        /// </summary>
        private bool pageValid;

        public WizardForm(ActionControlSettings settings, DispatchFileSettings fileSettings, DispatchLicenseSettings license,
            IClientManagerReadOnlyInterface clientManager)
        {
            Settings = settings;
            Text = "Action Wizard";
            ClientSize = new Size(720, 480);
            // With RightToLeft flow, the first-added Cancel sits at the right edge, so from left
            // to right the buttons read Back, Next, Finish, Cancel.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { cancel, btnFinish, btnNext, btnBack });
            // The Fill panel is added before the Top and Bottom docked controls, so it takes only
            // the space they leave.
            Controls.Add(pagePanel);
            Controls.Add(title);
            Controls.Add(buttons);
            CancelButton = cancel;
            // These handlers use traverser, which is assigned below; they can only run once the
            // constructor has finished.
            btnBack.Click += (s, e) => { traverser.PrevState(); ShowPage(); };
            btnNext.Click += (s, e) => { traverser.NextState(); ShowPage(); };
            btnFinish.Click += (s, e) => { DialogResult = DialogResult.OK; };

            traverser = new WizardStateTraverser(new MainWizard(settings, fileSettings, license, clientManager));
            ShowPage();
        }

        /// <summary>
        /// The action the pages edit.
        /// </summary>
        public ActionControlSettings Settings { get; private set; }

        public IWizardUserControl CurrentPage
        {
            get { return page; }
        }

        private void ShowPage()
        {
            // Without this, the old page could still change pageValid and the buttons after it has
            // been removed.
            if (page != null) page.OnWizardFormChange -= page_OnWizardFormChange;
            pagePanel.Controls.Clear();
            page = traverser.GetCurrentState();
            Control control = (Control)page;
            if (page.GetWizardLayoutMode() == WizardLayoutMode.DockFull)
            {
                control.Dock = DockStyle.Fill;
            }
            else
            {
                control.Dock = DockStyle.None;
                // Centered pages sit 10 pixels down and are centred across the panel: a 300-wide
                // page in a 720-wide panel starts at x = 210, and a page wider than the panel
                // starts at 0.
                control.Location = new Point(Math.Max(0, (pagePanel.ClientSize.Width - control.Width) / 2), 10);
            }
            pagePanel.Controls.Add(control);
            title.Text = page.GetWizardTitleText();
            title.Image = page.GetWizardTitleIcon();
            page.OnWizardFormChange += page_OnWizardFormChange;
            pageValid = false;
            // The page is expected to answer through OnWizardFormChange, which sets pageValid and
            // updates the buttons.
            page.ValidateWizardControl();
            UpdateButtons();
        }

        private void page_OnWizardFormChange(bool allowNext)
        {
            pageValid = allowNext;
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Back depends only on position, not on validity. Next and Finish are never both
            // enabled, since one needs a next state and the other needs none.
            btnBack.Enabled = traverser.HasPrevious();
            bool hasNext = traverser.HasNext();
            btnNext.Enabled = pageValid && hasNext;
            btnFinish.Enabled = pageValid && !hasNext;
        }
    }
}
