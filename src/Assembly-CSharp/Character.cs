using System;
using UnityEngine;

/// <summary>
/// Copy is shallow: the clone shares the same Sprite references, not new sprites.
/// </summary>
[Serializable]
public class Character
{
	public Sprite BODY;

	public Sprite DRESS;

	public Sprite PANT;

	public Sprite SHOE;

	public Sprite SHIRT;

	public Sprite NECKLACE;

	public Sprite BAG;

	public Sprite HAIR;

	public Character Copy()
	{
		return (Character)MemberwiseClone();
	}
}
