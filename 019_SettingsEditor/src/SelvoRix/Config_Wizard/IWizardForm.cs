/*
 * Declares the contract for a wizard page. A page raises an event saying whether Next is allowed,
 * lists the pages that follow it, validates itself, and supplies its layout mode, title text and
 * icon.
 */
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard
{
  public delegate void OnWizardFormChangeDel(bool allowNext);

  public enum WizardLayoutMode { Centered, DockFull };

  public interface IWizardUserControl
  {
    event OnWizardFormChangeDel OnWizardFormChange;
    IWizardUserControl[] GetNextWizardControls();
    void ValidateWizardControl();
    WizardLayoutMode GetWizardLayoutMode();

    string GetWizardTitleText();
    Image GetWizardTitleIcon();
  }

}
