// Stand-in for GUI Animator for NGUI: elements move in and out of the screen. Here each keeps the state it moved to
// (in, out, or none after Reset), which the host shows, and buttons under a transform can be switched off and on.
using UnityEngine;

public class GAngui : MonoBehaviour
{
	public string state { get; private set; }

	public void MoveIn(GUIAnimSystemNGUI.eGUIMove howToMove)
	{
		state = "in";
	}

	public void MoveOut(GUIAnimSystemNGUI.eGUIMove howToMove)
	{
		state = "out";
	}

	public void Reset()
	{
		state = null;
	}
}

public class GUIAnimSystemNGUI
{
	public enum eGUIMove
	{
		Self,
		SelfAndChildren
	}

	public static GUIAnimSystemNGUI Instance { get; } = new GUIAnimSystemNGUI();

	public bool m_AutoAnimation = true;

	public float m_GUISpeed = 1f;

	// A tap on a button that is off does nothing.
	public void EnableButton(Transform trans, bool enabled)
	{
		var button = trans.GetComponent<UIButton>();
		if (button)
		{
			button.isEnabled = enabled;
		}
		foreach (Transform child in trans)
		{
			EnableButton(child, enabled);
		}
	}
}
