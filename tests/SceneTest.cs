/*
 * Serves as the base for the scene tests. xUnit builds a new instance per test, so the constructor
 * gives every test a fresh scene and resets the static state it depends on: PlayerPrefs, video
 * readiness, store purchases, the culture used to format numbers, and captured console output.
 * Parallel runs are disabled because all of that state is static.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class SceneTest
{
	readonly StringWriter output = new ();

	protected SceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		AdsSDK.AdNetworks.videoReady = true;
		Store.AppStore.bought.Clear ();
		CultureInfo.CurrentCulture = new ("en-US");
		Console.SetOut (output);
		StartGame ();
	}

	// Keeps PlayerPrefs.
	protected void StartGame ()
	{
		foreach (GameObject root in Scene.Roots ?? new GameObject[0])
			UnityEngine.Object.Destroy (root);
		// Clears UIManager's private static _instance before Build, so the rebuilt scene's
		// UIManager starts as it would on a first run.
		typeof (UIManager).GetField ("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, null);
		Scene.Build ();
	}

	protected string Click (params string[] labels)
	{
		// Each label must succeed, and a failed label is reported as the assertion message.
		foreach (string label in labels)
			Assert.True (Scene.Click (label), label);
		// Returns everything printed since the last call plus the current tree, then empties the
		// buffer so the next call sees only its own output.
		string printed = output + Scene.Shown ();
		output.GetStringBuilder ().Clear ();
		return printed;
	}

	protected static UIManager UI => UIManager.SharedInstance;
}
