/*
 * Shows a reference window that explains each event and reward type. Two fixed tables, ev_details
 * and re_details, hold one list per type: a name, an explanation and labels for the parameters.
 * The two drop-downs are bound to the item collections of Form1's ev_types_box and re_types_box.
 * The shared selection handler looks up the table entry at the chosen index and writes it into
 * label1. Choosing in one drop-down clears the other, so only one type is described at a time.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public class helper : Form
    {
        /// <summary>
        /// Detail area; its whole text is rebuilt by the selection handler on each change.
        /// </summary>
        Label label1;
        ComboBox comboBox1;
        ComboBox comboBox2;
        GroupBox groupBox1;
        GroupBox groupBox2;
        GroupBox groupBox3;

        Form1 form1;
        /// <summary>
        /// Event descriptions, indexed in step with form1.ev_types_box. Each entry is an ArrayList
        /// of strings: index 0 is the type name, index 1 the explanation, and any further items are
        /// parameter labels in parameter order. Every string ends in a newline, so concatenating
        /// them gives one line per item.
        /// </summary>
        public ArrayList ev_details;
        /// <summary>
        /// Reward descriptions in the same layout as ev_details, indexed in step with
        /// form1.re_types_box.
        /// </summary>
        public ArrayList re_details;

        private System.ComponentModel.IContainer components = null;

        public helper(Form1 form1)
        {
            // The 16 entries must stay in the same order as the items of form1.ev_types_box,
            // because the handler picks an entry only by the drop-down's SelectedIndex; an item
            // with no entry at its index makes the lookup throw ArgumentOutOfRangeException. An
            // entry with only two strings, such as the first one, has no parameters and shows no
            // parameter lines.
            ev_details = new ArrayList
            {
                //explanations for the events
                new ArrayList {"STORY_TRIGGER\n","Triggers when the specified pre-requisite story block has triggered.\n  There are no parameters for this trigger.\n"},
                new ArrayList {"STORY_CONQUER\n","Triggers when the control of the planet changes.\n Parameters provide the specific planet and who does the conquering.\n","Planet Name\n","Not used\n","Filter\n" },
                new ArrayList {"STORY_ELAPSED\n","Triggers after the specified number of seconds" +
                        " have gone by.\n  The time is measured from the triggering of the pre-requisite if one is stated," +
                        "\n otherwise it triggers from the beginning of the campaign/tactical map.\n","Time in seconds\n"},
                new ArrayList {"STORY_ENTER\n","Triggers when anyone of the stated faction enters space around the " +
                        "\nstated planet.\n  Any object will trigger an enter trigger, unless parameter 3 or 4 are used." +
                        "\n  Parameter three is a hero unit that is required to be in the fleet to set off the trigger.\n  " +
                        "Parameter four requires the specific hero unit to be in orbit when something enters the" +
                        "\n system to trigger.\n","Planet\n","Filter\n","Entering Ship\n","Orbiting Ship\n"},
                new ArrayList {"STORY_CONSTRUCT\n","Triggers when a specific object or objects are constructed by the player/AI.\n",
                        "Object Name\n","Number To Construct\n","Filter\n"}, 
                new ArrayList {"STORY_DEPLOY\n","Triggers when the specified hero is dragged (deployed) to the ground in" +
                        "\n galactic mode.\n  Works for major and minor heroes.\n This trigger requires that the hero object, not the hero team object," +
                        "\n is placed in the parameter.\n","Hero Name\n","System\n"},
                new ArrayList {"STORY_SPEECH_DONE\n","Triggers when the stated speech event concludes.\n" +
                        " This can be either the event playing to conclusion,\n or when the player cancels the sound" +
                        "\n (such as by closing the dialog box that plays the speech event).\n","Speech Event\n"},
                new ArrayList {"STORY_FLEET_BOUNCED\n","Triggers when a fleet attempts to stop on a planet\n " +
                        "that has been restricted by use of the SET_PLANET_RESTRICTED reward.\n " +
                        " Does not fire if the fleet is only passing through.\n","Planet Name\n"}, 
                new ArrayList {"STORY_DESTROY\n","Triggers when a specified object or objects\n are destroyed in " +
                        "galactic mode.\n ","Object Name\n","Planet Name\n","Number to Destroy\n","Destroyer\n"},
                new ArrayList {"STORY_TACTICAL_DESTROY\n","Triggers when the specified number of objects are destroyed\n in a tactical battle.\n"
                        ,"Object Name\n","Not used\n","Number to Destroy\n"},
                new ArrayList {"STORY_LAND_TACTICAL\n","Prepares a specific plot and story file to be loaded when a land battle is" +
                        "\n activated on the specified planet.\n","Plot file name\n","Planet Name\n"},
                new ArrayList {"STORY_SPACE_TACTICAL\n","Prepares a specific plot and story file to be loaded when a space battle is" +
                        "\n activated on the specified planet.\n","Plot file name\n","Planet Name\n"},
                new ArrayList {"STORY_UNIT_PROXIMITY\n","Triggers when the specified object gets near the second object in" +
                        "\n tactical mode.\nIf the first parameter is unused, the trigger will fire\n when any object nears the trigger object.\n " +
                        "You can also specifiy how close to get to the trigger object before firing.\n This trigger will work with" +
                        " invisible marker objects as well as visible ones.\n","Unit Object Name\n","Target Object\n","Distance\n"},
                new ArrayList {"STORY_FLAG\n","Checks the value of a story flag against a set value and triggers\n if that value is correct.\n The compare methods can be" +
                        "\n GREATER_THAN\n LESS_THAN\n EQUAL_TO\n GREATER_THAN_EQUAL_TO\n LESS_THAN_EQUAL_TO\n","Story Flag\n","Flag Value\n","Compare Method\n"},
                new ArrayList {"STORY_VICTORY\n","Triggers when the stated faction is victorious in a tactical mission." +
                        "\nIn general this trigger is used to set win variables at the end of a mission.\n","Faction Name\n"},
                new ArrayList {"STORY_TECH_LEVEL\n","Triggers when the specified tech level is reached.\n","Tech Level\n"}
        };


            // The 19 reward entries follow the same ordering rule against form1.re_types_box.
            // Parameter labels are positional: a label such as "Not used" keeps a slot so later
            // labels still line up with their parameter number; for example, the speech file label
            // is the eighth item after the explanation and shows as Reward_Param8.
            re_details = new ArrayList
            {
                //explanations for the rewards
                new ArrayList {"MULTIMEDIA\n","This event replaces the SPEECH,\n COMMANDBAR_MOVIE and SCREEN_TEXT events,\n" +
                        " but all are still functional.\n","Text String To Display(from MTF)\n","Duration To Display Text\n",
                        "object/variable to include in text\n","remove text 1=yes/0=no\n","Not used\n","Not used\n","Not used\n",
                        "speech file to play\n","command bar movie to play\n","loop movie 1=yes/0=no\n" },
                new ArrayList {"CREDITS\n","Adds the stated number of credits to the galactic reserve\n","# of Credits\n" },
                new ArrayList {"UNIQUE_UNIT\n","Insta-spawns a single object of the specified name.\n If no planet is " +
                        "specified, the object will spawn on the home planet designated in the\n campaign file," +
                        " or the nearest friendly planet if the home planet is no longer\n under the correct faction control.\n " +
                        " Be sure to use the object name for the squadron or company\n rather than single units unless the" +
                        " object is always solo.\n","Unit Name\n","System Name\n","# of Units\n"},
                new ArrayList {"ADD_OBJECTIVE\n","Adds an objective to the tactical objective window\n","Text ID\n"},
                new ArrayList {"REMOVE_OBJECTIVE\n","Removes an objective from the tactical objectives list.\n" +
                        " Note that this does not complete the goal, it only removes it.\n","Text ID\n"},
                new ArrayList {"BUILDABLE_UNIT\n","Unlocks a unit for production in galactic mode,\n and can optionally lock" +
                        " a unit as well.\n This can be used to upgrade units\n","Unit name to unlock\n","Unit name to lock – optional\n"},
                new ArrayList {"LOCK_UNIT\n","Locks a unit out of the production menu\n (it can no longer be built)\n","unit name\n"},
                new ArrayList {"STOP_COMMANDBAR_MOVIE\n","Used to stop commandbar movies(like holograms).\n Often used to stop" +
                        " screen text and commandbar movies at the" +
                        " same time\n"},
                new ArrayList {"SPAWN_HERO\n","Insta-spawns a hero.  If no planet is specified,\n the hero will spawn on the" +
                        " home planet designated in the campaign file,\n or the nearest friendly planet if the home planet is no" +
                        "\n longer under the correct faction control.\n  Note that the hero TEAM must be specified, not just the hero unit.\n","Hero name\n","System Name\n"},
                new ArrayList {"REMOVE_UNIT\n","Removes a unit from play permanently.\n" +
                        " Used on heroes, they won’t respawn.\n Note that this does not distinguish" +
                        " same-name objects,\n so if used on a generic unit, all units of that name will be removed (though more can be built).\n",
                        "object name\n"},
                new ArrayList {"FLASH_FLEET_WITH_UNIT\n","Finds the first object of the named type and flashes the fleet that contains it.\n " +
                        " Primarily used for single type units like heroes.\n Note that since the flash arrows are linked to the fleet object,\n" +
                        " they will move with the fleet.\n","object name\n","new object name\n"},
                new ArrayList {"HIDE_TUTORIAL_CURSOR\n","Removes the tutorial arrow cursor from the screen.\n"},
                new ArrayList {"SCREEN_TEXT\n","This puts up a tutorial text line on the screen in the upper left corner\n for the amount" +
                        " of time specified.\n The time can be set to -1, in which case it will remain on the screen" +
                        "\n until another SCREEN_TEXT reward using param4 (Remove) is used.\n","text name\n","time shown\n","Currently not used\n","remove\n"},
                new ArrayList {"SET_PLANET_RESTRICTED\n","Sets the planet up so that only fleets that will trigger" +
                        "\n story events at the planet are permitted to stop there.\n\u00A0 Any other fleet will pass straight through or " +
                        "\n(if the planet was the fleet’s final destination) be bounced back to" +
                        "\n the previous planet it visited.\n Persists until turned off (by issuing the same reward with " +
                        "the second parameter set to 0).\n","Planet Name\n","0 = Off, 1 = On\n"},
                new ArrayList {"SET_FLAG\n","Creates a new flag and sets it to a specified value.\n  All flags must have a unique name.\n",
                        "Flag Name\n","Flag Value\n"},
                new ArrayList {"INCREMENT_FLAG\n","Increments a flag (created with set flag) by the specified amount.\n" +
                        " The amount can be any number,  positive or negative.\n","Flag Name\n","Amount To Increment\n"},
                new ArrayList {"ENABLE_VICTORY\n","Locks and unlocks the game’s ability to declare a victory.\n Useful when" +
                                       " you want events to happen after all units/structures are destroyed.\n","enable (1) /disable (0)\n"},
                new ArrayList {"VICTORY\n","Forces a victory for the specified faction\n(which can be the same as a loss for the player faction).\n","Faction Name\n"},
                new ArrayList {"LINK_TACTICAL\n","Forces a tactical battle when the trigger fires.\n","Planet Name\n","LAND/SPACE\n",
                                "Attacking Faction\n",
                                "Map Name\n","Defending Faction\n","Pathfinder Object(optional)\n",
                                "Plot file name\n","Allow Sandbox Units\n","Currently not used\n","Currently not used\n","Currently not used\n","Currently not used\n",
                                "show battle pending dialog (1) do not show battle pending dialog (0)\n"}
        };

            // The tables are filled before the controls are created and the handler attached, so
            // any selection event raised during the binding below finds them in place.
            InitializeComponent();

            // Binding to the Items collections makes the drop-downs list what Form1's type boxes
            // list, which is what keeps their indexes aligned with the tables.
            comboBox1.DataSource = form1.ev_types_box.Items;
            comboBox2.DataSource = form1.re_types_box.Items;

            // Binding can leave an item selected, so the label and both selections are reset to
            // start with nothing described; at index -1 the handler adds no text.
            label1.Text = string.Empty;
            comboBox1.SelectedIndex = -1;
            comboBox2.SelectedIndex = -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the three group boxes and routes both drop-downs to
        /// comboBox_SelectedIndexChanged; the label's minimum size keeps the detail area from
        /// shrinking when its text is short or empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(6, 13);
            this.label1.MinimumSize = new System.Drawing.Size(435, 415);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(435, 415);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(9, 19);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(432, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(9, 19);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(432, 21);
            this.comboBox2.TabIndex = 2;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(62, 196);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(447, 431);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Event/Reward Details";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Location = new System.Drawing.Point(62, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(447, 58);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Event Types";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.comboBox2);
            this.groupBox3.Location = new System.Drawing.Point(62, 105);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(447, 57);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Reward Types";
            // 
            // helper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 665);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "helper";
            this.Text = "Helper";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Shared handler for both drop-downs; sender tells which table to read. It rebuilds label1
        /// from scratch each time, so the text reflects just the latest selection.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so that a deselection, index -1, leaves an empty detail area.
            label1.Text = string.Empty;
            int i = 0;
            // A sender that is neither drop-down leaves the label empty.
            if (sender == comboBox1)
            {
                i = comboBox1.SelectedIndex;
                // Index -1 means no selection, which happens when the other drop-down resets this
                // one or the constructor clears it; then only the emptied label remains.
                if (comboBox1.SelectedIndex != -1)
                {
                    // Resetting the other drop-down raises this handler again for that box if it
                    // had a selection; that nested call clears label1 and stops at index -1, so it
                    // must happen before the text below is built or it would wipe it.
                    comboBox2.SelectedIndex = -1;
                    ArrayList details = (ArrayList)ev_details[i];
                    // Item 0 gets the name heading, item 1 the explanation heading, and each item
                    // j from 2 on is numbered j - 1. For STORY_ELAPSED, index 2, the text is
                    // "Event Type Name: STORY_ELAPSED", the explanation, then "Event_Param1: Time
                    // in seconds", each ending with the newline stored in the table.
                    for (int j = 0; j < details.Count; j++)
                    {
                        if (j == 0)
                            label1.Text = label1.Text+"Event Type Name: "+details[0] ;
                        else if (j == 1)
                            label1.Text = label1.Text+ "Explanation: " +details[j];
                        else if (j > 1)
                            label1.Text = label1.Text + "Event_Param" + (j - 1).ToString() + ": " + details[j];
                    }
                }
            }
            else if (sender == comboBox2)
            {
                i = comboBox2.SelectedIndex;
                if (comboBox2.SelectedIndex != -1)
                {
                    // Same ordering reason as for the event drop-down: clear the event selection
                    // before building the reward text.
                    comboBox1.SelectedIndex = -1;
                    // Reward entries can be long; LINK_TACTICAL has thirteen parameter labels,
                    // shown as Reward_Param1 to Reward_Param13, each on its own line.
                    ArrayList details = (ArrayList)re_details[i];
                    for (int j = 0; j < details.Count; j++)
                    {
                        // Reward parameters are numbered like event parameters, j - 1, but under a
                        // Reward_Param heading.
                        if (j == 0)
                            label1.Text = label1.Text+"Reward Type Name: "+details[0];
                        else if (j == 1)
                            label1.Text = label1.Text + "Explanation: "+details[j];
                        else if (j > 1)
                            label1.Text = label1.Text + "Reward_Param" + (j - 1).ToString() + ": " + details[j];
                    }
                }
            }
        }
    }
}
