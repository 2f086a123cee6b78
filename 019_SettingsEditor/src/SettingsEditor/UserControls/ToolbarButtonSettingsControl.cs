/*
 * Edits which action a toolbar button runs, through one combo box. SettingsToForm reloads the
 * combo's choices from the current action list before selecting the button's ActionId, so actions
 * added since the last load are offered. FormToSettings copies the selected action id back.
 */
using System.Windows.Forms;

namespace SettingsEditor.UserControls {
    /// <summary>
    /// The action a toolbar button runs.
    /// </summary>
    public class ToolbarButtonSettingsControl : UserControl, ISettingsControl<SelvoRix.ToolbarButtonConfig> {
        private readonly ActionSelectionComboBox actionSelectionComboBox = new ActionSelectionComboBox { Name = "actionSelectionComboBox", Location = new System.Drawing.Point(10, 10), Width = 250 };
        private readonly SelvoRix.ActionsSettings actions;

        public ToolbarButtonSettingsControl(SelvoRix.ActionsSettings actions) {
            this.actions = actions;
            Size = new System.Drawing.Size(280, 50);
            Controls.Add(actionSelectionComboBox);
        }

        public void SettingsToForm(SelvoRix.ToolbarButtonConfig settingsObject) {
            actionSelectionComboBox.SetActions(actions.ActionList);
            actionSelectionComboBox.SelectedAction = settingsObject.ActionId;
        }

        public void FormToSettings(SelvoRix.ToolbarButtonConfig settingsObject) {
            settingsObject.ActionId = actionSelectionComboBox.SelectedAction;
        }
    }
}
