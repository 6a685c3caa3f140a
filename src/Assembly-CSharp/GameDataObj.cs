/*
 * Scene bootstrap that creates GameData from a prefab if none exists, copies this object's
 * Inspector prices onto the singleton, then destroys itself.
 */
using UnityEngine;

public class GameDataObj : MonoBehaviour
{
	public GameObject gameData;

	public int price_Hero;

	public int price_Dress;

	public int price_Shirt;

	public int price_Pant;

	public int price_Shoe;

	public int price_Hair;

	public int price_Bag;

	public int price_Necklace;

	public int price_Extra;

	private void Awake()
	{
		if (GameData.Instance == null)
		{
			// Instantiating an active prefab runs GameData.Awake, which sets Instance before the
			// price copies below.
			Object.Instantiate(gameData);
		}
		GameData.Instance.price_Hero = price_Hero;
		GameData.Instance.price_Dress = price_Dress;
		GameData.Instance.price_Shirt = price_Shirt;
		GameData.Instance.price_Pant = price_Pant;
		GameData.Instance.price_Shoe = price_Shoe;
		GameData.Instance.price_Hair = price_Hair;
		GameData.Instance.price_Bag = price_Bag;
		GameData.Instance.price_Necklace = price_Necklace;
		GameData.Instance.price_Extra = price_Extra;
		Object.DestroyObject(base.gameObject);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
