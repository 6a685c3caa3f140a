using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game started by its own host in a folder of its own (its PlayerPrefs, screenshots and photos), from a fresh
// engine and the static state that a new start of the program has; what it prints is kept for the test to read.
public sealed class Game
{
	public readonly StringWriter Output = new StringWriter();
	public Host Host;

	public Game()
	{
		// Each game gets its own current directory, so saves and screenshots never carry over
		// between tests; since the directory is process-wide, this needs parallelization disabled.
		Environment.CurrentDirectory = Directory.CreateTempSubdirectory("hero").FullName;
		Console.SetOut(Output);
	}

	public static GameData Data => GameData.Instance;

	public static T Scene<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	// A start, or a restart in the same folder.
	public Game Start(string descriptorUrl = null)
	{
		// Static fields outlive a Host, so a restart would otherwise see the previous run's
		// values.
		EngineLoop.Reset();
		Clear(typeof(IAPManager), "m_StoreController", null);
		Clear(typeof(IAPManager), "m_StoreExtensionProvider", null);
		Clear(typeof(Cybenix_ConfigJson), "AdShown", false);
		Clear(typeof(Cybenix_ConfigJson), "bCanGotoLink", false);
		Host = new Host();
		// Null keeps the Host's own descriptor URL.
		Host.DescriptorUrl = descriptorUrl ?? Host.DescriptorUrl;
		Host.Start();
		return this;
	}

	public Game Do(params string[] commands)
	{
		foreach (var command in commands)
		{
			Host.Command(command);
		}
		return this;
	}

	public bool Printed(string text) => Output.ToString().Contains(text);

	public static string Sprite(GameObject go) => go.GetComponent<UI2DSprite>().sprite2D?.name;

	// What the store would hand the game once a payment went through.
	public static void Purchase(string product)
	{
		IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(product, ProductType.Consumable))));
	}

	static void Clear(Type type, string field, object value)
	{
		// A renamed field makes GetField return null and SetValue throw.
		type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}
}
