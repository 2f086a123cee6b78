/*
 * Edits the audio played before a voice: nothing, a chosen file, or generated tones. The settings
 * constructor first copies the settings into the controls, then sets which controls are enabled,
 * and only then hooks the change events. From then on, any hooked change recomputes the enabled
 * states, writes every control back into the settings and raises the wizard change event. The Test
 * button builds audio from the current settings and plays it through a DirectSound player kept in
 * a field. Browse accepts a file only after a player can be built from its audio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ComponentFactory.Krypton.Toolkit;
using System.Windows.Forms;
using SlimDirectSoundAudio;
using SlimDX.DirectSound;
using SlimDX.Multimedia;
using SelvoRix.Config_Wizard;

namespace SelvoRix.Config_Wizard
{
    public partial class WizardAudioTones : UserControl, IWizardUserControl
    {
        /// <summary>
        /// Rewritten in full by SaveSettings after every hooked change; the Test button builds its
        /// audio from it.
        /// </summary>
        WizardAudioBeforeVoiceSettings settings;
        private event OnWizardFormChangeDel wizardFormChanged;
        public event OnWizardFormChangeDel OnWizardFormChange
        {
            // Lock-free subscribe: combine with a snapshot and retry if another thread replaced
            // the field in between, so no concurrent subscription is lost; remove follows the same
            // pattern.
            add
            { OnWizardFormChangeDel tmp; OnWizardFormChangeDel comb; do { tmp = wizardFormChanged; comb = (OnWizardFormChangeDel)Delegate.Combine(tmp, value); } while (tmp != System.Threading.Interlocked.CompareExchange<OnWizardFormChangeDel>(ref wizardFormChanged, comb, tmp)); }
            remove
            { OnWizardFormChangeDel tmp; OnWizardFormChangeDel rem; do { tmp = wizardFormChanged; rem = (OnWizardFormChangeDel)Delegate.Remove(tmp, value); } while (tmp != System.Threading.Interlocked.CompareExchange<OnWizardFormChangeDel>(ref wizardFormChanged, rem, tmp)); }
        } 

        /// <summary>
        /// Held in a field so playback outlives the click handler and the previous player can be
        /// disposed before the next test.
        /// </summary>
        SlimDirectSoundAudio.DSWavePlayer testPlayer = null;

        /// <summary>
        /// Only builds the controls; settings stays null here, and the members that read it rely on
        /// the constructor below.
        /// </summary>
        public WizardAudioTones()
        {
            InitializeComponent();
        }

        public WizardAudioTones(WizardAudioBeforeVoiceSettings settings)
            : this()
        {
            this.settings = settings;
            // Loading runs before the handlers are attached, so filling the controls neither calls
            // SaveSettings nor raises the wizard change event.
            LoadSettingsToForm();
            
            UpdateFormProperties();
            optionNoTones.CheckedChanged += new EventHandler(OnValueChanged);
            optionPlayFile.CheckedChanged += new EventHandler(OnValueChanged);
            optionPlayTone.CheckedChanged += new EventHandler(OnValueChanged);
            allowSecondTone.CheckedChanged += new EventHandler(OnValueChanged);
            tone1Freq.ValueChanged += new EventHandler(OnValueChanged);
            tone2Freq.ValueChanged += new EventHandler(OnValueChanged);
            tone1Len.ValueChanged += new EventHandler(OnValueChanged);
            tone2Len.ValueChanged += new EventHandler(OnValueChanged);
            repeateTones.ValueChanged += new EventHandler(OnValueChanged);
            tone1Vol.ValueChanged += new EventHandler(OnValueChanged);
            tone2Vol.ValueChanged += new EventHandler(OnValueChanged);
        }

        private void LoadSettingsToForm()
        {
            // A Function value matching none of the three branches leaves all three radio buttons
            // unchecked.
            if (settings.Function == AudioBeforeVoiceEnum.None)
            {
                optionNoTones.Checked = true;
            }
            else if (settings.Function == AudioBeforeVoiceEnum.FromFile)
            {
                optionPlayFile.Checked = true;
            }
            else if (settings.Function == AudioBeforeVoiceEnum.FromToneParams)
            {
                optionPlayTone.Checked = true;
            }
            playFileTextbox.Text = settings.audioFileSettings.AudioFile;
            SetNumericUpDownValue(repeateTones, settings.toneSettings.RepeatTones);
            // The checkbox follows the array length; tones after the second are ignored and are
            // dropped on the next save.
            allowSecondTone.Checked = settings.toneSettings.Tones.Length >= 2;
            if (settings.toneSettings.Tones.Length >= 1)
            {
                SetNumericUpDownValue(tone1Freq, settings.toneSettings.Tones[0].Freq1);
                SetNumericUpDownValue(tone1Len, (decimal)settings.toneSettings.Tones[0].LenInSecs);
                // Volume is stored as a fraction and shown as a percentage: 0.5 becomes 50.
                SetNumericUpDownValue(tone1Vol, (decimal)(settings.toneSettings.Tones[0].Volume * 100f));
            }
            if (settings.toneSettings.Tones.Length >= 2)
            {
                SetNumericUpDownValue(tone2Freq, settings.toneSettings.Tones[1].Freq1);
                SetNumericUpDownValue(tone2Len, (decimal)settings.toneSettings.Tones[1].LenInSecs);
                SetNumericUpDownValue(tone2Vol, (decimal)(settings.toneSettings.Tones[1].Volume * 100f));
            }
        }

        /// <summary>
        /// Clamps into the control's range instead of assigning blindly. For example, a stored
        /// frequency of 4000 shows as 3000 and a repeat count of 0 shows as 1, the designer
        /// minimum.
        /// </summary>
        private void SetNumericUpDownValue(KryptonNumericUpDown ctrl, decimal value)
        {
            if (value < ctrl.Minimum)
            {
                ctrl.Value = ctrl.Minimum;
            }
            else if (value > ctrl.Maximum)
            {
                ctrl.Value = ctrl.Maximum;
            }
            else
            {
                ctrl.Value = value;
            }
        }

        /// <summary>
        /// Writes every field whatever mode is chosen, so file and tone values survive a mode
        /// switch. The tone list always holds tone 1 and holds tone 2 only when its checkbox is
        /// ticked.
        /// </summary>
        private void SaveSettings()
        {
            if (optionNoTones.Checked)
            {
                settings.Function = AudioBeforeVoiceEnum.None;
            }
            else if (optionPlayFile.Checked)
            {
                settings.Function = AudioBeforeVoiceEnum.FromFile;
            }
            else if (optionPlayTone.Checked)
            {
                settings.Function = AudioBeforeVoiceEnum.FromToneParams;
            }
            settings.audioFileSettings.AudioFile = playFileTextbox.Text;
            // The control has no decimal places, so the int cast keeps the whole count.
            settings.toneSettings.RepeatTones = (int)repeateTones.Value;
            List<ToneParams> ps = new List<ToneParams>();
            // Percentage back to fraction: 50 becomes 0.5f.
            ps.Add(new ToneParams((int)tone1Freq.Value, (float)tone1Len.Value, ((float)tone1Vol.Value) / 100f));
            if (allowSecondTone.Checked)
            {
                ps.Add(new ToneParams((int)tone2Freq.Value, (float)tone2Len.Value, ((float)tone2Vol.Value)/ 100f));
            }
            settings.toneSettings.Tones = ps.ToArray();
        }

        /// <summary>
        /// The file and tone groups are enabled only under their own option, and the repeat count
        /// only alongside a second tone.
        /// </summary>
        private void UpdateFormProperties()
        {
            playFilePanel.Enabled =optionPlayFile.Checked;
            tonePanel.Enabled = optionPlayTone.Checked;
            tone2Len.Enabled = allowSecondTone.Checked;
            tone2Freq.Enabled = allowSecondTone.Checked;
            tone2Vol.Enabled = allowSecondTone.Checked;
            repeateTones.Enabled = allowSecondTone.Checked;
            // Test is hidden for "No tones"; its text follows whichever of the two other options
            // is checked.
            playButton.Visible = optionPlayFile.Checked || optionPlayTone.Checked;
            if (optionPlayFile.Checked)
                playButton.Text = "Play File";
            if(optionPlayTone.Checked)
                playButton.Text = "Play Tones";
        }

        /// <summary>
        /// Order matters: enabled states first, then save, then tell the wizard the page changed
        /// (always passes true).
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateFormProperties();
            SaveSettings();
            if (wizardFormChanged != null)
                wizardFormChanged(true);
        }
        #region IWizardUserControl Members

        public string GetWizardTitleText()
        {
            return "Audio tones before voice";
        }

        public Image GetWizardTitleIcon()
        {
            return CommonImages.GetImage(CommonImageEnum.Bell, 40);
        }

        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        public IWizardUserControl[] GetNextWizardControls()
        {
            return null;
        }

        public void ValidateWizardControl()
        {
            // Validation goes through the same path, so settings are rewritten and the change
            // event fires even with no user edit.
            OnValueChanged(null, null);
        }
        #endregion

        /// <summary>
        /// Any earlier test player is disposed first, so tests never overlap; an exception from
        /// generating or playing is shown in a message box.
        /// </summary>
        private void playButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (testPlayer != null)
                {
                    testPlayer.Dispose();
                    testPlayer = null;
                }
                // Reads settings, which the change handlers have already saved.
                IAudioBeforeVoiceGenerator generator = IAudioBeforeVoiceGenerator.Create(settings);
                // Audio is fed as 11025 Hz, 16-bit, mono PCM, the same format the browse check
                // uses.
                testPlayer = new SlimDirectSoundAudio.DSWavePlayer(new DeviceInformation(), generator.CreateAudioData(), new PCMWaveFormat(11025, 16, 1));
                testPlayer.Play();
            }
            catch (Exception ex)
            {
                KryptonMessageBox.Show(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Validation is by trial: generate the file's audio and build a player that is disposed at
        /// once. Only when both succeed is the path shown and saved.
        /// </summary>
        private void browseFileBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // make sure player supports this file
                    AudioFileBeforeVoiceSettings as1  = new AudioFileBeforeVoiceSettings();
                    as1.AudioFile = openFileDialog.FileName;
                    FileBeforeVoiceGenerator generator = new FileBeforeVoiceGenerator(as1.AudioFile);
                    byte[] audioData =  ((IAudioBeforeVoiceGenerator)generator).CreateAudioData();
                    // try to open a player with this file. this will throw if file is not supported
                    using (SlimDirectSoundAudio.DSWavePlayer player = new DSWavePlayer(new DeviceInformation(), audioData, new PCMWaveFormat(11025, 16, 1)))
                    {}
                    // if successfull, show the file name.
                    playFileTextbox.Text = openFileDialog.FileName;
                    // Text changes on this textbox aren't hooked, so the save happens here
                    // directly and no wizard change event is raised.
                    SaveSettings();
                }
                catch (Exception ex)
                {
                    // On failure the box is cleared and the error shown; settings are not saved
                    // here.
                    playFileTextbox.Text = "";
                    KryptonMessageBox.Show(this, ex.Message);
                }
            }
        }
    }
}
