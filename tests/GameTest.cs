using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new scene with nothing saved, after its first frame.
public abstract class GameTest
{
	// The game's static settings and progress as the run began.
	static readonly (FieldInfo field, object value)[] firstValues = new[] { typeof(UserPrefs), typeof(Variables), typeof(Constants) }
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public))
		.Select(f => (f, Copy(f.GetValue(null)))).ToArray();

	protected GameTest()
	{
		EngineHost.Clear();
		foreach (var (field, value) in firstValues)
			field.SetValue(null, Copy(value));
		Scene.Load();
		EngineHost.Step();
	}

	static object Copy(object value)
	{
		return value is Array array ? array.Clone() : value;
	}

	protected static GameManager Game { get { return GameManager.Instance; } }
	protected static GameObject MenuUp { get { return SubMenuManager.Instance.currentMenu; } }

	protected static void Wait(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
			EngineHost.Step();
	}
}
