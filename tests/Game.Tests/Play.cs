// The tests play the game through the example's scene and input, as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	// Each test has its own save and downloads.
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected void Start(int game = 2, string scene = "game") => Host.Start(game, Data, scene);

	protected static string Do(params string[] lines) => string.Concat(lines.Select(Host.Do));

	protected static GameObject Named(string name) => Scene.Objects.FirstOrDefault(g => g != null && g.name == name) ?? GameObject.Find(name);

	protected static void NoErrors() => Assert.Empty(Engine.exceptions.Select(e => e.ToString()));

	public void Dispose()
	{
		if (Directory.Exists(Data))
			Directory.Delete(Data, true);
	}
}
