// Stand-in for the phone's native side: NativeToolkit (the photo album and the mail composer) and the
// local-notification plug-in that Cybenix_Notif wraps. The album is a Photos folder in the working folder, the
// pictures are blank PNGs (no renderer), and the mail composer and the notifications are printed.
using System;
using System.IO;
using UnityEngine;

public class NativeToolkitData
{
	public static NativeToolkitData Instance { get; } = new NativeToolkitData();

	public void OnSaveScreenshotPress()
	{
		Debug.Log("Saved to the photo album: " + SaveScreenshot("Photos"));
	}

	public void OnEmailSharePress()
	{
		Debug.Log("Mail composer opens with the attachment " + SaveScreenshot(Path.GetTempPath()));
	}

	static string SaveScreenshot(string folder)
	{
		Directory.CreateDirectory(folder);
		var path = Path.GetFullPath(Path.Combine(folder, "MagicStrangeHero_" + DateTime.Now.Ticks + ".png"));
		File.WriteAllBytes(path, ScreenCapture.BlankPng);
		return path;
	}
}

public class Cybenix_Notif : MonoBehaviour
{
	public enum NotificationExecuteMode
	{
		Inexact,
		Exact,
		ExactAndAllowWhileIdle
	}

	// delay is in days.
	public void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		Debug.Log("Notification " + id + " scheduled for " + DateTime.Now.AddDays(delay) + ": " + title + " - " + message);
	}

	public void CancelNotification(int id)
	{
		Debug.Log("Notification " + id + " cancelled");
	}
}
