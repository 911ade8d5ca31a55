/*
 * Each test drives the windows the way a user would, and gets its own shown Form1 and its own
 * temporary folder, both removed in Dispose. Most input goes through controls. The tree's node
 * click is raised by reflection, so it sets Form1.selectedNode before a context-menu item acts on
 * it. The help window and the picker are found in Application.OpenForms, which the whole process
 * shares; that is why tests do not run in parallel. A tree and a script file are compared as lines
 * of the form "event tag=text", so order, tags and texts must all match.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Forms;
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
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so no tree state carries over
        /// from one test to the next.
        /// </summary>
        Form1 form1 = new Form1();
        /// <summary>
        /// A random name under the temp path, created in the constructor and deleted recursively in
        /// Dispose along with every script a test wrote.
        /// </summary>
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Three events: Intro and Third set the flags INTRO_DONE and THIRD_DONE, and Second
        /// carries a Branch and two Prereqs. The flag test's Replace matches the tab-indented lines
        /// of this text.
        /// </summary>
        const string script = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Story>
	<Event Name=""Intro"">
		<Event_Type>STORY_ELAPSED</Event_Type>
		<Event_Param1>5</Event_Param1>
		<Reward_Type>SET_FLAG</Reward_Type>
		<Reward_Param1>INTRO_DONE</Reward_Param1>
		<Reward_Param2>1</Reward_Param2>
	</Event>
	<Event Name=""Second"">
		<Event_Type>STORY_TRIGGER</Event_Type>
		<Reward_Type>CREDITS</Reward_Type>
		<Reward_Param1>500</Reward_Param1>
		<Branch>Tutorial</Branch>
		<Prereq>Intro Third</Prereq>
		<Prereq>Third</Prereq>
	</Event>
	<Event Name=""Third"">
		<Event_Type>STORY_FLAG</Event_Type>
		<Event_Param1>INTRO_DONE</Event_Param1>
		<Reward_Type>SET_FLAG</Reward_Type>
		<Reward_Param1>THIRD_DONE</Reward_Param1>
	</Event>
</Story>";

        public Form1Tests()
        {
            // Showing the form creates its controls, so Focus and Focused behave as they do for a
            // user.
            form1.Show();
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The list is copied first, because closing a form removes it from OpenForms while the
            // loop runs. This also closes pickers and help windows a test left open.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            Directory.Delete(folder, true);
        }

        string write_file(string name, string text)
        {
            string file = Path.Combine(folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Right-clicks a node, as the tree reports it, then picks an item of its context menu.
        /// </summary>
        void choose(TreeNode node, string item)
        {
            // OnNodeMouseClick is protected, so it is invoked by reflection. It raises
            // NodeMouseClick, and Form1's handler stores the node as selectedNode, as a real
            // right-click would.
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form1.treeView1, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0) });
            // Single fails if the node's menu has no item with this text or has more than one, so
            // a node given the wrong menu fails here.
            node.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(menu_item => menu_item.Text == item).PerformClick();
        }

        /// <summary>
        /// One line an element: the event's name, then the element's tag and text.
        /// </summary>
        static string[] tree_lines(TreeView tree)
        {
            // For example, the node for Intro's Event_Param1 becomes "Intro Event_Param1=5".
            return tree.Nodes.Cast<TreeNode>().SelectMany(event_node => event_node.Nodes.Cast<TreeNode>()
                .Select(node => event_node.Text + " " + node.ToolTipText + "=" + node.Text)).ToArray();
        }

        static string[] file_lines(string file)
        {
            // Builds the same line format from the XML, so an equal array means the same events,
            // tags and texts in the same order.
            return XDocument.Load(file).Root.Elements("Event").SelectMany(ev => ev.Elements()
                .Select(element => (string)ev.Attribute("Name") + " " + element.Name + "=" + element.Value)).ToArray();
        }

        static T find<T>(Control parent, string name) where T : Control
        {
            // Searches nested controls too; exactly one match is required.
            return (T)parent.Controls.Find(name, true).Single();
        }

        static T open_form<T>() where T : Form
        {
            // Fails if the click opened no window of this type, or if one from an earlier step is
            // still open.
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

            // add_event_Click indexes helper's lists by the type boxes' SelectedIndex, so the two
            // lists must match item for item, in order.
            Assert.Equal(help.ev_details.Cast<ArrayList>().Select(entry => ((string)entry[0]).TrimEnd('\n')),
                form1.ev_types_box.Items.Cast<string>());
            Assert.Equal(help.re_details.Cast<ArrayList>().Select(entry => ((string)entry[0]).TrimEnd('\n')),
                form1.re_types_box.Items.Cast<string>());

            events.SelectedIndex = form1.ev_types_box.Items.IndexOf("STORY_FLEET_BOUNCED");
            Assert.StartsWith("Event Type Name: STORY_FLEET_BOUNCED\nExplanation: Triggers", details.Text);
            Assert.EndsWith("passing through.\nEvent_Param1: Planet Name\n", details.Text);

            rewards.SelectedIndex = form1.re_types_box.Items.IndexOf("SET_FLAG");
            // Picking a reward type clears the event pick, and the label then describes the
            // reward.
            Assert.Equal(-1, events.SelectedIndex);
            Assert.StartsWith("Reward Type Name: SET_FLAG\nExplanation: Creates", details.Text);
            Assert.EndsWith("\nReward_Param1: Flag Name\nReward_Param2: Flag Value\n", details.Text);
        }

        [Fact]
        public void a_saved_script_loads_back_with_the_same_events_tags_and_texts()
        {
            string original = write_file("story.xml", script);
            string saved = Path.Combine(folder, "saved.xml");

            // Load, save, then reload the saved file; the tree must equal the original file's
            // lines.
            form1.load_script(original);
            form1.save_script(saved);
            form1.load_script(saved);

            Assert.Equal(file_lines(original), tree_lines(form1.treeView1));
            Assert.Equal(new[] { "Intro", "Second", "Third" }, form1.treeView1.Nodes.Cast<TreeNode>().Select(node => node.Text));
        }

        [Theory]
        [InlineData("<?xml version=\"1.0\"?><Scenario><Event Name=\"X\"/></Scenario>")]
        [InlineData("not a script")]
        public void a_file_that_is_not_a_story_script_throws_and_keeps_the_tree(string text)
        {
            form1.load_script(write_file("story.xml", script));

            // The second load must throw, both for a root other than Story and for text that is
            // not XML, and the tree from the first load must stay intact.
            Assert.ThrowsAny<Exception>(() => form1.load_script(write_file("other.xml", text)));
            Assert.Equal(file_lines(Path.Combine(folder, "story.xml")), tree_lines(form1.treeView1));
        }

        [Fact]
        public void add_event_adds_the_type_and_a_node_for_each_parameter_that_helper_lists()
        {
            find<TextBox>(form1, "event_name_box").Text = "Pay";
            form1.ev_types_box.SelectedItem = "STORY_ELAPSED";
            form1.re_types_box.SelectedItem = "CREDITS";
            form1.add_event.PerformClick();
            find<TextBox>(form1, "event_name_box").Text = "Next";
            form1.ev_types_box.SelectedItem = "STORY_TRIGGER";
            // The reward box was not touched, so Next keeps CREDITS. STORY_TRIGGER adds only its
            // type node, because helper lists no parameters for it.
            form1.add_event.PerformClick();

            Assert.Equal(new[] {
                "Pay Event_Type=STORY_ELAPSED", "Pay Event_Param1=Time in seconds",
                "Pay Reward_Type=CREDITS", "Pay Reward_Param1=# of Credits",
                "Next Event_Type=STORY_TRIGGER", "Next Reward_Type=CREDITS", "Next Reward_Param1=# of Credits" },
                tree_lines(form1.treeView1));
        }

        [Fact]
        public void add_event_with_an_empty_name_adds_nothing_and_focuses_the_name_box()
        {
            // The name box starts empty, so nothing is added.
            form1.add_event.PerformClick();

            Assert.Empty(form1.treeView1.Nodes);
            Assert.True(find<TextBox>(form1, "event_name_box").Focused);
        }

        [Fact]
        public void prereqs_are_added_changed_and_removed_through_the_picker()
        {
            form1.load_script(write_file("story.xml", script));
            // The third root node is the event Third.
            TreeNode third = form1.treeView1.Nodes[2];

            choose(third, "Add Prereq");
            Assert.False(form1.treeView1.Enabled);
            Form4 picker = open_form<Form4>();
            ListBox events = find<ListBox>(picker, "listBox1");
            // Picking rows 0 and 1 (Intro and Second) gives "Intro Second ", with its trailing
            // space, as a new Prereq child under Third.
            events.ClearSelected();
            events.SetSelected(0, true);
            events.SetSelected(1, true);
            find<Button>(picker, "button1").PerformClick();
            TreeNode prereq = third.Nodes[third.Nodes.Count - 1];
            Assert.Equal("Intro Second ", prereq.Text);
            Assert.Equal("Prereq", prereq.ToolTipText);
            Assert.True(form1.treeView1.Enabled);

            // Change Prereq overwrites the node's text with the new pick instead of adding a node.
            choose(prereq, "Change Prereq");
            events = find<ListBox>(open_form<Form4>(), "listBox1");
            events.ClearSelected();
            events.SetSelected(1, true);
            find<Button>(open_form<Form4>(), "button1").PerformClick();
            Assert.Equal("Second", prereq.Text);

            choose(prereq, "Change Prereq");
            // button2 closes the picker without writing anything, and still re-enables the tree.
            find<Button>(open_form<Form4>(), "button2").PerformClick();
            Assert.Equal("Second", prereq.Text);
            Assert.True(form1.treeView1.Enabled);

            choose(prereq, "Change Prereq");
            // Confirming with nothing selected also leaves the text as it was.
            find<ListBox>(open_form<Form4>(), "listBox1").ClearSelected();
            find<Button>(open_form<Form4>(), "button1").PerformClick();
            Assert.Equal("Second", prereq.Text);
            Assert.True(form1.treeView1.Enabled);

            TreeNode second = form1.treeView1.Nodes[1];
            // Removes Second's last Prereq, "Third", and leaves its first one, "Intro Third".
            choose(second.Nodes[second.Nodes.Count - 1], "Remove Prereq");
            Assert.Equal(new[] { "Intro Third" }, second.Nodes.Cast<TreeNode>().Where(node => node.ToolTipText == "Prereq").Select(node => node.Text));
        }

        [Fact]
        public void story_flags_lists_each_flag_the_script_sets_once_and_writes_the_pick()
        {
            // Second now sets INTRO_DONE too, so the flag is set twice and must still be listed
            // once.
            form1.load_script(write_file("story.xml", script.Replace("<Reward_Type>CREDITS</Reward_Type>\n\t\t<Reward_Param1>500",
                "<Reward_Type>SET_FLAG</Reward_Type>\n\t\t<Reward_Param1>INTRO_DONE")));
            // This is Third's Event_Param1, whose text is INTRO_DONE.
            TreeNode flag_param = form1.treeView1.Nodes[2].Nodes[1];

            choose(flag_param, "Story Flags");
            // In flag mode, Add Event is disabled as well as the tree.
            Assert.False(form1.add_event.Enabled);
            ListBox flags = find<ListBox>(open_form<Form4>(), "listBox1");
            Assert.Equal(new[] { "INTRO_DONE", "THIRD_DONE" }, flags.Items.Cast<string>());
            flags.SelectedIndex = 1;
            find<Button>(open_form<Form4>(), "button1").PerformClick();
            Assert.Equal("THIRD_DONE", flag_param.Text);
            Assert.True(form1.treeView1.Enabled && form1.add_event.Enabled);

            choose(flag_param, "Story Flags");
            // Cancelling in flag mode keeps the text and re-enables both controls.
            find<Button>(open_form<Form4>(), "button2").PerformClick();
            Assert.Equal("THIRD_DONE", flag_param.Text);
            Assert.True(form1.treeView1.Enabled && form1.add_event.Enabled);
        }
    }
}
