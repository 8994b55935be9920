using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;

namespace AddSmartControlToToolBar
{
	public class Form1 : System.Windows.Forms.Form
	{
        const string TAB_NAME = "Smart Controls";
        const string CONTROL_NAME = "SmartDatePicker";
        private EnvDTE.ToolBoxTabs tlbTabs = null;
        private EnvDTE.ToolBoxTab tlbTab = null;
        private EnvDTE.Window ToolBoxWnd;
        private EnvDTE.DTE dteObject = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            RemoveSmartDatePickerFromToolBox();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "Form1";
			this.Text = "Form1";

		}
		#endregion

        /// <summary>
        /// COM automation of the development environment is called from this thread, so it must be
        /// single-threaded apartment.
        /// </summary>
        [STAThread]

        private static void Main()
        {
            // All the work happens inside the constructor. The form is never shown and no message
            // loop runs.
            new Form1();
            Application.Exit();
        }
    
        private void RemoveSmartDatePickerFromToolBox()
        {
            try
            {

                //get the active visual studio
                try
                {
                    // This throws when no copy is running. The empty catch leaves dteObject null
                    // so the fallbacks below start a new copy.
                    dteObject = (EnvDTE.DTE)Marshal.GetActiveObject("VisualStudio.DTE");
                }
                catch { }
                if (dteObject == null)
                {
                    //vs 2003
                    Type t = Type.GetTypeFromProgID("VisualStudio.DTE.7.1");
                    // If this ProgID is not registered, t is null and the next one is tried.
                    if (t != null)
                        dteObject = (EnvDTE.DTE)Activator.CreateInstance(t, true);
                }
                if (dteObject == null)
                {
                    //vs 2002
                    Type t = Type.GetTypeFromProgID("VisualStudio.DTE.7");
                    if (t != null)
                        dteObject = (EnvDTE.DTE)Activator.CreateInstance(t, true);
                }
                if (dteObject == null)
                {
                    //vs 2005
                    Type t = Type.GetTypeFromProgID("VisualStudio.DTE.8.0");
                    if (t != null)
                        dteObject = (EnvDTE.DTE)Activator.CreateInstance(t, true);
                }
                //get the object for the toolbox to find info about existing tabs...
                this.ToolBoxWnd = dteObject.Windows.Item(EnvDTE.Constants.vsWindowKindToolbox);
                tlbTabs = ((ToolBox)this.ToolBoxWnd.Object).ToolBoxTabs;

                tlbTab = null;
                int index;
                bool bFound = false;
                // Toolbox tab indexes are 1-based, so the loop runs from 1 through Count
                // inclusive.
                for (index = 1; index <= tlbTabs.Count; index++)
                {
                    tlbTab = tlbTabs.Item(index);
                    if (tlbTab.Name.Equals(TAB_NAME))
                    {
                        //the tab is found...
                        bFound = true;
                        break;
                    }
                }
                if (bFound)
                {
                    // This search runs again because the first loop only sets bFound.
                    for (index = 1; index <= tlbTabs.Count; index++)
                    {
                        //get the tab indicated...
                        tlbTab = tlbTabs.Item(index);
                        if (tlbTab.Name.Equals(TAB_NAME))
                        {
                            //find the name of the control
                            foreach(ToolBoxItem t in tlbTab.ToolBoxItems)
                            {
                                // The match is ordinal and case-sensitive. Every item with this
                                // name in the tab is deleted.
                                if (t.Name.Equals(CONTROL_NAME))
                                    t.Delete();
                            }
                            //if only one item remains, delete the entire tab
                            if (tlbTab.ToolBoxItems.Count == 1)
                                tlbTab.Delete();
                            //control deleted, now exit
                            bFound = false;
                            break;
                        }
                    }

                }

            }
            catch (Exception err)
            {
                // The text holds the message twice, because ToString() already begins with it.
                MessageBox.Show(err.Message + err.ToString());
            }
        }

	}
}
