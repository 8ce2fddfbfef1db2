/*
 * Gathers engine diagnostics into a fixed-size form with three tabs. The constructor builds one
 * DataSet holding a Messages table and a Tasks table, each keyed by an integer ID counter. Message
 * and StartTask append rows and rebind the matching grid, and EndTask changes a task's status.
 * AddXML stores named XML text in a hashtable and lists the name, and selecting a name shows that
 * text. The tables, columns and counters are static, so all instances share them and each
 * construction resets them; Start only sets the title and shows the form.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tron
{
	public class Debugger : System.Windows.Forms.Form
	{

    private System.Windows.Forms.TabControl tabMain;
    private System.Windows.Forms.TabPage tabPageMessages;
    private System.Windows.Forms.TabPage tabPageTasks;
    private System.Windows.Forms.TabPage tabPageXMLViewer;
    private System.Windows.Forms.DataGrid gridTasks;
    private System.Windows.Forms.DataGrid gridMessages;

    private System.ComponentModel.Container components;

    /// <summary>
    /// Incremented before use, so the first message and task IDs are 1; xmlCounter only grows and
    /// is never reset by the constructor.
    /// </summary>
    private static int messageIDCounter;
    private static int taskIDCounter;
    private static int xmlCounter;
		public static DataSet data;
		public static DataTable messageTable;
		public static DataTable tasksTable;
		public static DataColumn colMessageID;
		public static DataColumn colMessage;
		public static DataColumn colTaskID;
		public static DataColumn colTaskDescription;
    private System.Collections.Hashtable xmlTable = new Hashtable();
    private System.Windows.Forms.ListBox lstBoxXMLViewer;
    private System.Windows.Forms.TextBox txtXMLViewer;
		public static DataColumn colTaskStatus;

		// Constructor
		public Debugger()
		{
      InitializeComponent();

			// Message.
			data = new DataSet("Data");
			messageTable = new DataTable("Messages");
			colMessageID = new DataColumn("ID" , System.Type.GetType("System.Int32"));
			colMessage = new DataColumn("Message");

			messageIDCounter = 0;

			// Add the columns to the table
			messageTable.Columns.Add(colMessageID);
			messageTable.Columns.Add(colMessage);

			// Add the table to the DataSet
			data.Tables.Add(messageTable);

			// Tasks.
			tasksTable = new DataTable("Tasks");
			colTaskID = new DataColumn("ID" , System.Type.GetType("System.Int32"));
			colTaskDescription = new DataColumn("Description");
			colTaskStatus = new DataColumn("Status");

			taskIDCounter = 0;

			tasksTable.Columns.Add(colTaskID);
			tasksTable.Columns.Add(colTaskDescription);
			tasksTable.Columns.Add(colTaskStatus);

			data.Tables.Add(tasksTable);
		}

    #region Components Initialization Code

    private void InitializeComponent()
    {
      this.tabMain = new System.Windows.Forms.TabControl();
      this.tabPageMessages = new System.Windows.Forms.TabPage();
      this.gridMessages = new System.Windows.Forms.DataGrid();
      this.tabPageTasks = new System.Windows.Forms.TabPage();
      this.gridTasks = new System.Windows.Forms.DataGrid();
      this.tabPageXMLViewer = new System.Windows.Forms.TabPage();
      this.txtXMLViewer = new System.Windows.Forms.TextBox();
      this.lstBoxXMLViewer = new System.Windows.Forms.ListBox();
      this.tabMain.SuspendLayout();
      this.tabPageMessages.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridMessages)).BeginInit();
      this.tabPageTasks.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridTasks)).BeginInit();
      this.tabPageXMLViewer.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabMain
      // 
      this.tabMain.Controls.Add(this.tabPageMessages);
      this.tabMain.Controls.Add(this.tabPageTasks);
      this.tabMain.Controls.Add(this.tabPageXMLViewer);
      this.tabMain.Location = new System.Drawing.Point(-2, 0);
      this.tabMain.Name = "tabMain";
      this.tabMain.SelectedIndex = 0;
      this.tabMain.Size = new System.Drawing.Size(792, 576);
      this.tabMain.TabIndex = 0;
      // 
      // tabPageMessages
      // 
      this.tabPageMessages.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.tabPageMessages.Controls.Add(this.gridMessages);
      this.tabPageMessages.Location = new System.Drawing.Point(4, 22);
      this.tabPageMessages.Name = "tabPageMessages";
      this.tabPageMessages.Size = new System.Drawing.Size(784, 550);
      this.tabPageMessages.TabIndex = 0;
      this.tabPageMessages.Text = "Messages";
      // 
      // gridMessages
      // 
      this.gridMessages.DataMember = "";
      this.gridMessages.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.gridMessages.Location = new System.Drawing.Point(-1, -1);
      this.gridMessages.Name = "gridMessages";
      this.gridMessages.Size = new System.Drawing.Size(783, 549);
      this.gridMessages.TabIndex = 1;
      // 
      // tabPageTasks
      // 
      this.tabPageTasks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.tabPageTasks.Controls.Add(this.gridTasks);
      this.tabPageTasks.Location = new System.Drawing.Point(4, 22);
      this.tabPageTasks.Name = "tabPageTasks";
      this.tabPageTasks.Size = new System.Drawing.Size(784, 550);
      this.tabPageTasks.TabIndex = 1;
      this.tabPageTasks.Text = "Tasks";
      // 
      // gridTasks
      // 
      this.gridTasks.DataMember = "";
      this.gridTasks.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.gridTasks.Location = new System.Drawing.Point(-1, -1);
      this.gridTasks.Name = "gridTasks";
      this.gridTasks.Size = new System.Drawing.Size(783, 549);
      this.gridTasks.TabIndex = 0;
      // 
      // tabPageXMLViewer
      // 
      this.tabPageXMLViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.tabPageXMLViewer.Controls.Add(this.txtXMLViewer);
      this.tabPageXMLViewer.Controls.Add(this.lstBoxXMLViewer);
      this.tabPageXMLViewer.Location = new System.Drawing.Point(4, 22);
      this.tabPageXMLViewer.Name = "tabPageXMLViewer";
      this.tabPageXMLViewer.Size = new System.Drawing.Size(784, 550);
      this.tabPageXMLViewer.TabIndex = 2;
      this.tabPageXMLViewer.Text = "XML Viewer";
      // 
      // txtXMLViewer
      // 
      this.txtXMLViewer.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.txtXMLViewer.Location = new System.Drawing.Point(175, -1);
      this.txtXMLViewer.Multiline = true;
      this.txtXMLViewer.Name = "txtXMLViewer";
      this.txtXMLViewer.ReadOnly = true;
      this.txtXMLViewer.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtXMLViewer.Size = new System.Drawing.Size(606, 547);
      this.txtXMLViewer.TabIndex = 1;
      this.txtXMLViewer.Text = "";
      // 
      // lstBoxXMLViewer
      // 
      this.lstBoxXMLViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lstBoxXMLViewer.Location = new System.Drawing.Point(-1, -1);
      this.lstBoxXMLViewer.Name = "lstBoxXMLViewer";
      this.lstBoxXMLViewer.Size = new System.Drawing.Size(176, 548);
      this.lstBoxXMLViewer.TabIndex = 0;
      this.lstBoxXMLViewer.SelectedIndexChanged += new System.EventHandler(this.lstBoxXMLViewer_SelectedIndexChanged);
      // 
      // Debugger
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(787, 573);
      this.ControlBox = false;
      this.Controls.Add(this.tabMain);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.Name = "Debugger";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Tron Engine - Debugger";
      this.tabMain.ResumeLayout(false);
      this.tabPageMessages.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridMessages)).EndInit();
      this.tabPageTasks.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridTasks)).EndInit();
      this.tabPageXMLViewer.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    // Set the title and show the window.
		public void Start(string applicationName)
		{
			this.Text = "Debugger: " + applicationName;
			Show();
		}

    // Receive message from any engine object.
		public void Message(string message)
		{
			// Add message to the data table.
			DataRow row = messageTable.NewRow();
			messageIDCounter++;

			row["ID"] = messageIDCounter;
			row["Message"] = message;

			messageTable.Rows.Add(row);

			// Rebinding on every call points the grid at the Messages table of the shared DataSet.
			gridMessages.SetDataBinding(data, "Messages");
		}

    // Start a task and return its number.
		public int StartTask(string description)
		{
      DataRow row = tasksTable.NewRow();
      taskIDCounter++;

      row["ID"] = taskIDCounter;
      row["Description"] = description;
      row["Status"] = "working";

      tasksTable.Rows.Add(row);

      gridTasks.SetDataBinding(data, "Tasks");
      // The returned ID is what EndTask expects; the first task returns 1.
      return taskIDCounter;
		}

    // End a task given its taskID.
		public void EndTask(int id)
		{
			foreach(DataRow row in tasksTable.Rows)
			{
        // Column 0 is ID; an unknown id leaves every row unchanged.
        if(Convert.ToInt32(row.ItemArray[0]) == id)
				{
          row["Status"] = "Finished";
				}
			}
		}

    // Adds a message (serialized object) and a XML text to the viewer.
    public void AddXML(string message, string xml)
    {
      // A repeated name gets the next xmlCounter value appended: adding "Player" twice with
      // xmlCounter at 0 stores "Player" and "Player1". If the suffixed name is also taken,
      // Hashtable.Add throws.
      if (xmlTable.ContainsKey(message))
      {
        xmlCounter++;
        message += xmlCounter.ToString();
      }

      xmlTable.Add(message, xml);
      lstBoxXMLViewer.Items.Add(message);
    }

    
		protected override void Dispose( bool disposing )
		{
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
		}

    private void lstBoxXMLViewer_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      foreach (DictionaryEntry entry in xmlTable)
      {
        // The list items are the same string objects used as keys, so this object reference
        // comparison finds the matching entry.
        if (lstBoxXMLViewer.Items[lstBoxXMLViewer.SelectedIndex] == entry.Key)
        {
          txtXMLViewer.Text = entry.Value.ToString();
        }
      }
    }
	}
}
