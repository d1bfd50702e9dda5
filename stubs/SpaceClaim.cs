// A stand-in for SpaceClaim: its API, and a host that loads the add-in and runs its commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SpaceClaim.Api.V4.Extensibility;

namespace SpaceClaim.Api.V4.Extensibility
{
	public abstract class AddInBase
	{
	}
	
	public interface IExtensibility
	{
		bool Connect();
		void Disconnect();
	}
	
	public interface IRibbonExtensibility
	{
		string GetCustomUI();
	}
	
	public interface ICommandExtensibility
	{
		void Initialize();
	}
}

namespace SpaceClaim.Api.V4
{
	public class Command
	{
		private static Dictionary<string, Command> commands = new Dictionary<string, Command>();
		public string Text;
		public string Hint;
		public bool Journal;
		public bool IsEnabled;
		public System.Drawing.Image Image;
		public event EventHandler<EventArgs> Updating;
		public event EventHandler<EventArgs> Executing;
		
		public static Command Create(string name)
		{
			commands[name] = new Command();
			return commands[name];
		}
		
		public static Command GetCommand(string name)
		{
			return commands[name];
		}
		
		public void Execute()
		{
			Updating?.Invoke(this, EventArgs.Empty);
			if (IsEnabled)
			{
				Executing?.Invoke(this, EventArgs.Empty);
			}
		}
	}
	
	public class Window
	{
		public static Window ActiveWindow;
		public Document Document = new Document();
	}
	
	public class Document
	{
		public Part MainPart = new Part();
	}
	
	public class Part
	{
		public List<DesignBody> Bodies = new List<DesignBody>();
	}
	
	/// <summary>
	/// In this stub a body holds plain lists of vertex coordinate triples and facet index arrays,
	/// while SpaceClaim's DesignBody keeps its geometry in a Shape body and has no such lists.
	/// </summary>
	public class DesignBody
	{
		public string Name;
		public List<double[]> Vertices = new List<double[]>();
		public List<int[]> Facets = new List<int[]>();
	}
	
	public static class Host
	{
		[STAThread]
		public static void Main(string[] args)
		{
			IExtensibility addIn = (IExtensibility)Activator.CreateInstance(Assembly.LoadFrom(args[0]).GetType(args[1]));
			addIn.Connect();
			((ICommandExtensibility)addIn).Initialize();
			Console.WriteLine(((IRibbonExtensibility)addIn).GetCustomUI());
			for (int i = 2; i < args.Length; i++)
			{
				if (!args[i].EndsWith(".obj"))
				{
					Command.GetCommand(args[i]).Execute();
					continue;
				}
				Window.ActiveWindow = Window.ActiveWindow ?? new Window();
				DesignBody body = new DesignBody { Name = Path.GetFileNameWithoutExtension(args[i]) };
				foreach (string line in File.ReadAllLines(args[i]))
				{
					string[] words = line.Split(' ');
					if (words[0] == "v")
					{
						body.Vertices.Add(words.Skip(1).Select(double.Parse).ToArray());
					}
					else if (words[0] == "f")
					{
						body.Facets.Add(words.Skip(1).Select(w => int.Parse(w) - 1).ToArray());
					}
				}
				Window.ActiveWindow.Document.MainPart.Bodies.Add(body);
			}
			addIn.Disconnect();
		}
	}
}
