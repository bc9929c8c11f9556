// Does BepInEx's part of loading the plug-in, then prints what it registered.
using System;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using DiskCardGame;
using Infiniscryption.PackManagement;
using InscryptionAPI.Ascension;
using InscryptionAPI.Card;
using InscryptionAPI.Encounters;
using InscryptionAPI.Nodes;
using InscryptionAPI.Regions;
using Terrariascryption;
using UnityEngine;

// Creates the plug-in component on a new GameObject. Its Start method is called by hand below
// rather than left to Unity.
Plugin plugin = new GameObject("BepInEx_Manager").AddComponent<Plugin>();
Chainloader.PluginInfos["zorro.inscryption.infiniscryption.packmanager"] = new PluginInfo();
// Every list printed below is read after this call, because Start is where the plug-in fills the
// registries.
plugin.Start();

Console.WriteLine();
Console.WriteLine("Tribes: " + string.Join(", ", TribeManager.NewTribes.Select(t => t.name)));
Console.WriteLine("Sigils: " + string.Join(", ", AbilityManager.AllAbilities.Select(a => a.Info.rulebookName)));
Console.WriteLine("Stat icons: " + string.Join(", ", StatIconManager.AllStatIcons.Select(s => s.Info.rulebookName)));
Console.WriteLine("Special abilities: " + string.Join(", ", SpecialTriggeredAbilityManager.AllSpecialTriggers.Select(s => s.AbilityName)));
Console.WriteLine("Appearances: " + string.Join(", ", CardAppearanceBehaviourManager.AllAppearances.Select(a => a.Name)));
Console.WriteLine($"Cards ({CardManager.AllCardsCopy.Count}): " + string.Join(", ", CardManager.AllCardsCopy.Select(c => c.name)));
foreach (var deck in StarterDeckManager.NewDecks)
	Console.WriteLine($"Starter deck {deck.Title}: " + string.Join(", ", deck.CardNames));
foreach (var challenge in ChallengeManager.NewInfos)
	Console.WriteLine($"Challenge: {challenge.Challenge.title} ({challenge.Challenge.pointValue} points)");
// The boss id is read from the first node of the last predefined node row, cast to
// BossBattleNodeData. If that node is of another type, the cast throws an InvalidCastException.
Console.WriteLine($"Final region: {Plugin.ExpertFinalRegion.name}, boss node: {((BossBattleNodeData)Plugin.ExpertFinalRegion.predefinedNodes.nodeRows.Last()[0]).specialBattleId}");
foreach (var region in RegionManager.NewRegions)
	Console.WriteLine($"Region {region.Region.name} at tier {region.Tier}: encounters " + string.Join(", ", region.Region.encounters.Select(e => e.name)));
Console.WriteLine("Opponents: " + string.Join(", ", OpponentManager.AllOpponents.Select(o => o.Opponent.Name)));
Console.WriteLine("Sequencers: " + string.Join(", ", SpecialSequenceManager.AllSequencers.Select(s => s.Id)));
Console.WriteLine("Special nodes: " + string.Join(", ", NewNodeManager.NewNodes.Select(n => n.name)));
// Each pack listed here is one entry per mod prefix, created the first time GetPackInfo is called
// with that prefix.
foreach (var pack in PackManager.AllPacks)
	Console.WriteLine($"Pack {pack.ModPrefix}: {pack.Title} - {pack.Description} (for {string.Join(", ", pack.ValidFor)})");
