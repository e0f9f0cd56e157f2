// The host program: does the engine's part for the game's scripts. It builds the scene (Scene),
// steps frames and passes the player's input, read as text commands one a line (Host.Do).
//   dotnet run --project example [--game 1|2] [--data DIR] [--scene game|tutorial|db]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		int game = 2;
		string scene = "game";
		string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--game")
				game = int.Parse(args[i + 1]);
			else if (args[i] == "--data")
				data = args[i + 1];
			else if (args[i] == "--scene")
				scene = args[i + 1];
		}
		Host.Start(game, data ?? Path.Combine(Path.GetTempPath(), "example-game-data"), scene);
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
			Console.Write(Host.Do(line));
		if (!Engine.Quitting)
			Console.Write(Host.Do("quit"));
		Directory.Delete(Host.Bundles, true);
	}
}

// The player's commands, for Program and the tests alike.
public static class Host
{
	public static string Bundles = Path.Combine(Path.GetTempPath(), "example-bundles-" + Environment.ProcessId);
	static int port;

	// A fresh engine, the storyline, the data folder, the asset server over a folder of bundles made
	// now, scene 0 and a few frames.
	public static void Start(int game, string dataFolder, string scene = "game")
	{
		Directory.SetCurrentDirectory(Root());
		Engine.Reset();
		Statics.Restore();
		Scene.GameCode = game;
		Directory.CreateDirectory(dataFolder);
		Application.SetPersistentDataPath(Path.GetFullPath(dataFolder));
		if (port == 0)
		{
			AssetServer.MakeBundles(Bundles);
			port = AssetServer.Start(Bundles);
			foreach (string host in new[] { "downloads.example", "assets.example", "bundles.example" })
				WebHosts.Map[host] = "127.0.0.1:" + port;
		}
		Engine.BuildScene = Scene.Named(scene);
		Engine.LoadScene(0);
		Engine.Run(0.1f);
		Directory.SetCurrentDirectory(Root());  // the tutorial's first frame runs in the data folder (its bundle)
	}

	// The project's root, where Assets/ is: the engine's working folder.
	static string Root([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		return Path.GetDirectoryName(Path.GetDirectoryName(file));
	}

	// Runs one command line and returns what it prints.
	public static string Do(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return "";
		switch (w[0])
		{
			case "press":
				return Press(w[1], w[2], w.Skip(3).ToArray());
			case "stick":
				return Hold(new Vector2(Num(w[1]), Num(w[2])), Scene.Hero.joystickScript, Scene.Hero.joystickShootScript,
					Scene.Hero.bikeCanvas.GetComponentInChildren<ETCJoystick>(), Scene.Hero.joystickCarScript);
			case "pad":
				return Hold(new Vector2(Num(w[1]), Num(w[2])), Scene.Hero.touchPadStrikeScript.GetComponent<ETCTouchPad>(),
					Scene.Hero.touchPadShootScript.GetComponent<ETCTouchPad>(), Scene.Hero.touchPadBarrelTankScript, Scene.MapPad);
			case "release":
				foreach (ETCBase control in Scene.Hero.canvasControl.GetComponentsInChildren<ETCBase>(true))
					control.Release();
				Scene.MapPad.Release();
				return "";
			case "touch":  // touch [X Y DX DY]...: the fingers on the screen now, each moved by DX DY this frame
				Input.SetTouches(Enumerable.Range(0, (w.Length - 1) / 4).Select(i => new Touch { fingerId = i, position = new Vector2(Num(w[4 * i + 1]), Num(w[4 * i + 2])),
					deltaPosition = new Vector2(Num(w[4 * i + 3]), Num(w[4 * i + 4])), phase = TouchPhase.Moved }).ToArray());
				return "";
			case "axis":
				Input.SetAxis(w[1], Num(w[2]));
				return "";
			case "button":
				Input.SetButton(w[1], bool.Parse(w[2]));
				return "";
			case "mouse":  // mouse X Y DOWN: the pointer, and button 0 pressed or not; a press clicks what is there
				Input.SetMouse(new Vector3(Num(w[1]), Num(w[2])), 0, bool.Parse(w[3]));
				if (bool.Parse(w[3]))
					Scene.ClickFloor(new Vector2(Num(w[1]), Num(w[2])));
				return "";
			case "wait":
				Engine.Run(Num(w[1]));
				return "";
			case "show":
				return Show();
			case "quit":
				Application.Quit();
				return "";
		}
		return "unknown command: " + line + "\n";
	}

	// A UI button's onClick: the public method of that name on one of the object's scripts; a
	// coroutine it returns runs on that script, as a caller's StartCoroutine would.
	static string Press(string objectName, string method, string[] args)
	{
		GameObject go = Find(objectName);
		if (go == null)
			return "no object " + objectName + "\n";
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null)
				continue;
			try
			{
				object result = m.Invoke(script, args.Select((a, i) => Arg(a, m.GetParameters()[i].ParameterType)).ToArray());
				if (result is System.Collections.IEnumerator routine)
					script.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return "";
		}
		return "no method " + method + " on " + objectName + "\n";
	}

