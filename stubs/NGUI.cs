// Stand-in for NGUI, the UI kit that the scenes are built with: sprites, labels, buttons with their click lists,
// a grid that lays out its children, toggles and draggable objects. Nothing is drawn: the host prints the state.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled = true;
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		list.ToList().ForEach(d => d.callback());
	}
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;

	public float cellWidth = 200f;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			int i = 0;
			foreach (Transform child in transform)
			{
				child.position = new Vector3(cellWidth * i++, 0, 0);
			}
		}
	}
}

public class UIToggle : MonoBehaviour
{
}

public class UIDragObject : MonoBehaviour
{
	public Transform target;
}
