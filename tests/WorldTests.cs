/*
 * Tests that the plugin registers its starter decks, the Terra card pack, the Moon Awakening
 * challenge with its moon region and boss, the Corruption and Crimson regions, and the Martian
 * node, opponent and sequencer. Each test first prepares the game through Host and then reads the
 * shared managers' registries. RegionOfRun swaps the global RunState and AscensionSaveData to ask
 * which region a run would be on, and always restores both, so later tests see the state they had
 * before.
 */
using System;
using System.Linq;
using BepInEx.Bootstrap;
using DiskCardGame;
using Infiniscryption.PackManagement;
using InscryptionAPI.Ascension;
using InscryptionAPI.Encounters;
using InscryptionAPI.Nodes;
using InscryptionAPI.Regions;
using UnityEngine;
using Xunit;

namespace Terrariascryption.Tests;

public class WorldTests
{
	/// <summary>The region the run is on, for a run at that tier with or without Moon Awakening; the run and save are put back after.</summary>
	static RegionData RegionOfRun(int tier, bool moonAwakening)
	{
		// Saved first so the finally block can put them back even if CurrentMapRegion throws.
		RunState run = RunState.Run;
		AscensionSaveData save = AscensionSaveData.Data;
		try
		{
			// Only regionTier is set, so the region chosen depends on the tier and the active
			// challenge alone.
			RunState.Run = new RunState { regionTier = tier };
			AscensionSaveData.Data = new AscensionSaveData();
			if (moonAwakening)
				AscensionSaveData.Data.activeChallenges.Add(Plugin.ExpertFinalChallenge);
			// The region is read while the swapped state is still in place, because the return
			// value is computed before finally restores it.
			return RunState.CurrentMapRegion;
		}
		finally
		{
			RunState.Run = run;
			AscensionSaveData.Data = save;
		}
	}

	[Fact]
	public void StarterDecksAreRegisteredWithTheirArtAndCards()
	{
		Host.Load();

		// Each pair is a title suffix and its expected icon name; TownSlimeDeck is expected to
		// reuse the CrimsonDeck art.
		foreach (var (title, art) in new[] { ("NormalDeck", "NormalDeck"), ("SlimeDeck", "SlimeDeck"), ("SkellyDeck", "SkellyDeck"), ("CrimsonDeck", "CrimsonDeck"), ("TownSlimeDeck", "CrimsonDeck") })
		{
			// Assert.Single fails on a missing deck and also on one registered twice.
			StarterDeckManager.FullStarterDeck deck = Assert.Single(StarterDeckManager.NewDecks, d => d.Title == Plugin.PluginGuid + "_" + title);
			Assert.Equal(art, deck.Icon.name);
			Assert.Equal(3, deck.CardNames.Count);
			// The card name is the failure message, so a missing card is reported by name.
			Assert.All(deck.CardNames, name => Assert.True(Registry.Has(name), name));
		}
	}

	[Fact]
	public void StartCreatesTheTerraPack()
	{
		Host.Load();

		PackInfo pack = Assert.Single(PackManager.AllPacks, p => p.ModPrefix == "Terra");
		Assert.Equal("Terrascryption", pack.Title);
		Assert.Equal("This card pack contains a bunch of awesome Terraria themed Cards!", pack.Description);
		Assert.Equal("Terra_Pack", pack.PackArt.name);
		Assert.Equal(new[] { PackInfo.PackMetacategory.LeshyPack }, pack.ValidFor);
	}

	[Fact]
	public void StartWithoutThePackManagerLeavesThePackAlone()
	{
		Plugin plugin = Host.Load();
		PackInfo pack = PackManager.GetPackInfo("Terra");
		Texture2D art = pack.PackArt;
		int uses = pack.ValidFor.Count;
		// The pack manager's entry is removed so that Start runs as if it were absent, and it is
		// restored in finally so later tests still find it.
		BepInEx.PluginInfo packManager = Chainloader.PluginInfos[Host.PackManagerGuid];
		Chainloader.PluginInfos.Remove(Host.PackManagerGuid);
		try
		{
			plugin.Start();
		}
		finally
		{
			Chainloader.PluginInfos[Host.PackManagerGuid] = packManager;
		}

		// Same checks object identity: the art must be the very texture seen before, not a
		// replacement.
		Assert.Same(art, pack.PackArt);
		Assert.Equal(uses, pack.ValidFor.Count);
	}

