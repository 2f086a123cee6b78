using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>The licence import at the console's start: no hardware key is plugged in here, so it is refused.</summary>
[Collection("Console")]
public class LicenceImportTests : GuiTestBase
{
    [Fact]
    public void WithoutAHardwareKeyTheChosenLicenceIsRefusedAndMainEnds()
    {
        string file = typeof(LicenceImportTests).Assembly.Location;
        Assert.Equal("The license was not imported: no hardware key was found.", Boxed(SelvoRix.Program.Main, answer: DialogResult.Yes, handle: f =>
        {
            Control[] controls = f.Controls.Cast<Control>().ToArray();
            ComboBox name = controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            Button open = controls.OfType<Button>().Single(b => b.Text == "Open");
            // Mono's dialog refuses any file while the folder it shows (the last one used, or the Desktop) is missing: the file's folder first.
            name.Text = Path.GetDirectoryName(file);
            open.PerformClick();
            name.Text = file;
            open.PerformClick();
            return true;
        }));
        Assert.False(File.Exists(Path.Combine(Application.StartupPath, "License.key")));
    }
}
