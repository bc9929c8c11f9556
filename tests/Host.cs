/*
 * Plays the host's part for the tests. Load adds the plug-in component to a new GameObject and
 * runs its Start once, keeping the instance in a static field shared by every test in the process.
 * NewScene calls Load, then loads a fresh cabin scene with a new manager, so each battle test
 * begins on an empty board. Run starts a routine on the game's coroutine runner, and Place creates
 * a card in a board slot through it. Tests read the board as soon as Run returns, so they rely on
 * the routine having finished by then.
 */
using System.Collections;
using BepInEx;
using BepInEx.Bootstrap;
using DiskCardGame;
using Terrariascryption;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Terrariascryption.Tests;

/// <summary>Does the host's part: BepInEx loads the plug-in once, and each test starts a fresh battle scene.</summary>
public static class Host
{
	/// <summary>
	/// The key under which Load adds an empty PluginInfo to BepInEx's chainloader table.
	/// </summary>
	public const string PackManagerGuid = "zorro.inscryption.infiniscryption.packmanager";
	/// <summary>
	/// Null until the first Load; after that every test shares this one instance.
	/// </summary>
	static Plugin plugin;

	public static Plugin Load()
	{
		// The null check makes repeated calls return the cached plug-in without starting it again,
		// so registration happens once per run.
		if (plugin is null)
		{
			plugin = new GameObject("BepInEx_Manager").AddComponent<Plugin>();
			// The entry is added before Start, so a check of the chainloader table for this GUID
			// during start finds it.
			Chainloader.PluginInfos[PackManagerGuid] = new PluginInfo();
			// Start is called directly rather than waiting for Unity to call it.
			plugin.Start();
		}
		return plugin;
	}

	public static void NewScene()
	{
		// Cards must be registered before the scene is built and tests look them up by name.
		Load();
		SceneLoader.Load("Part1_Cabin");
		new GameObject("Cabin").AddComponent<CabinManager>();
	}

	public static void Run(IEnumerator routine) => CustomCoroutine.Instance.StartCoroutine(routine);

	/// <summary>
	/// resolve is passed to CreateCardInSlot; TalkingTests passes false, so the card lands without
	/// its on-board resolution and the "Played" moment can be fired on its own.
	/// </summary>
	public static PlayableCard Place(string cardName, int index, bool playerSide = true, bool resolve = true)
	{
		CardSlot slot = BoardManager.Instance.GetSlots(playerSide)[index];
		Run(BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName(cardName), slot, 0.1f, resolve));
		// Reads the slot after the routine has run, so the result is whatever card now occupies
		// it, or null if none landed.
		return slot.Card;
	}
}
