using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using UnityEngine;
using Xunit;

namespace Terrariascryption.Tests;

public class BossFightTests
{
	/// <summary>
	/// The cap test expects the short taunt once after two fully blocked hits, and the long one
	/// once when a 5 is cut to 2.
	/// </summary>
	const string ShortTaunt = "You dare think that you can skip this fight?";
	const string LongTaunt = "You dare think that you can skip this fight? Face Moonlord, you coward!";
	/// <summary>
	/// Their scene copies are looked up as "Name(Clone)", the name Instantiate gives a copy.
	/// </summary>
	static readonly string[] Pillars = { "SolarPillar", "VortexPillar", "NebulaPillar", "StardustPillar" };

	/// <summary>The host starts the Moon region's boss node: sequencer and opponent come from the ids the plug-in registered.</summary>
	static Plugin.ExpertMoonLordBossOpponent StartMoonLord()
	{
		Host.NewScene();
		// The boss node is the first cell of the last predefined row, and the cast fails if that
		// cell is not a BossBattleNodeData.
		var node = (BossBattleNodeData)Plugin.ExpertFinalRegion.predefinedNodes.nodeRows.Last()[0];
		Host.Run(TurnManager.Instance.StartGame(node));
		return Assert.IsType<Plugin.ExpertMoonLordBossOpponent>(TurnManager.Instance.Opponent);
	}

	/// <summary>The host shows a hit on the scale; gives how far the balance moved.</summary>
	static int Hit(int damage, bool toPlayer = false)
	{
		// Damage to the opponent raises Balance and damage to the player lowers it, so Hit(4)
		// gives 4 and Hit(5, toPlayer: true) gives -5.
		int before = LifeManager.Instance.Balance;
		Host.Run(LifeManager.Instance.ShowDamageSequence(damage, damage, toPlayer));
		return LifeManager.Instance.Balance - before;
	}

	/// <summary>
	/// Exact matches are counted, so a taunt said twice counts 2.
	/// </summary>
	static int Said(string line) => TextDisplayer.Instance.History.Count(l => l == line);

	/// <summary>
	/// Empty slots give null, so the arrays line up slot by slot with the board.
	/// </summary>
	static string[] Names(List<CardSlot> slots) => slots.Select(s => s.Card?.Info.name).ToArray();

	[Fact]
	public void MoonLordFightRunsItsThreePhasesAndEndsWithTheCredits()
	{
		AscensionSaveData.Data = new AscensionSaveData();
		var moonLord = StartMoonLord();
		// The lists hold CardSlot objects whose Card is read anew by Names, so capturing them once
		// still shows each later phase.
		List<CardSlot> opponentSlots = BoardManager.Instance.OpponentSlotsCopy, playerSlots = BoardManager.Instance.PlayerSlotsCopy;
		Dictionary<int, AudioClip> loops = AudioController.Instance.PlayingLoops;

		Assert.IsType<Plugin.ExpertMoonLordSpecialBattleSequencer>(TurnManager.Instance.SpecialSequencer);
		Assert.Equal(new[] { "Terra_LunarCultistEvil", null, null, null }, Names(opponentSlots));
		Assert.All(Pillars, p => Assert.NotNull(GameObject.Find(p + "(Clone)")));
		// The pillars start below y = 0 and must be above it once phase two begins.
		Assert.True(moonLord.PillarParent.transform.position.y < 0f);
		Assert.Equal("WallOfFlesh", loops[0].name);

		Host.Run(opponentSlots[0].Card.Die(false));
		Assert.Equal(10, LifeManager.Instance.Balance);

		// Phase two begins only when the life loss runs: the pillar objects are gone, and their
		// four cards fill the opponent row.
		Host.Run(TurnManager.Instance.OpponentLifeLost());
		Assert.True(moonLord.PillarParent.transform.position.y > 0f);
		Assert.All(Pillars, p => Assert.Null(GameObject.Find(p + "(Clone)")));
		Assert.Equal(new[] { "Terra_PillarSolar", "Terra_PillarVortex", "Terra_PillarNebula", "Terra_PillarStardust" }, Names(opponentSlots));
		Assert.Equal("MoonPillars", loops[0].name);

		// A player card is placed in slot 1 so the next step can show phase three returning it to
		// the hand while the eyes take slots 0 and 3.
		Host.Place("Terra_BlueSlime", 1);
		Host.Run(TurnManager.Instance.OpponentLifeLost());
		Assert.Equal(new[] { "Terra_Moonlord", null, null, null }, Names(opponentSlots));
		Assert.Equal(new[] { "Terra_MoonlordEyeRight", null, null, "Terra_MoonlordEyeLeft" }, Names(playerSlots));
		Assert.Equal(new[] { "Terra_BlueSlime" }, PlayerHand.Instance.CardsInHand.Select(c => c.Info.name));
		Assert.Contains("MoonLordSpawn", AudioController.Instance.PlayedSounds);
		Assert.Equal("MoonLord", loops[0].name);

		// The third life loss ends the run: currentRun becomes null and the credits scene loads.
		Host.Run(TurnManager.Instance.OpponentLifeLost());
		Assert.Null(AscensionSaveData.Data.currentRun);
		Assert.Equal("Ascension_Credits", SceneLoader.ActiveSceneName);
		// The save data is static, so it is reset to keep the ended run from reaching later tests.
		AscensionSaveData.Data = new AscensionSaveData();
	}

