using UnityEngine;

/// <summary>
/// One page of the demo's button bar, a child of DemoInterfaceManagerALRITRA: its name and
/// description, the colours of its buttons and the actions they launch, in button order.
/// </summary>
[AddComponentMenu("ReadyMade FX/ALRITRA Demo/Demo Button Bar")]
public class DemoButtonBarALRITRA : MonoBehaviour
{
	public string barName;
	public TextAsset description;
	public Color backgroundColor = Color.white;
	public Color contentColor = Color.white;
	public DemoActionALRITRA[] actions;
}
