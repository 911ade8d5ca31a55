/*
 * Shows a picker over Form1's data and writes the choice back into Form1's tree. The window title,
 * copied from form1.form4_title, picks the mode. "Flags" lists form1.story_flags for a single
 * choice that renames form1.selectedNode. Any other title lists the top-level tree node texts for
 * one or more choices, which become a prerequisite child or the node's new text. Every way out
 * re-enables form1.treeView1, and Flags mode also re-enables form1.add_event.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public class Form4 : Form
    {
        ListBox listBox1;
        Button button1;
        Button button2;

        Form1 form1;

        private System.ComponentModel.IContainer components = null;

        public Form4(Form1 form1)
        {
            this.form1 = form1;
            this.Text = form1.form4_title;
            InitializeComponent();

            // GetNodeCount(false) counts only root nodes, so only top-level entries are offered,
            // in tree order.
            ArrayList event_names = new ArrayList();
            for (int i = 0; i < form1.treeView1.GetNodeCount(false); i++)
                event_names.Add(form1.treeView1.Nodes[i].Text);

            if (this.Text != "Flags")
            {
                listBox1.Items.Clear();
                listBox1.DataSource = event_names;
            }
            else
            {
                listBox1.SelectionMode = SelectionMode.One;
                listBox1.Items.Clear();
                listBox1.DataSource = form1.story_flags;
            }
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
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox1.Size = new System.Drawing.Size(431, 635);
            this.listBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(457, 23);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(144, 36);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(457, 106);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(144, 36);
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form4
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(684, 635);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listBox1);
            this.Name = "Form4";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form4_FormClosed);
            this.ResumeLayout(false);

        }

        private void button1_Click(object sender, EventArgs e)
        {
            form1.treeView1.Enabled = true;
            // An empty selection leaves the tree unchanged in prerequisite mode too.
            if (this.Text != "Flags" && listBox1.SelectedItem != null)
            {
                string prereqs = string.Empty;
                // Several choices are joined with a space after each, so picking A and B gives "A
                // B "; a single choice gives just "A" with no trailing space.
                if (listBox1.SelectedItems.Count > 1)
                {
                    for (int i = 0; i < listBox1.SelectedItems.Count; i++)
                        prereqs = prereqs + listBox1.SelectedItems[i].ToString() + " ";
                }
                else
                    prereqs = listBox1.SelectedItem.ToString();
                // On a root node the text is added as a new child marked as a prerequisite; on any
                // deeper node, such as an existing prerequisite child, the node's text is replaced
                // instead.
                if (form1.selectedNode.Level == 0)
                {
                    TreeNode new_node = form1.selectedNode.Nodes.Add(prereqs);
                    new_node.ToolTipText = "Prereq";
                    new_node.ContextMenuStrip = form1.prereq_branch_menu;
                    new_node.SelectedImageIndex = 3;
                }
                else
                    form1.selectedNode.Text = prereqs;
            }
            else if (this.Text == "Flags")
            {
                if (listBox1.SelectedItem != null)
                    form1.selectedNode.Text = listBox1.SelectedItem.ToString();
                form1.add_event.Enabled = true;
            }
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            form1.treeView1.Enabled = true;
            if (this.Text == "Flags")
                form1.add_event.Enabled = true;
            Close();
        }

        /// <summary>
        /// Runs on every close, including the title bar close box, so the tree and add_event are
        /// re-enabled even when neither button is used.
        /// </summary>
        private void Form4_FormClosed(object sender, FormClosedEventArgs e)
        {
            form1.treeView1.Enabled = true;
            if (this.Text == "Flags")
                form1.add_event.Enabled = true;
        }
    }
}