	[Fact]
	public void MoonLordCapsHitsWhileItHasALivingCard()
	{
		StartMoonLord();
		// While the cultist lives, 4 passes and the next 3s give 0.
		Assert.Equal(4, Hit(4));
		Assert.Equal(0, Hit(3));
		float clock = Time.time;
		Assert.Equal(0, Hit(3));
		Assert.Equal(clock, Time.time); // the stock damage sequence never ran
		Assert.Equal(1, Said(ShortTaunt));
		// Damage to the player is not capped.
		Assert.Equal(-5, Hit(5, toPlayer: true));

		StartMoonLord(); // a new opponent taunts anew
		PlayableCard cultist = BoardManager.Instance.OpponentSlotsCopy[0].Card;
		// Here 2 passes and 5 is cut to 2, so the two hits again stop at 4 together.
		Assert.Equal(2, Hit(2));
		Assert.Equal(2, Hit(5));
		Assert.Equal(1, Said(LongTaunt));
		Assert.Equal(0, Said(ShortTaunt));
		Host.Run(cultist.Die(false));
		// With the cultist dead, a full 5 passes.
		Assert.Equal(5, Hit(5));

		// In an ordinary card battle nothing caps the hit, even with an opponent card on the
		// board.
		Host.NewScene();
		Host.Run(TurnManager.Instance.StartGame(new CardBattleNodeData()));
		Host.Place("Terra_BlueSlime", 0, false);
		Assert.Equal(9, Hit(9));
	}

	[Fact]
	public void EmptyDrawPileAgainstAGiantShowsTheMessageInsteadOfStarvation()
	{
		Host.NewScene();
		// Moon Lord on the player's side does not count, so starvation still costs a point and the
		// balance becomes -1.
		Host.Place("Terra_BlueSlime", 0, false);
		Host.Place("Terra_Moonlord", 0);
		Host.Run(CardDrawPiles.Instance.ExhaustedSequence());
		Assert.Equal(-1, LifeManager.Instance.Balance);

		// Once the opponent has the giant, the balance stays at -1 and the message is shown
		// instead.
		Host.Place("Terra_Moonlord", 1, false);
		Host.Run(CardDrawPiles.Instance.ExhaustedSequence());
		Assert.Equal(-1, LifeManager.Instance.Balance);
		Assert.Equal("[c:bR]Starvation won't interrupt this fight!", TextDisplayer.Instance.History.Last());
	}

	[Fact]
	public void MoonLordsAttackFiresTheLaserAndOtherGiantsSlam()
	{
		Host.NewScene();
		CardSlot target = BoardManager.Instance.PlayerSlotsCopy[1];
		int impacts = 0;
		LineRenderer line = null;
		float widthAtImpact = 0f;
		// The callback records the laser at the moment of impact, because a scene search for
		// "Line" only finds it while it exists.
		Action onImpact = () =>
		{
			impacts++;
			line = GameObject.Find("Line")?.GetComponent<LineRenderer>();
			widthAtImpact = line?.widthMultiplier ?? 0f;
		};

		PlayableCard moonLord = Host.Place("Terra_Moonlord", 1, false);
		moonLord.Anim.impactKeyframeCallback = onImpact;
		// The animation runs to its end within this call, so the impact count and sound can be
		// checked on the next lines.
		moonLord.Anim.PlayAttackAnimation(true, target);
		Assert.Equal(new[] { "MoonLordIdle1" }, AudioController.Instance.PlayedSounds);
		Assert.Equal(1, impacts);
		Assert.Equal(1f, widthAtImpact);
		Assert.Same(Plugin.MoonlordLaser, line.material);
		// The beam ends at the target slot's position, moved one unit along Vector3.back.
		Assert.Equal(target.transform.position + Vector3.back, line.positions[1]);
		// This uses the Object == overload: line still references the renderer, but once it is
		// destroyed it compares equal to null, which Assert.Null would not see.
		Assert.True(line == null); // shrunk and destroyed
		Assert.False(moonLord.Anim.DoingAttackAnimation);

		PlayableCard otherGiant = Host.Place("Terra_ExpertMoonlord", 2, false);
		otherGiant.Anim.impactKeyframeCallback = onImpact;
		otherGiant.Anim.PlayAttackAnimation(false, target);
		Assert.Equal(2, impacts);
		// The second impact reassigns line, and with no "Line" object in the scene it is a real
		// null.
		Assert.Null(line);
		// Only the Moon Lord's idle sound was played, so the slam adds no sound.
		Assert.Single(AudioController.Instance.PlayedSounds);
	}

