using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AddSmartControlToToolBar {
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form {
		private const string	TAB_NAME		= "Smart Controls";
		private const string	CONTROL_NAME	= "SmartDatePicker.dll";

		private string				msPath;
		private	EnvDTE.ToolBoxTabs	tlbTabs;
		private EnvDTE.ToolBoxTab	tlbTab;
		private	EnvDTE.Window		ToolBoxWnd;
		private EnvDTE.DTE			dteObject;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1(string sPath)
		{
			this.msPath = sPath;

			// Required for Windows Form Designer support
			this.InitializeComponent();

			// Add Code to add SmartControl to toolbox
			this.AddSmartDatePickerToToolBox();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "Form1";
			this.Text = "Form1";
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) {
			string		sPath	= "";

			// Arguments are joined with single spaces so an install path that contains spaces,
			// split by the shell, is rebuilt. TrimEnd then drops the trailing space.
			foreach(string sFile in args)
				sPath += sFile + " ";

			// The constructor does all the work. The form is never shown and no message loop runs.
			new Form1(sPath.TrimEnd());

			System.Windows.Forms.Application.Exit();
		}

		private void AddSmartDatePickerToToolBox() {
			// get a handle to an instance of Visual Studio
			try {
				// This throws when no instance is registered as running. The empty catch leaves
				// dteObject null so the ProgID fallbacks below are tried.
				this.dteObject = (EnvDTE.DTE)Marshal.GetActiveObject("VisualStudio.DTE");
			}
			catch {
			}

			// check to see if we were able to open an object
			if(this.dteObject == null) {
				Type dteType = Type.GetTypeFromProgID("VisualStudio.DTE.7.1");
				if(dteType != null)
					this.dteObject = (EnvDTE.DTE)Activator.CreateInstance(dteType, true);
			}

			// check to see if we were able to open an object
			if(this.dteObject == null) {
				Type dteType = Type.GetTypeFromProgID("VisualStudio.DTE.7");
				if(dteType != null)
					this.dteObject = (EnvDTE.DTE)Activator.CreateInstance(dteType, true);
			}

			// check to see if we were able to open an object
			if(this.dteObject == null) {
				Type dteType = Type.GetTypeFromProgID("VisualStudio.DTE.8.0");
				if(dteType != null)
					this.dteObject = (EnvDTE.DTE)Activator.CreateInstance(dteType, true);
			}

			// this is the ToolBox windows id
			this.ToolBoxWnd				= this.dteObject.Windows.Item(EnvDTE.Constants.vsWindowKindToolbox);

			// get a handle on the ToolBoxTabs
			this.tlbTabs				= ((EnvDTE.ToolBox)this.ToolBoxWnd.Object).ToolBoxTabs;

			// get a handle on our new tab
			int			iIndex			= 1;
			bool		bFound			= false;

			// Toolbox tab collections are indexed from 1 through Count.
			for(iIndex = 1;iIndex <= this.tlbTabs.Count;iIndex++) {
				this.tlbTab				= this.tlbTabs.Item(iIndex);
				// The match is exact and case-sensitive.
				if(this.tlbTab.Name.Equals(TAB_NAME)) {
					bFound	= true;
					break;
				}
			}

			// Only a newly created tab receives the library. If the tab already exists, nothing is
			// added, so rerunning does not add a second item.
			if(!bFound) {
				// create a new tab
				this.tlbTab				= this.tlbTabs.Add(TAB_NAME);
				this.ToolBoxWnd.Visible	= true;
			
				// put the focus on the properties window
				this.ToolBoxWnd.DTE.ExecuteCommand("View.PropertiesWindow","");
			
				// give the focus back to the toolbox
				this.tlbTab.Activate();

				// select the first item of the tab
				this.tlbTab.ToolBoxItems.Item(1).Select();
			
				// add the item to the toolbox tab
				// we need to check to see if the path supplied is the base directory
				if(this.msPath.EndsWith("\\"))
					this.msPath += "Dll\\" + CONTROL_NAME;
				else
					this.msPath += "\\Dll\\" + CONTROL_NAME;

				// For a path of "D:\Tools" or "D:\Tools\", this yields
				// "D:\Tools\Dll\SmartDatePicker.dll". TAB_NAME is also used as the item's name.
				this.tlbTab.ToolBoxItems.Add(TAB_NAME,this.msPath,EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
			}

			return;
		}
	}
}
