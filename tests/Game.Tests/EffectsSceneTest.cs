using System.Linq;
using UnityEngine;

// The effects demo's scene as the example builds it, and what a player does in it.
public abstract class EffectsSceneTest : TestScene
{
	protected static void StartDemo()
	{
		EffectsScene.Register();
		Engine.LoadLevel(0);
		Engine.Step(0.02f);
	}

	// The demo, turned to the named bar.
	protected static void StartOn(string bar)
	{
		StartDemo();
		while (!Drawn("button: " + bar + ":")) Key(KeyCode.PageDown);
	}

	// A mouse click on the object, released heldFor seconds later.
	protected static GameObject Click(string name, float heldFor = 0.02f)
	{
		GameObject target = GameObject.Find(name);
		Engine.Click(target);
		Engine.Run(heldFor);
		Input.ReleaseMouse(0);
		Engine.Step(0.02f);
		return target;
	}

	protected static bool Drawn(string line)
	{
		return GUI.Drawn.Contains(line);
	}

	protected static int Count(string name)
	{
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	protected static EffectResponderImplantALRITRA Implant(string name)
	{
		return GameObject.Find(name).GetComponent<EffectResponderImplantALRITRA>();
	}
}
