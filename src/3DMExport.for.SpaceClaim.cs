/*
 * Registers four ribbon commands (Export, Help, Register and About) in SpaceClaim when Initialize
 * runs, and supplies the ribbon layout from the embedded Ribbon.xml through GetCustomUI. Each
 * command gets its text, hint and an image looked up in the embedded resources, plus an Updating
 * handler and an Executing handler. The Updating handlers always enable their command, and the
 * Executing handlers pass the work to Module1.
 */
using System;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Drawing;
using SpaceClaim.Api.V4;
using SpaceClaim.Api.V4.Extensibility;

namespace OBDEDEX.My3DMExport
{
	public partial class AddIn : AddInBase, IExtensibility, IRibbonExtensibility, ICommandExtensibility
	{
		/// <summary>
		/// Always reports a successful connection.
		/// </summary>
		public virtual bool Connect()
		{
			return true;
		}
		
		public virtual void Disconnect()
		{
		}
		
		public virtual string GetCustomUI()
		{
			// The name must match the embedded manifest resource exactly; if it does not, the
			// stream is null and the StreamReader constructor throws.
			using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Ribbon.xml")))
			{
				return reader.ReadToEnd();
			}
		}
		
		/// <summary>
		/// The handlers below are attached only inside these helpers, so none of them runs before
		/// Initialize.
		/// </summary>
		public virtual void Initialize()
		{
			this.InitializeExport();
			this.InitializeHelp();
			this.InitializeRegister();
			this.InitializeAbout();
		}
		
		/// <summary>
		/// Filled on first use by the Resources property and reused after that.
		/// </summary>
		private static ResourceManager resourceManager;
		
		/// <summary>
		/// The command is enabled in every state; sender is cast to Command, so attach this handler
		/// only to a Command's Updating event.
		/// </summary>
		public void Export_Updating(object sender, EventArgs e)
		{
			((Command)sender).IsEnabled = true;
		}
		
		public void Export_Executing(object sender, EventArgs e)
		{
			Module1.RunExport();
		}
		
		public void Help_Updating(object sender, EventArgs e)
		{
			((Command)sender).IsEnabled = true;
		}
		
		public void Help_Executing(object sender, EventArgs e)
		{
			Module1.ShowHelp();
		}
		
		public void Register_Updating(object sender, EventArgs e)
		{
			((Command)sender).IsEnabled = true;
		}
		
		public void Register_Executing(object sender, EventArgs e)
		{
			Module1.Register();
		}
		
		public void About_Updating(object sender, EventArgs e)
		{
			((Command)sender).IsEnabled = true;
		}
		
		public void About_Executing(object sender, EventArgs e)
		{
			Module1.ShowAbout();
		}
		
		private void InitializeExport()
		{
			Command command = Command.Create("My3DMExport.Export");
			command.Text = "Export";
			command.Hint = "Click to export a Rhinoceros/OpenNURBS 3DM file";
			command.Journal = false;
			// GetObject returns null for a missing key, which leaves the command without an image.
			command.Image = (Image)Resources.GetObject("Export");
			command.Updating += Export_Updating;
			command.Executing += Export_Executing;
		}
		
		private void InitializeHelp()
		{
			Command command = Command.Create("My3DMExport.Help");
			command.Text = "Help";
			command.Hint = "Click to display the 3DM Export for SpaceClaim help file";
			command.Journal = false;
			command.Image = (Image)Resources.GetObject("Help");
			command.Updating += Help_Updating;
			command.Executing += Help_Executing;
		}
		
		private void InitializeRegister()
		{
			Command command = Command.Create("My3DMExport.Register");
			command.Text = "Register";
			command.Hint = "Click to register your copy of 3DM Export for SpaceClaim";
			command.Journal = false;
			command.Image = (Image)Resources.GetObject("Register");
			command.Updating += Register_Updating;
			command.Executing += Register_Executing;
		}
		
		private void InitializeAbout()
		{
			Command command = Command.Create("My3DMExport.About");
			command.Text = "About";
			command.Hint = "Click to display the 3DM Export for SpaceClaim about box";
			command.Journal = false;
			command.Image = (Image)Resources.GetObject("About");
			command.Updating += About_Updating;
			command.Executing += About_Executing;
		}
		
		private static ResourceManager Resources
		{
			get
			{
				// Built once from the embedded My3DMExport.Resources, then cached.
				if (resourceManager == null)
				{
					resourceManager = new ResourceManager("My3DMExport.Resources", Assembly.GetExecutingAssembly());
				}
				return resourceManager;
			}
		}
	}
}
