using UnityEngine;

/// <summary>
/// Only carries an int id; Start and Update are empty.
/// </summary>
public class TempID : MonoBehaviour
{

	public int id;

// Use this for initialization
void Start()
{

}

// Update is called once per frame
void Update()
{

}
}