	[Fact]
	public void GiantMoonLordPortraitMovesTheSigilsOnItsLiveStatsLayer()
	{
		Host.NewScene();
		PlayableCard moonLord = Host.Place("Terra_Moonlord", 0, false);
		Assert.IsType<RenderLiveStatsLayer>(moonLord.StatsLayer);
		Assert.Equal(new Vector3(-0.125f, -0.034f), moonLord.RenderInfo.defaultAbilitiesOffset);
	}

	[Fact]
	public void BundleClipsAreFoundByNameOnceThePatchesAddThem()
	{
		Host.NewScene();
		AudioController audio = AudioController.Instance;
		// An unknown id gives null, which fails the name check.
		Assert.All(new[] { "MoonLordSpawn", "MoonLordIdle1" }, id => Assert.Equal(id, audio.GetAudioClip(id)?.name));
		Assert.All(new[] { "MoonLord", "MoonPillars", "WallOfFlesh", "WorldEater", "MeatBrain" }, id => Assert.Equal(id, audio.GetLoopClip(id)?.name));
		// Equal counts mean the patches added no clip twice.
		Assert.Equal(audio.SFX.Distinct().Count(), audio.SFX.Count);
		Assert.Equal(audio.Loops.Distinct().Count(), audio.Loops.Count);
	}

	[Fact]
	public void CorruptionAndCrimsonBossesCurseThePlayerAndSwitchToPhaseTwoAtOneLife()
	{
		var bosses = new[]
		{
			(id: Plugin.CorruptionBossBattleSequencer.FullSequencer.Id, p1: Plugin.CorruptionBossP1, p2: Plugin.CorruptionBossP2, card: "Terra_SoulEater", card2: "Terra_WorldEater", music: "WorldEater", curse: AcidAbility.ability),
			(id: Plugin.CrimsonBossBattleSequencer.FullSequencer.Id, p1: Plugin.CrimsonBossP1, p2: Plugin.CrimsonBossP2, card: "Terra_Crimera", card2: "Terra_WorldEater", music: "MeatBrain", curse: IchorSigil.ability),
		};
		foreach (var boss in bosses)
		{
			Host.NewScene();
			// specialBattleId picks the boss sequencer.
			Host.Run(TurnManager.Instance.StartGame(new BossBattleNodeData { specialBattleId = boss.id, difficulty = 20 }));
			Opponent opponent = TurnManager.Instance.Opponent;
			// The boss card sits in opponent slot 2.
			CardSlot bossSlot = BoardManager.Instance.OpponentSlotsCopy[2];
			Assert.Equal(new[] { null, null, boss.card, null }, Names(BoardManager.Instance.OpponentSlotsCopy));
			Assert.Same(boss.p1, opponent.Blueprint);
			Assert.Equal(boss.p1.turns.Count, opponent.TurnPlan.Count);
			Assert.Equal(boss.music, AudioController.Instance.PlayingLoops[1].name);

			PlayableCard playerCard = Host.Place("Terra_BlueSlime", 0);
			Host.Run(TurnManager.Instance.DoTurnEnd(true));
			Host.Run(TurnManager.Instance.DoTurnEnd(false));
			// Curses are counted as the mods on the player card that carry the boss's curse
			// ability; after one player and one opponent turn there are 2.
			Func<int> curses = () => playerCard.Info.Mods.Count(m => m.abilities.Contains(boss.curse));
			Assert.Equal(2, curses());

			opponent.NumLives = 3; // one life more, as a challenge gives: losing it leaves 2 and no new phase
			Host.Run(TurnManager.Instance.OpponentLifeLost());
			Assert.Same(boss.p1, opponent.Blueprint);
			Assert.Equal(boss.card, bossSlot.Card.Info.name);
			Assert.Equal(2, curses());

			// At one life the second blueprint replaces the first: the turn plan is rebuilt to its
			// length, the boss card changes and one more curse is added.
			Host.Run(TurnManager.Instance.OpponentLifeLost());
			Assert.Same(boss.p2, opponent.Blueprint);
			Assert.Equal(boss.p2.turns.Count, opponent.TurnPlan.Count);
			Assert.Equal(boss.card2, bossSlot.Card.Info.name);
			Assert.Equal(3, curses());
		}
	}
}
