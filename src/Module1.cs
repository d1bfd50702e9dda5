/*
 * Exports the active design to a Rhino .3dm file and shows the add-in's help, registration and
 * about messages. RunExport needs an open window and a chosen path. It then passes the active
 * document to Export, which writes each main-part body as one mesh named after that body. Register
 * stores a trimmed user name in per-user settings, which ShowAbout reads back.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Rhino.DocObjects;
using Rhino.FileIO;
using Rhino.Geometry;
using SpaceClaim.Api.V4;

namespace OBDEDEX.My3DMExport
{
	public static class Module1
	{
		private const string Title = "3DM Export for SpaceClaim";
		
		public static void RunExport()
		{
			if (Window.ActiveWindow == null)
			{
				MessageBox.Show("Please open a design first.", Title);
				return;
			}
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "3DM files (*.3dm)|*.3dm";
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					Export(Window.ActiveWindow.Document, dialog.FileName);
				}
			}
		}
		
		public static void Export(Document document, string fileName)
		{
			File3dm file = new File3dm();
			// Vertex values are copied without scaling, so the file reads them as meters.
			file.Settings.ModelUnitSystem = Rhino.UnitSystem.Meters;
			foreach (DesignBody body in document.MainPart.Bodies)
			{
				Mesh mesh = new Mesh();
				foreach (double[] vertex in body.Vertices)
				{
					mesh.Vertices.Add(vertex[0], vertex[1], vertex[2]);
				}
				foreach (int[] facet in body.Facets)
				{
					// Each facet adds one triangle, built from its first three zero-based indices
					// into this body's vertex list.
					mesh.Faces.AddFace(facet[0], facet[1], facet[2]);
				}
				file.Objects.AddMesh(mesh, new ObjectAttributes { Name = body.Name });
			}
			file.Write(fileName, 0);
		}
		
		public static void ShowHelp()
		{
			// The help text comes from a .txt file beside the add-in assembly that shares its base
			// name.
			MessageBox.Show(File.ReadAllText(Path.ChangeExtension(typeof(Module1).Assembly.Location, "txt")), Title);
		}
		
		public static void Register()
		{
			string name = Interaction.InputBox("Your name:", Title).Trim();
			if (name.Length > 0)
			{
				Interaction.SaveSetting("3DM Export", "Registration", "Name", name);
			}
		}
		
		public static void ShowAbout()
		{
			MessageBox.Show(Title + " " + typeof(Module1).Assembly.GetName().Version + "\nRegistered to " + Interaction.GetSetting("3DM Export", "Registration", "Name", "nobody"), Title);
		}
	}
}
