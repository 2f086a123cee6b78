/*
 * Declares delegate types for tree menu clicks, renaming, preset selection and dialog buttons. It
 * also declares a generic interface that copies a settings object into a form and back.
 */
using System.Windows.Forms;
using SelvoRix;

namespace SettingsEditor
{
  public delegate void OnTreeNodeMenuItemClickedDel(string item);
  public delegate void Rename(string name);
  public delegate void PresetSelected(GPSViewPreset preset);
  public enum DialogButton { OK, CANCEL };
  public delegate void DialogButtonPressed(DialogButton btn);

  public interface ISettingsControl<T>
  {  
    void SettingsToForm(T settingsObject);

    void FormToSettings(T settingsObject);
  }
}
