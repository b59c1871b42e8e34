// Example host: plays the engine's and the web page's part for the scripts, on the engine stand-in
// (stubs/UnityEngine). It builds the scene, answers the page's calls, and runs one frame for each line
// of input.
using System;
using System.IO;
using UnityEngine;

public class Host
{
	public MainScript main;
	public NetFunctions net;
	public drag_drop square;
	// The page was asked for its data (cargadatos); the last plan it was handed (guardar).
	public bool asked;
	public string saved;

	Vector2 pointer;
	bool left;

	Host()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		Player.page = Page;
	}

	// The editor's scene: a camera with MainScript, and receptor with NetFunctions. The page answers
	// cargadatos after the first frame, from the data file's four lines, or not at all without one.
	public static Host Editor(string dataFile)
	{
		Host host = new Host();
		GameObject camara = new GameObject("Main Camera");
		camara.AddComponent<Camera>();
		host.main = camara.AddComponent<MainScript>();
		host.main.skin = new GUISkin();
		GameObject receptor = new GameObject("receptor");
		host.net = receptor.AddComponent<NetFunctions>();
		host.main.receptor = receptor;
		host.net.goMain = camara;
		Player.Frame(host.pointer, false);
		if (host.asked && dataFile != null)
		{
			string[] data = File.ReadAllLines(dataFile);
			host.net.ReadModules(data[0]);
			host.net.ReadQuestions(data[1]);
			host.net.ReadEstadoModulos(data[2]);
			host.net.ReadData(data[3]);
		}
		return host;
	}

	public static Host DragDrop()
	{
		Host host = new Host();
		host.square = new GameObject("drag_drop").AddComponent<drag_drop>();
		Player.Frame(host.pointer, false);
		return host;
	}

	void Page(string function, object[] args)
	{
		if (function == "cargadatos")
		{
			asked = true;
		}
		else if (function == "guardar")
		{
			saved = (string)args[0];
			Console.WriteLine(saved);
		}
	}

	// One line of input: press X Y, move X Y, release X Y, wheel X Y D, type TEXT, back or quit.
	// Returns false on quit.
	public bool Step(string line)
	{
		string[] words = line.Split(' ');
		if (words.Length > 2 && words[0] != "type")
		{
			pointer = new Vector2(int.Parse(words[1]), int.Parse(words[2]));
		}
		switch (words[0])
		{
			case "press":
			case "release":
				left = words[0] == "press";
				Player.Frame(pointer, left);
				break;
			case "move":
				Player.Frame(pointer, left);
				break;
			case "wheel":
				Player.Frame(pointer, left, int.Parse(words[3]));
				break;
			case "type":
				foreach (char key in line.Substring(5))
				{
					Player.Frame(pointer, left, 0, key);
				}
				break;
			case "back":
				Player.Frame(pointer, left, 0, '\b');
				break;
			case "quit":
				return false;
			default:
				Console.Error.WriteLine("unknown input: " + line);
				break;
		}
		return true;
	}

	// dotnet run --project example -- [plan.txt | drag_drop] < input
	public static void Main(string[] args)
	{
		Host host = args.Length > 0 && args[0] == "drag_drop" ? DragDrop() : Editor(args.Length > 0 ? args[0] : null);
		string line;
		while ((line = Console.ReadLine()) != null && host.Step(line))
		{
		}
		Player.Quit();
	}
}
