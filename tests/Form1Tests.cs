using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApplication1.Tests
{
    /// <summary>
    /// Drives the windows as a user does: Form1 is shown, its buttons are clicked, and the windows
    /// they open are found among the open forms.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        Form1 form1 = new Form1();

        public Form1Tests()
        {
            form1.Show();
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }

        static T find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        static T open_form<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Single();
        }

        [Fact]
        public void help_window_lists_form1_types_and_describes_the_pick()
        {
            find<Button>(form1, "show_help").PerformClick();
            helper help = open_form<helper>();
            ComboBox events = find<ComboBox>(help, "comboBox1");
            ComboBox rewards = find<ComboBox>(help, "comboBox2");
            Label details = find<Label>(help, "label1");

            Assert.Equal(help.ev_details.Cast<ArrayList>().Select(entry => ((string)entry[0]).TrimEnd('\n')),
                form1.ev_types_box.Items.Cast<string>());
            Assert.Equal(help.re_details.Cast<ArrayList>().Select(entry => ((string)entry[0]).TrimEnd('\n')),
                form1.re_types_box.Items.Cast<string>());

            events.SelectedIndex = form1.ev_types_box.Items.IndexOf("STORY_FLEET_BOUNCED");
            Assert.StartsWith("Event Type Name: STORY_FLEET_BOUNCED\nExplanation: Triggers", details.Text);
            Assert.EndsWith("passing through.\nEvent_Param1: Planet Name\n", details.Text);

            rewards.SelectedIndex = form1.re_types_box.Items.IndexOf("SET_FLAG");
            Assert.Equal(-1, events.SelectedIndex);
            Assert.StartsWith("Reward Type Name: SET_FLAG\nExplanation: Creates", details.Text);
            Assert.EndsWith("\nReward_Param1: Flag Name\nReward_Param2: Flag Value\n", details.Text);
        }
    }
}
