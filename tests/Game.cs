using System;
using System.IO;
using System.Linq;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game as the example runs it, with its own prefs file and a captured log.
/// </summary>
public sealed class Game : IDisposable
{
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
	public readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	public Game(string scene = null)
	{
		Console.SetOut(log);
		Program.Start(prefs);
		UnityEngine.Random.seed = 1;
		if (scene != null) Host.LoadScene(scene);
	}

	/// <summary>A later start of the player on the same saved progress.</summary>
	public void Restart()
	{
		Program.Start(prefs);
		UnityEngine.Random.seed = 1;
	}

	public void Do(params string[] commands)
	{
		foreach (var c in commands) Commands.Run(c, log);
	}

	public GameManager gm { get { return (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager)); } }
	public DisplayObject UI(string path) { return Commands.Find(path); }
	/// <summary>The visible object at the path's first name, then its children by name, shown or not.</summary>
	public DisplayObject Part(string path)
	{
		var names = path.Split('/');
		var at = Commands.Find(names[0]);
		foreach (var name in names.Skip(1)) at = at.getChildByName(name);
		return at;
	}
	public MovieClip Clip(string path) { return (MovieClip)Commands.Find(path); }
	public string Text(string path) { return ((TextField)Commands.Find(path)).text; }
	public GameObject Obj(string name) { return Host.Objects.FirstOrDefault(o => o.name == name); }
	public T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	public GameObject Player { get { return GameObject.FindWithTag("player"); } }

	/// <summary>Loads a stage and closes its mission intro, so play runs.</summary>
	public void Play(int stage)
	{
		gm.sceneNum = stage;
		Host.LoadScene("scn" + stage);
		Do("wait 0.1", "click mssnMC/startMC", "wait 0.1");
	}

	public void Dispose()
	{
		Host.Reset();
		Console.SetOut(console);
		if (File.Exists(prefs)) File.Delete(prefs);
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
