// A stand-in for Visual Studio, the host that this machine lacks; it is not Visual Studio.
// It answers, through COM automation's EnvDTE interfaces, the toolbox members that the install
// (001) and uninstall (002) programs call, keeps the toolbox in toolbox.txt in the working
// directory (an item a line: tab, name and data, tab-separated), and supplies the part of the web
// forms design surface that Mono leaves unimplemented.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Web.UI.Design;
using HarmonyLib;

namespace VisualStudio
{
	public class Program
	{
		const string TOOLBOX_FILE = "toolbox.txt";

		// One entry an item: its tab, name and data.
		static List<string[]> oToolBox = new List<string[]>();

		// False with --not-running: the tool finds no running copy and starts this one by its ProgID.
		static bool bRunning = true;

		/// <summary>
		/// VisualStudio.exe [--not-running] TOOL.exe ARGS...: runs TOOL's Main against this toolbox,
		/// then saves and prints the toolbox.
		/// </summary>
		static void Main(string[] args)
		{
			if(File.Exists(TOOLBOX_FILE))
				foreach(string sLine in File.ReadAllLines(TOOLBOX_FILE))
					oToolBox.Add(sLine.Split('\t'));
			else
				oToolBox.Add(new string[] { "General", "Pointer", "" });

			Harmony oHarmony = new Harmony("VisualStudio");
			oHarmony.Patch(typeof(Marshal).GetMethod("GetActiveObject"), new HarmonyMethod(typeof(Program), "GetActiveObject"));
			oHarmony.Patch(typeof(Type).GetMethod("GetTypeFromProgID", new Type[] { typeof(string) }), new HarmonyMethod(typeof(Program), "GetTypeFromProgID"));
			oHarmony.Patch(typeof(Activator).GetMethod("CreateInstance", new Type[] { typeof(Type), typeof(bool) }), new HarmonyMethod(typeof(Program), "CreateInstance"));
			OpenDesignSurface();

			int iTool = args[0] == "--not-running" ? 1 : 0;
			bRunning = iTool == 0;
			string[] sArgs = new string[args.Length - 1 - iTool];
			Array.Copy(args, 1 + iTool, sArgs, 0, sArgs.Length);
			AppDomain.CurrentDomain.ExecuteAssembly(args[iTool], sArgs);

			List<string> oLines = new List<string>();
			foreach(string[] oItem in oToolBox)
				oLines.Add(string.Join("\t", oItem));
			File.WriteAllLines(TOOLBOX_FILE, oLines);
			Console.WriteLine(string.Join(Environment.NewLine, oLines));
		}

		/// <summary>
		/// Makes HtmlControlDesigner's constructor do what ComponentDesigner's does, and
		/// ControlDesigner.Initialize keep the component as ComponentDesigner.Initialize does.
		/// </summary>
		public static void OpenDesignSurface()
		{
			Harmony oHarmony = new Harmony("VisualStudio.DesignSurface");
			oHarmony.Patch(typeof(HtmlControlDesigner).GetConstructor(Type.EmptyTypes), new HarmonyMethod(typeof(Program), "CreateDesigner"));
			oHarmony.Patch(typeof(ControlDesigner).GetMethod("Initialize"), new HarmonyMethod(typeof(Program), "InitializeDesigner"));
		}

		static bool CreateDesigner(object __instance)
		{
			typeof(ComponentDesigner).GetConstructor(Type.EmptyTypes).Invoke(__instance, null);
			return false;
		}

		static bool InitializeDesigner(ComponentDesigner __instance, IComponent component)
		{
			AccessTools.MethodDelegate<Action<ComponentDesigner, IComponent>>(typeof(ComponentDesigner).GetMethod("Initialize"), virtualCall: false)(__instance, component);
			return false;
		}

		// The running object table: this process's DTE is the running Visual Studio, unless
		// --not-running, when Mono's lookup throws as Windows does for a copy that is not running.
		static bool GetActiveObject(string progID, ref object __result)
		{
			if(!bRunning || progID != "VisualStudio.DTE")
				return true;
			__result = Automation.Create(typeof(EnvDTE.DTE), null);
			return false;
		}

		// The registry: this copy is registered as Visual Studio 2005 alone; other ProgIDs are not found.
		static bool GetTypeFromProgID(string progID, ref Type __result)
		{
			__result = progID == "VisualStudio.DTE.8.0" ? typeof(EnvDTE.DTEClass) : null;
			return false;
		}

		// Starting the registered copy gives this process's DTE.
		static bool CreateInstance(Type type, ref object __result)
		{
			if(type != typeof(EnvDTE.DTEClass))
				return true;
			__result = Automation.Create(typeof(EnvDTE.DTE), null);
			return false;
		}

