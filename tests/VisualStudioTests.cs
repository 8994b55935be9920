using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using SmartControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The install and uninstall programs and the designer, each in the Visual Studio stand-in.
	/// </summary>
	public class VisualStudioTests
	{
		// tests/bin/CONFIGURATION/net48/: the programs' output folders are named alike.
		private static readonly string sOutput = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
		private static readonly string sOutputPath = sOutput.Substring(Path.GetFullPath(sOutput + "../../../").Length);

		private string sDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		[Fact]
		public void InstallAddsTheTabWithTheControlOnce()
		{
			// An install directory with a space, which the shell splits into two arguments.
			Directory.CreateDirectory(Path.Combine(sDirectory, "Smart Install/Dll"));
			File.Copy(sOutput + "SmartDatePicker.dll", Path.Combine(sDirectory, "Smart Install/Dll/SmartDatePicker.dll"));
			string sToolBox = "General\tPointer\t\nSmart Controls\tPointer\t\nSmart Controls\tSmartDatePicker\t" + sDirectory + "/Smart Install/Dll/SmartDatePicker.dll\n";

			Assert.Equal(sToolBox, Run("001", "\"" + sDirectory + "/Smart\" Install"));
			Assert.Equal(sToolBox, Run("001", "\"" + sDirectory + "/Smart\" Install"));
			// With no copy running, and Visual Studio 2005 the only one registered, 001 starts it.
			File.Delete(Path.Combine(sDirectory, "toolbox.txt"));
			Assert.Equal(sToolBox, Run("001", "\"" + sDirectory + "/Smart\" Install", false));
		}

		[Fact]
		public void UninstallRemovesTheControlAndTheTabLeftWithPointerOnly()
		{
			Directory.CreateDirectory(sDirectory);
			string sToolBox = "General\tPointer\t\nSmart Controls\tPointer\t\nSmart Controls\tSmartDatePicker\tSmartDatePicker.dll\n";
			File.WriteAllText(Path.Combine(sDirectory, "toolbox.txt"), sToolBox);
			Assert.Equal("General\tPointer\t\n", Run("002", ""));

			File.WriteAllText(Path.Combine(sDirectory, "toolbox.txt"), sToolBox + "Smart Controls\tCalendar\tCalendar.dll\n");
			Assert.Equal("General\tPointer\t\nSmart Controls\tPointer\t\nSmart Controls\tCalendar\tCalendar.dll\n", Run("002", ""));

			File.WriteAllText(Path.Combine(sDirectory, "toolbox.txt"), sToolBox);
			Assert.Equal("General\tPointer\t\n", Run("002", "", false));
		}

		[Fact]
		public void DesignerShowsTextBoxAndButtonSideBySide()
		{
			VisualStudio.Program.OpenDesignSurface();
			SmartDatePicker oDatePicker = new SmartDatePicker();
			oDatePicker.TextBoxWidth = Unit.Pixel(120);
			oDatePicker.TextBoxHeight = Unit.Pixel(20);
			oDatePicker.ButtonWidth = Unit.Pixel(24);
			oDatePicker.ButtonHeight = Unit.Pixel(18);
			oDatePicker.ImageDirectoryUrl = "images/";
			oDatePicker.CalendarButtonImageName = "calendar.gif";
			ControlDesigner oDesigner = (ControlDesigner)TypeDescriptor.CreateDesigner(oDatePicker, typeof(IDesigner));
			oDesigner.Initialize(oDatePicker);
			Assert.Equal(Unit.Pixel(144), oDatePicker.Width);
			Assert.False(oDesigner.AllowResize);

			// Each render takes the sizes as they are then. A disabled ImageButton renders ASP.NET 4's
			// aspNetDisabled class in place of the disabled attribute.
			oDatePicker.TextBoxWidth = Unit.Pixel(100);
			oDatePicker.Enabled = false;
			Assert.Equal("<TABLE border=0 cellpadding=0 cellspacing=0><tr><td>"
				+ "<input type=\"text\" name disabled=\"disabled\" style=\"height:20px;width:100px;border:1 solid #a0a0a0;\" /></td><td>"
				+ "<input type=\"image\" name class=\"aspNetDisabled\" src=\"images/calendar.gif\" style=\"height:18px;width:24px;\" /></td></tr></TABLE>",
				oDesigner.GetDesignTimeHtml());
			Assert.Equal(Unit.Pixel(124), oDatePicker.Width);
		}

		// Runs a program in the stand-in as the README does, and returns the toolbox it prints. A
		// program that shows a message box waits for a click, so it is stopped after a minute.
		private string Run(string sProgram, string sArgs, bool bRunning = true)
		{
			string sFile = Path.GetFullPath(sOutput + "../../../../" + sProgram + "_AddSmartControlToToolBar/" + sOutputPath + "AddSmartControlToToolBar.exe");
			ProcessStartInfo oStart = new ProcessStartInfo("mono", "\"" + sOutput + "VisualStudio.exe\" " + (bRunning ? "" : "--not-running ") + "\"" + sFile + "\" " + sArgs);
			oStart.UseShellExecute = false;
			oStart.RedirectStandardOutput = true;
			oStart.WorkingDirectory = sDirectory;
			using(Process oProcess = Process.Start(oStart))
			{
				if(!oProcess.WaitForExit(60000))
					oProcess.Kill();
				oProcess.WaitForExit();
				Assert.Equal(0, oProcess.ExitCode);
				return oProcess.StandardOutput.ReadToEnd();
			}
		}
	}
}