	[Fact]
	public void MoonAwakeningMakesTheLastTierTheMoonRegion()
	{
		Host.Load();
		Assert.Equal("Moon Awakening", Assert.Single(ChallengeManager.NewInfos, c => c.Challenge.challengeType == Plugin.ExpertFinalChallenge).Challenge.title);

		// The last tier is Count - 1; for example, four regions give tier 3.
		RegionData region = RegionOfRun(RegionProgression.Instance.regions.Count - 1, true);

		Assert.Same(Plugin.ExpertFinalRegion, region);
		// The last row of predefined nodes must hold exactly one node, and that node must be a
		// boss battle.
		var boss = Assert.IsType<BossBattleNodeData>(Assert.Single(region.predefinedNodes.nodeRows.Last()));
		Assert.Equal(Plugin.MoonLordBoss, boss.bossType);
		Assert.Equal(Plugin.MoonLordBattleSequencer, boss.specialBattleId);
		Assert.Equal(typeof(Plugin.ExpertMoonLordBossOpponent), OpponentManager.AllOpponents.Single(o => o.Id == boss.bossType).Opponent);
		Assert.Equal(typeof(Plugin.ExpertMoonLordSpecialBattleSequencer), SpecialSequenceManager.AllSequencers.Single(s => s.Id == boss.specialBattleId).SequencerType);
	}

	[Fact]
	public void MoonAwakeningLeavesOtherTiersAndRunsWithoutItAlone()
	{
		Host.Load();
		var regions = RegionProgression.Instance.regions;

		// Both sides are needed: the last tier without the challenge keeps its usual region, and
		// tier 1 with the challenge keeps its own.
		Assert.Same(regions[regions.Count - 1], RegionOfRun(regions.Count - 1, false));
		Assert.Same(regions[1], RegionOfRun(1, true));
	}

	[Fact]
	public void CorruptionAndCrimsonRegionsAreAddedAtTierOneWithTheirEncounters()
	{
		Host.NewScene();

		foreach (var (region, music, boulder, boss, encounter) in new[]
		{
			(Plugin.CorruptionRegion, "WorldEater", "Terra_CorruptionBoulder", typeof(Plugin.CorruptionBossOpponent), "Corruption"),
			(Plugin.CrimsonRegion, "MeatBrain", "Terra_CrimsonBoulder", typeof(Plugin.CrimsonBossOpponent), "Crimson"),
		})
		{
			Assert.Equal(1, Assert.Single(RegionManager.NewRegions, r => r.Region == region).Tier);
			Assert.Equal(music, region.ambientLoopId);
			Assert.NotNull(AudioController.Instance.GetLoopClip(music));
			// Order matters here: the boulder card comes first, then the dead tree.
			Assert.Equal(new[] { boulder, "Terra_DeadTree" }, region.terrainCards.Select(c => c.name));
			Assert.Equal(boss, OpponentManager.AllOpponents.Single(o => o.Id == Assert.Single(region.bosses)).Opponent);
			Assert.Equal(new[] { encounter + "1", encounter + "2", encounter + "3" }, region.encounters.Select(e => e.name));
			// Every blueprint in every turn is flattened, and both its card and its replacement
			// must be non-null and registered.
			Assert.All(region.encounters.SelectMany(e => e.turns).SelectMany(turn => turn).SelectMany(bp => new[] { bp.card, bp.replacement }), card => Assert.True(card != null && Registry.Has(card.name)));
		}
	}

	[Fact]
	public void MartianNodeOpponentAndSequencerAreRegisteredAndTheNodeEndsAtOnce()
	{
		Plugin plugin = Host.Load();
		Host.NewScene();

		// The host makes the sequencer registered under the id and asks it for its boss.
		Type sequencerType = SpecialSequenceManager.AllSequencers.Single(s => s.Id == Plugin.MartianSequencer).SequencerType;
		// The component is built from the registered type, and IsType confirms it is the Martian
		// sequencer.
		var sequencer = Assert.IsType<Plugin.MartianEventSequencer>(new GameObject("Sequencer").AddComponent(sequencerType));
		Assert.Equal(plugin.MartianBoss, sequencer.BossType);
		OpponentManager.FullOpponent opponent = OpponentManager.AllOpponents.Single(o => o.Id == plugin.MartianBoss);
		Assert.Equal(typeof(Plugin.MartianEvent), opponent.Opponent);
		Assert.Equal(typeof(Plugin.MartianEventSequencer), SpecialSequenceManager.AllSequencers.Single(s => s.Id == opponent.SpecialSequencerId).SequencerType);

		NewNodeManager.FullNode node = Assert.Single(NewNodeManager.NewNodes, n => n.name == "MartianNode");
		Assert.Same(Plugin.martianNode, node);
		Assert.Equal(GenerationType.SpecialEvent, node.generationType);
		var nodeSequencer = (CustomNodeSequencer)new GameObject("MartianNode").AddComponent(node.nodeSequencerType);
		// MoveNext returning false on the first step means the coroutine yields nothing, so the
		// node ends at once.
		Assert.False(nodeSequencer.DoCustomSequence(new CustomSpecialNodeData(node)).MoveNext());
	}
}