	static object Arg(string arg, Type type)
	{
		if (type == typeof(int))
			return int.Parse(arg);
		if (type == typeof(float))
			return Num(arg);
		if (type == typeof(bool))
			return bool.Parse(arg);
		if (type == typeof(GameObject))
			return Find(arg);
		if (typeof(Component).IsAssignableFrom(type))
			return Find(arg).GetComponent(type);
		if (type == typeof(Vector3))
			return Find(arg).transform.position;  // an object's place and turn, as a caller passes a point's
		if (type == typeof(Quaternion))
			return Find(arg).transform.rotation;
		if (type == typeof(Transform[]))
			return Find(arg).GetComponentsInChildren<Transform>(true).Skip(1).ToArray();  // the object's children
		return arg;
	}

	// The scene's object of that name, active or not; an active one first.
	static GameObject Find(string name)
	{
		GameObject[] found = Scene.Objects.Where(g => g != null && g.name == name).ToArray();
		return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
	}

	static string Hold(Vector2 axis, params ETCBase[] controls)
	{
		ETCBase control = controls.FirstOrDefault(c => c != null && c.isActiveAndEnabled);
		if (control == null)
			return "no active control\n";
		control.Hold(axis);
		return "";
	}

	// What the player sees: the texts and sliders of the active canvases, and the hero's state.
	static string Show()
	{
		StringBuilder s = new StringBuilder();
		foreach (GameObject canvas in Scene.Canvases)
		{
			if (canvas == null || !canvas.activeInHierarchy)
				continue;
			foreach (Text t in canvas.GetComponentsInChildren<Text>())
				if (t.enabled && !string.IsNullOrEmpty(t.text))
					s.AppendLine(t.name + ": " + t.text.Replace("\n", " / "));
			foreach (Slider slider in canvas.GetComponentsInChildren<Slider>())
				s.AppendLine(slider.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
		}
		s.Append(Scene.ShowMore());
		s.Append(Scene.ShowCity());
		s.Append(Scene.ShowVehicle());
		if (Scene.Hero == null)
			return s.ToString();
		GameObject[] prompts = { Scene.Hero.iconDoor, Scene.Hero.iconDrugHide, Scene.Hero.iconBriefcase, Scene.Hero.iconBarrel, Scene.Hero.iconGarageCar };
		string shown = string.Join(", ", prompts.Where(i => i.activeInHierarchy && i.GetComponent<Image>().enabled).Select(i => i.name));
		if (shown != "")
			s.AppendLine("prompt: " + shown);  // the icons a trigger puts up to press
		s.AppendLine("hero: life " + MainHero._LifePoints + ", money " + MainHero.currentMoney + ", stash " + MainHero.currentStash
			+ ", weapon " + MainHero._WeaponState + ", wanted " + MainHero._DangerPolice + ", waypoint " + PlayManagment._currentWayPoint
			+ ", at " + Scene.Hero.transform.position);
		return s.ToString();
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}

// A new start of the program: the static fields of the scripts and plug-ins back at the values they had before the first start.
static class Statics
{
	static List<(FieldInfo field, object value)> initial;

	public static void Restore()
	{
		IEnumerable<FieldInfo> fields = typeof(MainHero).Assembly.GetTypes().Concat(typeof(ETCJoystick).Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (initial == null)
			initial = fields.Select(f => (f, Copy(f.GetValue(null)))).ToList();
		else
			foreach (var (field, value) in initial)
				field.SetValue(null, Copy(value));
	}

	static object Copy(object value)
	{
		if (value is Array a)
			return a.Clone();
		if (value is System.Collections.IList l && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), l);
		return value;
	}
}
