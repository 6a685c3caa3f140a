/*
 * Holds a background sprite and extras' objects, sprites and positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Other
{
	public Sprite BG;

	public List<GameObject> EXTRA;

	public List<Sprite> EXTRA_SP;

	public List<Vector3> EXTRA_POS;
}
