/*
 * Drives the editor and drag_drop scenes through Host exactly as a user would, one input line per
 * frame, then inspects the resulting MainScript lists and the string handed to the page. Click and
 * Drag turn screen positions into press, move and release lines. A release frame is the only one
 * where Input.GetMouseButtonUp is true, and that is where drops and clicks land. Lists flattens
 * every plan list into one string, so a single assertion covers all seven sections. Player keeps
 * its scene and input in static fields, so the tests run one at a time and Dispose empties the
 * scene after each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one program: its scenes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene (1920x1080) and drives it as a user does, one input line a
/// frame, with the positions in pixels from the top left.
/// </summary>
public class EditorTests : IDisposable
{
	/// <summary>
	/// Editor passes this file's four lines, in order, to ReadModules, ReadQuestions,
	/// ReadEstadoModulos and ReadData.
	/// </summary>
	static readonly string PlanFile = Path.Combine(AppContext.BaseDirectory, "plan.txt");
	const string TabCuestionarios = "1600 20", TabModulos = "1800 20", Si = "864 558", No = "1056 558";

	// The k-th entry of the unscrolled catalogue.
	static string Entry(int k)
	{
		// Catalogue rows are 36 pixels apart, so Entry(0) is "1700 127" and Entry(2) is "1700
		// 199". This holds only while the catalogue view is not scrolled.
		return "1700 " + (127 + 36 * k);
	}

	/// <summary>
	/// Two frames: the press frame is a MouseDown, and the release frame is a MouseUp with
	/// Player.released set.
	/// </summary>
	static void Click(Host host, string at)
	{
		host.Step("press " + at);
		host.Step("release " + at);
	}

	/// <summary>
	/// The move frame is a MouseDrag because the button is still down. The drop is read in the
	/// release frame, at the target.
	/// </summary>
	static void Drag(Host host, string from, string to)
	{
		host.Step("press " + from);
		host.Step("move " + to);
		host.Step("release " + to);
	}

	static int[] Ids(IEnumerable<Cuestionario> list)
	{
		return list.Select(c => c.iID).ToArray();
	}

	static int[] Ids(IEnumerable<Modulo> list)
	{
		return list.Select(m => m.iID).ToArray();
	}

	static List<Cuestionario>[] QuestionnaireLists(MainScript main)
	{
		return new[] { main.preSesionList, main.postSesionList, main.preList, main.postList, main.seguimientoList };
	}

	// Every plan list with what SendData writes of it.
	static string Lists(MainScript main)
	{
		// Each entry becomes id/type/value/Siempre, and a module's own pre and post lists follow
		// it in brackets. The sections are joined with " | " in the order preSesion, pre, modules,
		// post, seguimiento, postSesion, then the ids of sesionList0.
		Func<List<Cuestionario>, string> q = list => string.Join(" ", list.Select(c => c.iID + "/" + c.iTipo + "/" + c.strValor + "/" + c.toggleSiempre));
		return string.Join(" | ", q(main.preSesionList), q(main.preList),
			string.Join(" ", main.sesionList.Select(m => m.iID + "/" + m.IsEnabled() + "(" + q(m.preList) + ")(" + q(m.postList) + ")")),
			q(main.postList), q(main.seguimientoList), q(main.postSesionList), string.Join(" ", Ids(main.sesionList0)));
	}

	public void Dispose()
	{
		// Quit also sends OnApplicationQuit, and the scene is cleared here. A second Quit, after a
		// test has already called it, finds an empty scene and does nothing.
		Player.Quit();
	}

	[Fact]
	public void StartShowsTheCatalogueSortedByLongNameAndAsksThePage()
	{
		Host host = Host.Editor(null);
		// Editor runs one frame before returning. With no data file, that frame's cargadatos call
		// is the only thing that sets asked.
		Assert.True(host.asked);
		Drag(host, Entry(0), "250 500");
		Drag(host, Entry(1), "250 500");
		Click(host, TabModulos);
		Drag(host, Entry(0), "600 500");
		Assert.Equal(new[] { "AA Cuestionario: 11", "Cuestionario: 0" }, host.main.preList.Select(c => c.longName));
		Assert.StartsWith("AA Modulo: 11", host.main.sesionList[0].longName);
	}

	[Fact]
	public void LoadRebuildsTheSavedPlanInAllSevenSections()
	{
		MainScript main = Host.Editor(PlanFile).main;
		Assert.Equal("Satisfaccion", main.GetCuestionario(103).longName);
		Assert.Equal("Bienvenida", main.GetModulo("102").longName);
		Assert.Equal(new[] { "1", "0", "" }, main.estadomodulo);
		Assert.Equal("100/0/30/False 101/1/-1/True | 102/0//False"
			+ " | 100/True(100/0//False)(101/0//False) 101/False(102/0//False)(103/0//False)"
			+ " | 103/0//False | 101/0/7/False | 100/1/-1/True 103/0/15/False | 102 103", Lists(main));
		Assert.Equal(new[] { true, false }, main.sesionList0.Select(m => m.IsEnabled()));
	}

	[Fact]
	public void QuitHandsThePlanToThePagesGuardar()
	{
		Host host = Host.Editor(PlanFile);
		Assert.False(host.Step("quit"));
		// Step("quit") returns false without running a frame. The only code that runs before the
		// assertion is Player.Quit, so guardar must be called from OnApplicationQuit.
		Player.Quit();
		Assert.Equal("100,T,30;101,S,-1;%102;%100,#100#101,$102,#101#103,$%103;%101,T,7;%100,S,-1;103,T,15;%102,103#0,%", host.saved);
	}

	[Fact]
	public void TabsSwitchTheCatalogueShown()
	{
		Host host = Host.Editor(null);
		Click(host, TabModulos);
		Drag(host, Entry(1), "250 500");
		Drag(host, Entry(1), "600 500");
		Click(host, TabCuestionarios);
		Drag(host, Entry(1), "250 500");
		Assert.Single(host.main.sesionList);
		Assert.Equal("Cuestionario: 0", Assert.Single(host.main.preList).longName);
	}

	[Fact]
	public void QuestionnairesDropOntoEachListAndTheWheelReachesTheCatalogueEnd()
	{
		Host host = Host.Editor(PlanFile);
		MainScript main = host.main;
		// BeginScrollView clamps the scroll to the end of the content, so a wheel step of 5000
		// simply reaches the bottom of the catalogue.
		host.Step("wheel 1700 500 5000");
		// pre-session, post-session, pre, post, follow-up, then the upper and lower half of the first module
		foreach (string target in new[] { "600 100", "600 900", "250 500", "1000 500", "1300 500", "440 400", "440 700" })
		{
			// Once the catalogue is scrolled to the end, the row under y 1060 is the last one,
			// which every assertion below expects to be Satisfaccion.
			Drag(host, "1700 1060", target);
		}
		foreach (List<Cuestionario> list in QuestionnaireLists(main))
		{
			Assert.Equal("Satisfaccion", list.Last().longName);
		}
		Assert.Equal(new[] { 100, 103 }, Ids(main.sesionList[0].preList));
		Assert.Equal(new[] { 101, 103 }, Ids(main.sesionList[0].postList));
	}

	[Fact]
	public void ModulesDropOntoTheTreatmentAndWelcomeWindows()
	{
		Host host = Host.Editor(null);
		Click(host, TabModulos);
		Drag(host, Entry(0), "600 500");
		Drag(host, Entry(1), "50 500");
		Assert.Equal(new[] { 11 }, Ids(host.main.sesionList));
		Assert.Equal(new[] { 0 }, Ids(host.main.sesionList0));
	}

	[Fact]
	public void ArrowsReorderEachList()
	{
		Host host = Host.Editor(null);
		MainScript main = host.main;
		// The module states are read before ReadData, so the modules that ReadData builds can pick
		// up their enabled flags.
		host.net.ReadEstadoModulos("1;1;");
		host.net.ReadData("1,T,;2,T,;%1;2;%#1#$#2#$%1;2;%1,T,;2,T,;%1,T,;2,T,;%1,2,");
		// down on the first entry or up on the second; right on the first treatment module, left on the second welcome module
		foreach (string arrow in new[] { "408 53", "400 885", "206 50", "974 65", "1170 55", "499 465", "155 460" })
		{
			Click(host, arrow);
		}
		foreach (List<Cuestionario> list in QuestionnaireLists(main))
		{
			Assert.Equal(new[] { 2, 1 }, Ids(list));
		}
		Assert.Equal(new[] { 2, 1 }, Ids(main.sesionList));
		Assert.Equal(new[] { 2, 1 }, Ids(main.sesionList0));
	}

	[Fact]
	public void DeleteAsksAndSiRemovesTheEntry()
	{
		Host host = Host.Editor(PlanFile);
		MainScript main = host.main;
		Modulo first = main.sesionList[0];
		// the first pre-session entry, the first module's pre and post entries (the post list lies
		// below the module box), the first treatment module
		foreach (string button in new[] { "908 48", "485 342", "485 612", "500 528" })
		{
			Click(host, button);
			Click(host, Si);
		}
		Assert.Equal(new[] { 101 }, Ids(main.preSesionList));
		Assert.Empty(first.preList);
		Assert.Empty(first.postList);
		Assert.Equal(new[] { 101 }, Ids(main.sesionList));
	}

	[Fact]
	public void SettingsAreEditedAndSent()
	{
		Host host = Host.Editor(null);
		foreach (string target in new[] { "600 100", "600 900", "1300 500" })
		{
			Drag(host, Entry(0), target);
		}
		// TextField takes a key whenever the pointer is over the field, with no focus step, so a
		// plain move is enough to aim the typing that follows.
		host.Step("move 500 50");
		// Everything after "type " is sent as one KeyDown frame per character. "back" then sends
		// '\b', which removes the last character.
		host.Step("type 1234");
		host.Step("back");
		Click(host, "610 50");
		host.Step("move 1242 50");
		host.Step("type 7");
		Click(host, "1352 50");
		Click(host, "700 860");
		Player.Quit();
		Assert.Equal("11,S,12;%%%%11,S,7;%11,T,-1;%%", host.saved);
	}

	[Fact]
	public void DragDropSnapsOntoTheTargetOrGoesBack()
	{
		Host host = Host.DragDrop();
		// The square's rectangle is a private field, so the test reads it through reflection.
		FieldInfo square = typeof(drag_drop).GetField("r_drageado", BindingFlags.NonPublic | BindingFlags.Instance);
		Func<(float, float)> position = () => { Rect r = (Rect)square.GetValue(host.square); return (r.x, r.y); };
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// MonoBehaviour.print writes to Console.Out, so redirecting it captures the drop messages
		// for the final assertion.
		Console.SetOut(output);
		try
		{
			Drag(host, "20 20", "200 200");
			Assert.Equal((175f, 175f), position());
			Drag(host, "190 190", "400 400");
			Assert.Equal((10f, 10f), position());
		}
		finally
		{
			// Restored in finally so that a failed assertion still leaves later output going to
			// the real console.
			Console.SetOut(console);
		}
		Assert.Equal(new[] { "soltado en el destino deseado", "NO soltado en el destino deseado" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void TareaHoldsItsOwnCopiesWithItsTypeAndValue()
	{
		Cuestionario first = new Cuestionario(1, "Uno", "U", false);
		Cuestionario second = new Cuestionario(2, "Dos", "D", false);
		Tarea tarea = new Tarea(first);
		tarea.AddCuestionario(second);
		tarea.SetTipo(1);
		tarea.SetValor(30);
		// The name is changed after the Tarea was built. The expected "Uno" shows that the Tarea
		// kept its own copy of the object.
		first.longName = "cambiado";
		Assert.Equal(new[] { "Uno", "Dos" }, tarea.cuestionarios.Select(c => c.longName));
		Assert.NotSame(second, tarea.cuestionarios[1]);
		Assert.Equal((1, 30), (tarea.iTipo, tarea.iValor));
	}

	[Fact]
	public void ReadModulesAndReadQuestionsSkipMalformedEntries()
	{
		Host host = Host.Editor(null);
		// Only the first entry has an id and exactly three fields. The others have two fields, a
		// non-numeric id or four fields.
		const string entries = "200,Bien,B;201,Dos campos;x202,Id,X;203,Cuatro,campos,C;";
		host.net.ReadModules(entries);
		host.net.ReadQuestions(entries);
		Assert.Equal("Bien", host.main.GetModulo("200").longName);
		Assert.Equal("Bien", host.main.GetCuestionario(200).longName);
		foreach (string id in new[] { "201", "202", "203" })
		{
			Assert.Null(host.main.GetModulo(id));
			Assert.Null(host.main.GetCuestionario(id));
		}
	}

	[Fact]
	public void ReadDataAppliesStatesDropsUnknownIdsAndStopsWhereThePlanEnds()
	{
		Host host = Host.Editor(null);
		MainScript main = host.main;
		host.net.ReadEstadoModulos("0;si;");
		// The expected lists show which ids make it through: unknown ids such as 999 are gone, and
		// the state "si" leaves the first module disabled.
		host.net.ReadData("5,S,-1;999,T,3;%999;6;%#999#$#1#$#2#$%%5,T,-1;%5,T,-1;%1#0,2#1,999,");
		Assert.Equal("5/1/-1/True | 6/0//False | 1/False()() 2/True()() |  | 5/0/-1/False | 5/0/-1/True | 1 2", Lists(main));
		Assert.Equal(new[] { false, true }, main.sesionList0.Select(m => m.IsEnabled()));

		// The short plan fills only the first two sections, and the entries are appended to what
		// is already there. Every later section keeps what the first call built.
		host.net.ReadData("7,T,3;%8;");
		Assert.Equal("5/1/-1/True 7/0/3/False | 6/0//False 8/0//False | 1/False()() 2/True()() |  | 5/0/-1/False | 5/0/-1/True | 1 2", Lists(main));
	}

	[Fact]
	public void SentPlanReadsBackIntoTheSameLists()
	{
		Host first = Host.Editor(PlanFile);
		Player.Quit();
		string[] data = File.ReadAllLines(PlanFile);
		// ReadData takes the fourth line, so swapping the sent plan into that line feeds the saved
		// string back through the same load path.
		data[3] = first.saved;
		string savedFile = Path.GetTempFileName();
		File.WriteAllLines(savedFile, data);
		Host again = Host.Editor(savedFile);
		// Host.Editor has already read the file by this point, so it can be deleted before the
		// comparison.
		File.Delete(savedFile);
		Assert.Equal(Lists(first.main), Lists(again.main));
	}

	[Fact]
	public void DropsOutsideTheTargetsOrOnADisabledModuleAreIgnored()
	{
		Host host = Host.Editor(PlanFile);
		string before = Lists(host.main);
		// back on the catalogue, on the welcome window, on the disabled second module, past the last module
		foreach (string target in new[] { "1700 600", "50 500", "560 400", "700 400" })
		{
			Drag(host, Entry(0), target);
		}
		Assert.Equal(before, Lists(host.main));
	}

	[Fact]
	public void ArrowsAreOfferedOnlyWhereAMoveIsPossible()
	{
		Host host = Host.Editor(null);
		host.net.ReadEstadoModulos("0;1;1;");
		host.net.ReadData("1,T,;2,T,;%%#1#$#2#$#3#$");
		// up on the first entry, down on the last; right on the disabled module, left on the enabled
		// module after it, then left on the enabled module after that one
		foreach (string arrow in new[] { "408 43", "408 88", "499 465", "549 465", "674 465" })
		{
			Click(host, arrow);
		}
		Assert.Equal(new[] { 1, 2 }, Ids(host.main.preSesionList));
		Assert.Equal(new[] { 1, 3, 2 }, Ids(host.main.sesionList));
	}

	[Fact]
	public void DeleteAnsweredNoKeepsTheEntry()
	{
		Host host = Host.Editor(PlanFile);
		// the first treatment module, then the first pre-session entry
		foreach (string button in new[] { "500 528", "908 48" })
		{
			Click(host, button);
			// Each No answer must leave both lists at their loaded sizes.
			Click(host, No);
		}
		Assert.Equal(2, host.main.sesionList.Count);
		Assert.Equal(2, host.main.preSesionList.Count);
	}
}
