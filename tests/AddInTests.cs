/*
 * Tests the add-in against the SpaceClaim stub and the Rhino file library. The markup from
 * GetCustomUI must name four commands, and each must have an image. Export must write one named
 * mesh per body, in meters.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OBDEDEX.My3DMExport;
using Rhino.FileIO;
using Rhino.Geometry;
using SpaceClaim.Api.V4;
using Xunit;

public class AddInTests
{
	[Fact]
	public void EveryRibbonCommandExistsWithAnImage()
	{
		AddIn addIn = new AddIn();
		addIn.Initialize();
		MatchCollection matches = Regex.Matches(addIn.GetCustomUI(), "command=\"(.+?)\"");
		Assert.Equal(4, matches.Count);
		foreach (Match match in matches)
		{
			Assert.NotNull(Command.GetCommand(match.Groups[1].Value).Image);
		}
	}
	
	[Fact]
	public void ExportWritesEachBodyAsANamedMeshInMeters()
	{
		Document document = new Document();
		for (int i = 1; i <= 2; i++)
		{
			DesignBody body = new DesignBody { Name = "body" + i };
			body.Vertices.AddRange(Enumerable.Range(0, 4).Select(j => new double[] { j % 2, j / 2, 0 }));
			// Take(i) gives body1 one facet and body2 two, so the expected face counts of 1 and 2
			// show that each mesh keeps only its own body's facets.
			body.Facets.AddRange(new int[][] { new int[] { 0, 1, 2 }, new int[] { 1, 3, 2 } }.Take(i));
			document.MainPart.Bodies.Add(body);
		}
		string fileName = Path.GetTempFileName();
		Module1.Export(document, fileName);
		File3dm file = File3dm.Read(fileName);
		Assert.Equal(Rhino.UnitSystem.Meters, file.Settings.ModelUnitSystem);
		Assert.Equal(new string[] { "body1", "body2" }, file.Objects.Select(o => o.Attributes.Name));
		Assert.Equal(new int[] { 1, 2 }, file.Objects.Select(o => ((Mesh)o.Geometry).Faces.Count));
	}
}
