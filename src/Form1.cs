using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using WindowsFormsApplication1.Properties;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Main window. It shows the open story script as a tree, one root node per event with one
    /// child per element, and adds events, prerequisites and story flags to it.
    /// </summary>
    public class Form1 : Form
    {
        public TreeView treeView1;
        public ComboBox ev_types_box;
        public ComboBox re_types_box;
        public Button add_event;
        public ContextMenuStrip prereq_branch_menu;
        TextBox event_name_box;
        Button open_file;
        Button save_file;
        Button show_help;
        ContextMenuStrip event_branch_menu;
        ContextMenuStrip param_branch_menu;
        ToolStripMenuItem add_prereq_item;
        ToolStripMenuItem change_prereq_item;
        ToolStripMenuItem remove_prereq_item;
        ToolStripMenuItem story_flags_item;

        /// <summary>
        /// Read by Form4: its title decides the picker's mode ("Prereqs" or "Flags").
        /// </summary>
        public string form4_title;
        /// <summary>
        /// The flags Form4 lists in flag mode.
        /// </summary>
        public ArrayList story_flags = new ArrayList();
        /// <summary>
        /// The node last clicked. Form4 adds a Prereq under it, or overwrites its text.
        /// </summary>
        public TreeNode selectedNode;
        /// <summary>
        /// The script last opened, whose name Save proposes.
        /// </summary>
        string script_file = string.Empty;

        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
            // The designer cannot pick an item, so both type boxes start on their first one here.
            ev_types_box.SelectedIndex = 0;
            re_types_box.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.event_name_box = new System.Windows.Forms.TextBox();
            this.ev_types_box = new System.Windows.Forms.ComboBox();
            this.re_types_box = new System.Windows.Forms.ComboBox();
            this.add_event = new System.Windows.Forms.Button();
            this.open_file = new System.Windows.Forms.Button();
            this.save_file = new System.Windows.Forms.Button();
            this.show_help = new System.Windows.Forms.Button();
            this.event_branch_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.prereq_branch_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.param_branch_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.add_prereq_item = new System.Windows.Forms.ToolStripMenuItem();
            this.change_prereq_item = new System.Windows.Forms.ToolStripMenuItem();
            this.remove_prereq_item = new System.Windows.Forms.ToolStripMenuItem();
            this.story_flags_item = new System.Windows.Forms.ToolStripMenuItem();
            this.event_branch_menu.SuspendLayout();
            this.prereq_branch_menu.SuspendLayout();
            this.param_branch_menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.LabelEdit = true;
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.Size = new System.Drawing.Size(480, 611);
            this.treeView1.TabIndex = 0;
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // event_name_box
            // 
            this.event_name_box.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.event_name_box.Location = new System.Drawing.Point(510, 12);
            this.event_name_box.Name = "event_name_box";
            this.event_name_box.Size = new System.Drawing.Size(240, 20);
            this.event_name_box.TabIndex = 1;
            // 
            // ev_types_box
            // 
            this.ev_types_box.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ev_types_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ev_types_box.FormattingEnabled = true;
            this.ev_types_box.Items.AddRange(new object[] {
            "STORY_TRIGGER",
            "STORY_CONQUER",
            "STORY_ELAPSED",
            "STORY_ENTER",
            "STORY_CONSTRUCT",
            "STORY_DEPLOY",
            "STORY_SPEECH_DONE",
            "STORY_FLEET_BOUNCED",
            "STORY_DESTROY",
            "STORY_TACTICAL_DESTROY",
            "STORY_LAND_TACTICAL",
            "STORY_SPACE_TACTICAL",
            "STORY_UNIT_PROXIMITY",
            "STORY_FLAG",
            "STORY_VICTORY",
            "STORY_TECH_LEVEL"});
            this.ev_types_box.Location = new System.Drawing.Point(510, 42);
            this.ev_types_box.Name = "ev_types_box";
            this.ev_types_box.Size = new System.Drawing.Size(240, 21);
            this.ev_types_box.TabIndex = 2;
            // 
            // re_types_box
            // 
            this.re_types_box.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.re_types_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.re_types_box.FormattingEnabled = true;
            this.re_types_box.Items.AddRange(new object[] {
            "MULTIMEDIA",
            "CREDITS",
            "UNIQUE_UNIT",
            "ADD_OBJECTIVE",
            "REMOVE_OBJECTIVE",
            "BUILDABLE_UNIT",
            "LOCK_UNIT",
            "STOP_COMMANDBAR_MOVIE",
            "SPAWN_HERO",
            "REMOVE_UNIT",
            "FLASH_FLEET_WITH_UNIT",
            "HIDE_TUTORIAL_CURSOR",
            "SCREEN_TEXT",
            "SET_PLANET_RESTRICTED",
            "SET_FLAG",
            "INCREMENT_FLAG",
            "ENABLE_VICTORY",
            "VICTORY",
            "LINK_TACTICAL"});
            this.re_types_box.Location = new System.Drawing.Point(510, 73);
            this.re_types_box.Name = "re_types_box";
            this.re_types_box.Size = new System.Drawing.Size(240, 21);
            this.re_types_box.TabIndex = 3;
            // 
            // add_event
            // 
            this.add_event.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.add_event.Location = new System.Drawing.Point(510, 106);
            this.add_event.Name = "add_event";
            this.add_event.Size = new System.Drawing.Size(144, 36);
            this.add_event.TabIndex = 4;
            this.add_event.Text = "Add Event";
            this.add_event.UseVisualStyleBackColor = true;
            this.add_event.Click += new System.EventHandler(this.add_event_Click);
            // 
            // open_file
            // 
            this.open_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.open_file.Location = new System.Drawing.Point(510, 170);
            this.open_file.Name = "open_file";
            this.open_file.Size = new System.Drawing.Size(144, 36);
            this.open_file.TabIndex = 5;
            this.open_file.Text = "Open";
            this.open_file.UseVisualStyleBackColor = true;
            this.open_file.Click += new System.EventHandler(this.open_file_Click);
            // 
            // save_file
            // 
            this.save_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.save_file.Location = new System.Drawing.Point(510, 216);
            this.save_file.Name = "save_file";
            this.save_file.Size = new System.Drawing.Size(144, 36);
            this.save_file.TabIndex = 6;
            this.save_file.Text = "Save";
            this.save_file.UseVisualStyleBackColor = true;
            this.save_file.Click += new System.EventHandler(this.save_file_Click);
            // 
            // show_help
            // 
            this.show_help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.show_help.Location = new System.Drawing.Point(510, 280);
            this.show_help.Name = "show_help";
            this.show_help.Size = new System.Drawing.Size(144, 36);
            this.show_help.TabIndex = 7;
            this.show_help.Text = "Help";
            this.show_help.UseVisualStyleBackColor = true;
            this.show_help.Click += new System.EventHandler(this.show_help_Click);
            // 
            // event_branch_menu
            // 
            this.event_branch_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.add_prereq_item});
            this.event_branch_menu.Name = "event_branch_menu";
            // 
            // add_prereq_item
            // 
            this.add_prereq_item.Name = "add_prereq_item";
            this.add_prereq_item.Text = "Add Prereq";
            this.add_prereq_item.Click += new System.EventHandler(this.pick_prereq_Click);
            // 
            // prereq_branch_menu
            // 
            this.prereq_branch_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.change_prereq_item,
            this.remove_prereq_item});
            this.prereq_branch_menu.Name = "prereq_branch_menu";
            // 
            // change_prereq_item
            // 
            this.change_prereq_item.Name = "change_prereq_item";
            this.change_prereq_item.Text = "Change Prereq";
            this.change_prereq_item.Click += new System.EventHandler(this.pick_prereq_Click);
            // 
            // remove_prereq_item
            // 
            this.remove_prereq_item.Name = "remove_prereq_item";
            this.remove_prereq_item.Text = "Remove Prereq";
            this.remove_prereq_item.Click += new System.EventHandler(this.remove_prereq_item_Click);
            // 
            // param_branch_menu
            // 
            this.param_branch_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.story_flags_item});
            this.param_branch_menu.Name = "param_branch_menu";
            // 
            // story_flags_item
            // 
            this.story_flags_item.Name = "story_flags_item";
            this.story_flags_item.Text = "Story Flags";
            this.story_flags_item.Click += new System.EventHandler(this.story_flags_item_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(764, 635);
            this.Controls.Add(this.show_help);
            this.Controls.Add(this.save_file);
            this.Controls.Add(this.open_file);
            this.Controls.Add(this.add_event);
            this.Controls.Add(this.re_types_box);
            this.Controls.Add(this.ev_types_box);
            this.Controls.Add(this.event_name_box);
            this.Controls.Add(this.treeView1);
            this.Name = "Form1";
            this.Text = "Story Editor";
            this.event_branch_menu.ResumeLayout(false);
            this.prereq_branch_menu.ResumeLayout(false);
            this.param_branch_menu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Opens the help window, whose dropdowns share this window's type lists.
        /// </summary>
        private void show_help_Click(object sender, EventArgs e)
        {
            new helper(this).Show();
        }

        /// <summary>
        /// Keeps selectedNode on the node last clicked with either button, so that a context
        /// menu and Form4 work on the node it was opened over.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            selectedNode = e.Node;
        }

        /// <summary>
        /// Opens the picker modeless with the tree disabled; Form4 re-enables what is disabled
        /// here when it closes.
        /// </summary>
        void open_picker(string title)
        {
            form4_title = title;
            treeView1.Enabled = false;
            if (title == "Flags")
                add_event.Enabled = false;
            new Form4(this).Show();
        }

        /// <summary>
        /// Over an event, Form4 adds a Prereq child; over a Prereq, it overwrites the text.
        /// </summary>
        private void pick_prereq_Click(object sender, EventArgs e)
        {
            open_picker("Prereqs");
        }

        private void remove_prereq_item_Click(object sender, EventArgs e)
        {
            selectedNode.Remove();
        }

        /// <summary>
        /// Lists the flags the script sets, the Reward_Param1 of each SET_FLAG event, each once in
        /// tree order, and opens the picker in flag mode over the parameter.
        /// </summary>
        private void story_flags_item_Click(object sender, EventArgs e)
        {
            story_flags.Clear();
            foreach (TreeNode event_node in treeView1.Nodes)
            {
                string reward_type = string.Empty;
                string flag = null;
                foreach (TreeNode node in event_node.Nodes)
                {
                    if (node.ToolTipText == "Reward_Type")
                        reward_type = node.Text;
                    else if (node.ToolTipText == "Reward_Param1")
                        flag = node.Text;
                }
                if (reward_type == "SET_FLAG" && flag != null && !story_flags.Contains(flag))
                    story_flags.Add(flag);
            }
            open_picker("Flags");
        }

        /// <summary>
        /// Adds a root node for one event. Its children are added with add_child.
        /// </summary>
        TreeNode add_event_node(string name)
        {
            TreeNode event_node = treeView1.Nodes.Add(name);
            event_node.ToolTipText = "Event";
            event_node.ContextMenuStrip = event_branch_menu;
            return event_node;
        }

        /// <summary>
        /// Adds one element of an event as a child node: the text is the element's text, and the
        /// tooltip is its tag. A Prereq gets what Form4 gives a new one.
        /// </summary>
        void add_child(TreeNode event_node, string tag, string text)
        {
            TreeNode node = event_node.Nodes.Add(text);
            node.ToolTipText = tag;
            if (tag == "Prereq")
            {
                node.ContextMenuStrip = prereq_branch_menu;
                node.SelectedImageIndex = 3;
            }
            else
                node.ContextMenuStrip = param_branch_menu;
        }

        /// <summary>
        /// Adds a type node and one parameter node for each label that helper lists for the type,
        /// the label without its trailing "\n" as the text. kind is "Event" or "Reward".
        /// </summary>
        void add_type_nodes(TreeNode event_node, string kind, ArrayList details)
        {
            add_child(event_node, kind + "_Type", ((string)details[0]).TrimEnd('\n'));
            for (int j = 2; j < details.Count; j++)
                add_child(event_node, kind + "_Param" + (j - 1).ToString(), ((string)details[j]).TrimEnd('\n'));
        }

        /// <summary>
        /// Adds an event named in the name box, with the chosen event and reward types. An empty
        /// name adds nothing and puts the focus back in the name box.
        /// </summary>
        private void add_event_Click(object sender, EventArgs e)
        {
            if (event_name_box.Text == string.Empty)
            {
                event_name_box.Focus();
                return;
            }
            // helper holds the parameter labels of each type, in the type boxes' order.
            helper details = new helper(this);
            TreeNode event_node = add_event_node(event_name_box.Text);
            add_type_nodes(event_node, "Event", (ArrayList)details.ev_details[ev_types_box.SelectedIndex]);
            add_type_nodes(event_node, "Reward", (ArrayList)details.re_details[re_types_box.SelectedIndex]);
            details.Dispose();
        }

        /// <summary>
        /// Replaces the tree with the events of a story script. A file that is not XML, or whose
        /// root is not Story, throws before the tree is touched.
        /// </summary>
        public void load_script(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            if (doc.DocumentElement.Name != "Story")
                throw new XmlException(file + " is not a story script: its root element is " + doc.DocumentElement.Name + ", not Story.");
            treeView1.Nodes.Clear();
            foreach (XmlElement ev in doc.DocumentElement.SelectNodes("Event"))
            {
                TreeNode event_node = add_event_node(ev.GetAttribute("Name"));
                foreach (XmlElement element in ev.SelectNodes("*"))
                    add_child(event_node, element.Name, element.InnerText);
            }
            script_file = file;
        }

        /// <summary>
        /// Writes the tree back as a story script, tab-indented: each root node an Event, each
        /// child an element named by its tooltip.
        /// </summary>
        public void save_script(string file)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";
            using (XmlWriter writer = XmlWriter.Create(file, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Story");
                foreach (TreeNode event_node in treeView1.Nodes)
                {
                    writer.WriteStartElement("Event");
                    writer.WriteAttributeString("Name", event_node.Text);
                    foreach (TreeNode node in event_node.Nodes)
                        writer.WriteElementString(node.ToolTipText, node.Text);
                    writer.WriteEndElement();
                }
                writer.WriteEndDocument();
            }
            script_file = file;
        }

        /// <summary>
        /// Opens a script, starting in the folder of the last one; the folder picked is kept for
        /// next time.
        /// </summary>
        private void open_file_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Story scripts (*.xml)|*.xml";
            dialog.InitialDirectory = Settings.Default.SourceFolder;
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            Settings.Default.SourceFolder = Path.GetDirectoryName(dialog.FileName);
            Settings.Default.Save();
            try
            {
                load_script(dialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open");
            }
        }

        /// <summary>
        /// Saves the tree, proposing the open script's name in the scripts' folder.
        /// </summary>
        private void save_file_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Story scripts (*.xml)|*.xml";
            dialog.InitialDirectory = Settings.Default.SourceFolder;
            dialog.FileName = Path.GetFileName(script_file);
            if (dialog.ShowDialog() == DialogResult.OK)
                save_script(dialog.FileName);
        }
    }
}