		/// <summary>
		/// Answers each automation interface by its name and the member's; oTarget is the tab's name
		/// for ToolBoxTab and ToolBoxItems, and the item for ToolBoxItem.
		/// </summary>
		class Automation : RealProxy
		{
			private Type oType;
			private object oTarget;

			private Automation(Type oType, object oTarget) : base(oType)
			{
				this.oType = oType;
				this.oTarget = oTarget;
			}

			public static object Create(Type oType, object oTarget)
			{
				return new Automation(oType, oTarget).GetTransparentProxy();
			}

			public override IMessage Invoke(IMessage oMessage)
			{
				IMethodCallMessage oCall = (IMethodCallMessage)oMessage;
				try
				{
					return new ReturnMessage(Answer(oCall.MethodName, oCall.Args), null, 0, oCall.LogicalCallContext, oCall);
				}
				catch(Exception oError)
				{
					return new ReturnMessage(oError, oCall);
				}
			}

			private object Answer(string sMember, object[] oArgs)
			{
				switch(oType.Name + "." + sMember)
				{
					case "DTE.get_Windows":
						return Create(typeof(EnvDTE.Windows), null);
					case "DTE.ExecuteCommand":
					case "Window.set_Visible":
					case "ToolBoxTab.Activate":
					case "ToolBoxItem.Select":
						return null;
					case "Windows.Item":
						if(!EnvDTE.Constants.vsWindowKindToolbox.Equals(oArgs[0]))
							throw new ArgumentException("No window has this guid.", "index");
						return Create(typeof(EnvDTE.Window), null);
					case "Window.get_Object":
						return Create(typeof(EnvDTE.ToolBox), null);
					case "Window.get_DTE":
						return Create(typeof(EnvDTE.DTE), null);
					case "ToolBox.get_ToolBoxTabs":
						return Create(typeof(EnvDTE.ToolBoxTabs), null);
					case "ToolBoxTabs.get_Count":
						return Tabs().Count;
					case "ToolBoxTabs.Item":
						return Create(typeof(EnvDTE.ToolBoxTab), Tabs()[(int)oArgs[0] - 1]);
					case "ToolBoxTabs.Add":
						oToolBox.Add(new string[] { (string)oArgs[0], "Pointer", "" });
						return Create(typeof(EnvDTE.ToolBoxTab), oArgs[0]);
					case "ToolBoxTab.get_Name":
						return oTarget;
					case "ToolBoxTab.get_ToolBoxItems":
						return Create(typeof(EnvDTE.ToolBoxItems), oTarget);
					case "ToolBoxTab.Delete":
						oToolBox.RemoveAll(delegate(string[] oItem) { return oItem[0].Equals(oTarget); });
						return null;
					case "ToolBoxItems.get_Count":
						return Items().Count;
					case "ToolBoxItems.Item":
						return Items()[(int)oArgs[0] - 1];
					case "ToolBoxItems.GetEnumerator":
						return Items().GetEnumerator();
					case "ToolBoxItems.Add":
						if((EnvDTE.vsToolBoxItemFormat)oArgs[2] != EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent)
							throw new NotImplementedException();
						return AddComponents(((string)oArgs[1]).Replace('\\', '/'));
					case "ToolBoxItem.get_Name":
						return ((string[])oTarget)[1];
					case "ToolBoxItem.Delete":
						oToolBox.Remove((string[])oTarget);
						return null;
				}
				throw new NotImplementedException(oType.Name + "." + sMember);
			}

			private static List<string> Tabs()
			{
				List<string> oTabs = new List<string>();
				foreach(string[] oItem in oToolBox)
					if(!oTabs.Contains(oItem[0]))
						oTabs.Add(oItem[0]);
				return oTabs;
			}

			// A copy of the tab's items, so that a caller may delete while it walks them.
			private List<object> Items()
			{
				List<object> oItems = new List<object>();
				foreach(string[] oItem in oToolBox)
					if(oItem[0].Equals(oTarget))
						oItems.Add(Create(typeof(EnvDTE.ToolBoxItem), oItem));
				return oItems;
			}

			// As Visual Studio does with a .NET component: an item for each public, non-abstract
			// component type in the assembly, named after the type.
			private object AddComponents(string sPath)
			{
				object oLast = null;
				foreach(Type oComponent in Assembly.LoadFrom(sPath).GetExportedTypes())
				{
					if(oComponent.IsAbstract || !typeof(IComponent).IsAssignableFrom(oComponent))
						continue;
					string[] oItem = new string[] { (string)oTarget, oComponent.Name, sPath };
					oToolBox.Add(oItem);
					oLast = Create(typeof(EnvDTE.ToolBoxItem), oItem);
				}
				return oLast;
			}
		}
	}
}
