/*
 * Exercises each custom sigil on a live board. Every test starts a fresh scene through
 * Host.NewScene, places cards, then drives turn ends, upkeeps, damage and activations through
 * Host.Run before reading slots, health and hand contents. Slot and NameAt read a board slot
 * directly. PlaceInfo places a CardInfo that was changed first, PlaceWith adds a sigil after
 * placement, and Draw spawns a card into the hand and captures it through the callback. Targets
 * turns a card's attack targets into side and index pairs.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using Xunit;

namespace Terrariascryption.Tests;

public class SigilTests
{
	/// <summary>
	/// Tests use indexes 0 to 3 on each side.
	/// </summary>
	static CardSlot Slot(int index, bool playerSide = true) => BoardManager.Instance.GetSlots(playerSide)[index];

	/// <summary>
	/// Yields null for an empty slot, which lets tests assert that a slot was emptied.
	/// </summary>
	static string NameAt(int index, bool playerSide = true) => Slot(index, playerSide).Card?.Info.name;

	static PlayableCard PlaceInfo(CardInfo info, int index, bool playerSide = true)
	{
		Host.Run(BoardManager.Instance.CreateCardInSlot(info, Slot(index, playerSide), 0.1f, true));
		return Slot(index, playerSide).Card;
	}

	/// <summary>
	/// The sigil is added as a temporary mod only after placement, so it is present only for
	/// triggers fired after the card is on the board.
	/// </summary>
	static PlayableCard PlaceWith(string cardName, Ability sigil, int index, bool playerSide = true)
	{
		PlayableCard card = Host.Place(cardName, index, playerSide);
		card.AddTemporaryMod(new CardModificationInfo(sigil));
		return card;
	}

	/// <summary>
	/// Stays null unless the spawn routine calls back with the card it made.
	/// </summary>
	static PlayableCard Draw(CardInfo info)
	{
		PlayableCard drawn = null;
		Host.Run(CardSpawner.Instance.SpawnCardToHand(info, new List<CardModificationInfo>(), 0f, card => drawn = card));
		return drawn;
	}

	/// <summary>
	/// Keeps the order GetOpposingSlots returns, so assertions on it also check duplicates and
	/// order.
	/// </summary>
	static IEnumerable<(bool, int)> Targets(PlayableCard card) => card.GetOpposingSlots().Select(s => (s.IsPlayerSlot, s.Index));

	[Fact]
	public void EngulferMovesAtItsOwnersTurnEndEngulfingWhatIsInTheWayAndTurnsAtTheEdge()
	{
		Host.NewScene();
		PlayableCard king = Host.Place("Terra_KingSlime", 2);
		PlayableCard slime = Host.Place("Terra_BlueSlime", 3);

		// The opponent's turn end must not move a player-side Engulfer.
		Host.Run(TurnManager.Instance.DoTurnEnd(false));
		Assert.Same(king, Slot(2).Card);

		// At its owner's turn end the king moves from slot 2 to 3, killing the slime there and
		// taking its place.
		Host.Run(TurnManager.Instance.DoTurnEnd(true));
		Assert.True(slime.Dead);
		Assert.Same(king, Slot(3).Card);
		Assert.Null(Slot(2).Card);

		// Slot 3 is the last one, so the next move reverses direction and goes back to 2.
		Host.Run(TurnManager.Instance.DoTurnEnd(true));
		Assert.Same(king, Slot(2).Card);
		Assert.Null(Slot(3).Card);
	}

	[Fact]
	public void DasherLeavesAnEyeServantInTheSlotItLeft()
	{
		Host.NewScene();
		PlayableCard unicorn = Host.Place("Terra_Unicorn", 0);

		// One turn end moves the unicorn from slot 0 to 1.
		Host.Run(TurnManager.Instance.DoTurnEnd(true));

		Assert.Same(unicorn, Slot(1).Card);
		Assert.Equal("Terra_EyeServant", NameAt(0));
	}

	[Fact]
	public void PhaseSwitcherPutsTheNextPhaseInTheSlotItDiedIn()
	{
		Host.NewScene();
		Host.Place("Terra_WorldEater", 1, false);

		// Each pass kills the card in opponent slot 1 with damage equal to its health. The chain
		// runs WorldEater, 2, 3, 4, and the fourth death leaves the slot empty.
		foreach (string next in new[] { "Terra_WorldEater2", "Terra_WorldEater3", "Terra_WorldEater4", null })
		{
			PlayableCard phase = Slot(1, false).Card;
			Host.Run(phase.TakeDamage(phase.Health, null));
			Assert.True(phase.Dead);
			Assert.Equal(next, NameAt(1, false));
		}
	}

	[Fact]
	public void CursedFlamesBurnsAtItsOwnersUpkeepAndSpawnsAcidParticles()
	{
		Host.NewScene();
		PlayableCard card = PlaceWith("Terra_PurpleSlime", AcidAbility.ability, 0);

		// The opponent's upkeep leaves the card at 3 health; only its owner's upkeep burns it,
		// down to 2.
		Host.Run(TurnManager.Instance.DoUpkeep(false));
		Assert.Equal(3, card.Health);
		Host.Run(TurnManager.Instance.DoUpkeep(true));
		Assert.Equal(2, card.Health);

		// The host's fixed steps.
		for (int step = 0; step < 10; step++)
		{
			// Running every managed behaviour's fixed update ten times lets the sigil do its
			// per-step work, which creates the particle renderers checked next.
			foreach (ManagedBehaviour behaviour in card.GetComponents<ManagedBehaviour>())
				behaviour.ManagedFixedUpdate();
		}
		// Inactive children are included, so a renderer on a disabled object still counts.
		Assert.Contains(card.GetComponentsInChildren<UnityEngine.ParticleSystemRenderer>(true), r => r.material.mainTexture == AcidAbility.acidTex);
	}

	[Fact]
	public void ShootersGiveTheirSigilToALivingDamagedCardUnlessEvolvingAlreadyHitOrProtected()
	{
		// Each case pairs a shooter, the sigil it gives and a card that must not receive that
		// sigil.
		foreach ((string shooter, Ability sigil, string protectedCard) in new[]
		{
			("Terra_Corruptor", AcidAbility.ability, "Terra_Devourer"),
			("Terra_IchorSticker", IchorSigil.ability, "Terra_BloodMummy"),
		})
		{
			Host.NewScene();
			PlayableCard attacker = Host.Place(shooter, 0);
			PlayableCard living = Host.Place("Terra_Deerclops", 0, false);
			PlayableCard dying = Host.Place("Terra_BlueSlime", 1, false);
			CardInfo evolving = CardLoader.GetCardByName("Terra_Deerclops");
			// The trait is added to the info before placement, so the placed card counts as
			// evolving.
			evolving.traits.Add(Trait.Evolve);
			PlayableCard evolver = PlaceInfo(evolving, 2, false);
			PlayableCard guarded = Host.Place(protectedCard, 3, false);

			// living is hit twice to show the sigil is not given again; the one point of damage
			// kills the blue slime.
			foreach (PlayableCard target in new[] { living, living, dying, evolver, guarded })
				Host.Run(target.TakeDamage(1, attacker));

			// Exactly one mod carries the sigil after two hits.
			Assert.Equal(1, living.temporaryMods.Count(m => m.abilities.Contains(sigil)));
			Assert.True(dying.Dead);
			Assert.All(new[] { dying, evolver, guarded }, card => Assert.False(card.HasAbility(sigil)));
		}
	}

	[Fact]
	public void IchorDoublesTheDamageTakenAndZeroStaysZero()
	{
		Host.NewScene();
		PlayableCard card = PlaceWith("Terra_Deerclops", IchorSigil.ability, 0);

		// One point is doubled to two, leaving the card at 3.
		Host.Run(card.TakeDamage(1, null));
		Assert.Equal(3, card.Health);
		// Zero damage doubled is still zero, so health stays at 3.
		Host.Run(card.TakeDamage(0, null));
		Assert.Equal(3, card.Health);
	}

	[Fact]
	public void WallCreatorFillsOnlyTheEmptySlotsOnItsOwnersSide()
	{
		Host.NewScene();
		// The blocker goes in slot 1 first, so the wall placed in slot 0 has to skip it.
		PlayableCard blocker = Host.Place("Terra_BlueSlime", 1);
		Host.Place("Terra_WoF", 0);

		Assert.Same(blocker, Slot(1).Card);
		// Only the empty slots 2 and 3 get copies, and the opponent's side stays empty.
		Assert.Equal("Terra_WoF", NameAt(2));
		Assert.Equal("Terra_WoF", NameAt(3));
		Assert.All(BoardManager.Instance.OpponentSlotsCopy, slot => Assert.Null(slot.Card));

		Host.NewScene();
		// Opponent slots 0 to 2 are filled before the wall goes into 3, so its side has no empty
		// slot left and the player's side gets nothing.
		var others = Enumerable.Range(0, 3).Select(i => Host.Place("Terra_BlueSlime", i, false)).ToList();
		Host.Place("Terra_WoF", 3, false);

		Assert.Equal(others, BoardManager.Instance.OpponentSlotsCopy.Take(3).Select(slot => slot.Card));
		Assert.All(BoardManager.Instance.PlayerSlotsCopy, slot => Assert.Null(slot.Card));
	}

	[Fact]
	public void LunarSpellsLeaveASpellInTheSlotTheCultistLeft()
	{
		Host.NewScene();
		PlayableCard cultist = Host.Place("Terra_LunarCultist", 0);

		Host.Run(TurnManager.Instance.DoTurnEnd(true));

		Assert.Same(cultist, Slot(1).Card);
		// Any of the three spells may appear in the slot that was left.
		Assert.Contains(NameAt(0), new[] { "Terra_LunarCultistFire", "Terra_LunarCultistBolt", "Terra_LunarCultistIce" });
	}

	[Fact]
	public void LavaborneSubmergesWithTheActsCardbackResurfacesAndBurnsALivingAttacker()
	{
		Host.NewScene();
		PlayableCard snake = Host.Place("Terra_SkeletonSnake", 0);
		PlayableCard attacker = Host.Place("Terra_PurpleSlime", 0, false);
		try
		{
			// Act 1 selects the regular cardback; the finally block resets the shared save file to
			// a new default.
			SaveManager.SaveFile = new SaveFile { IsPart1 = true };
			// The opponent's turn end does not submerge the snake.
			Host.Run(TurnManager.Instance.DoTurnEnd(false));
			Assert.False(snake.FaceDown);
			Host.Run(TurnManager.Instance.DoTurnEnd(true));
			Assert.True(snake.FaceDown);
			Assert.Equal("LavaborneCardback", snake.Cardback.name);

			// The opponent's upkeep leaves it down; its owner's upkeep brings it back up.
			Host.Run(TurnManager.Instance.DoUpkeep(false));
			Assert.True(snake.FaceDown);
			Host.Run(TurnManager.Instance.DoUpkeep(true));
			Assert.False(snake.FaceDown);

			// With act 2 set, the next submerge uses the pixel cardback.
			SaveManager.SaveFile = new SaveFile { IsPart1 = false, IsPart2 = true };
			Host.Run(TurnManager.Instance.DoTurnEnd(true));
			Assert.Equal("LavaborneCardbackPixel", snake.Cardback.name);
		}
		finally
		{
			SaveManager.SaveFile = new SaveFile();
		}

		// A hit from a living attacker burns it from 3 to 2; a hit with no attacker burns nothing,
		// and the snake ends at 1 health.
		Host.Run(snake.TakeDamage(1, attacker));
		Assert.Equal(2, attacker.Health);
		Host.Run(snake.TakeDamage(1, null));
		Assert.Equal(1, snake.Health);
	}

	[Fact]
	public void LeapMovesToThePickedEmptySlotAndHitsItsOpposerOnlyWithAnEmptySlotAndTwoBones()
	{
		Host.NewScene();
		PlayableCard herpling = Host.Place("Terra_Herpling", 0);
		PlayableCard target = Host.Place("Terra_PurpleSlime", 2, false);
		// The ability is activated directly, with PlayerPick standing for the slot the player
		// chooses.
		ActivatedAbilityBehaviour leap = herpling.GetComponent<Leap>();
		BoardManager.Instance.PlayerPick = Slot(2);

		// One bone is too few: the card stays and no bone is spent.
		ResourcesManager.Instance.PlayerBones = 1;
		Host.Run(leap.OnActivatedAbility());
		Assert.Same(herpling, Slot(0).Card);
		Assert.Equal(1, ResourcesManager.Instance.PlayerBones);

		// With two bones it moves to slot 2, hits the card opposite from 3 to 2 health and spends
		// both bones.
		ResourcesManager.Instance.PlayerBones = 2;
		Host.Run(leap.OnActivatedAbility());
		Assert.Same(herpling, Slot(2).Card);
		Assert.Null(Slot(0).Card);
		Assert.Equal(2, target.Health);
		Assert.Equal(0, ResourcesManager.Instance.PlayerBones);

		// Filling slots 0, 1 and 3 leaves no empty slot, so with no pick the activation does
		// nothing and both bones are kept.
		foreach (int index in new[] { 0, 1, 3 })
			Host.Place("Terra_BlueSlime", index);
		ResourcesManager.Instance.PlayerBones = 2;
		BoardManager.Instance.PlayerPick = null;
		Host.Run(leap.OnActivatedAbility());
		Assert.Same(herpling, Slot(2).Card);
		Assert.Equal(2, ResourcesManager.Instance.PlayerBones);
	}

	[Fact]
	public void HookedSummonsHooksInEmptyNeighbouringSlotsAndAHookWithoutHookedDies()
	{
		Host.NewScene();
		// Plantera in slot 1 puts a left hook in 0 and a right hook in 2.
		PlayableCard plantera = Host.Place("Terra_Plantera", 1);
		Assert.Equal("Terra_PlantHookL", NameAt(0));
		Assert.Equal("Terra_PlantHookR", NameAt(2));
		PlayableCard hook = Slot(0).Card;
		Assert.Equal(2, hook.Health);
		// The Plantera's death drops the hook to 0 health and removes it.
		Host.Run(plantera.Die(false));
		Assert.Equal(0, hook.Health);
		Assert.True(hook.Dead);
		Assert.Null(NameAt(0));

		// With slot 0 already taken on the opponent's side, only the right hook appears.
		PlayableCard blocker = Host.Place("Terra_BlueSlime", 0, false);
		Host.Place("Terra_Plantera", 1, false);
		Assert.Same(blocker, Slot(0, false).Card);
		Assert.Equal("Terra_PlantHookR", NameAt(2, false));

		// A left hook in slot 3 is not beside the Plantera in slot 1, and it dies as soon as it is
		// placed.
		PlayableCard lone = Host.Place("Terra_PlantHookL", 3, false);
		Assert.Equal(0, lone.Health);
		Assert.True(lone.Dead);
		Assert.Null(NameAt(3, false));
	}

	[Fact]
	public void ChestDrawsItsPoolAndGivesACardOfItWhenPlayed()
	{
		Host.NewScene();
		PlayableCard chest = Draw(CardLoader.GetCardByName("Terra_Chest"));
		// The RandomRare pool is built when the card is drawn, before it is played.
		List<string> pool = chest.GetComponent<RandomRare>().rares.Select(c => c.name).ToList();
		Assert.Contains("Terra_GuideTalk", pool);
		Assert.Contains("Terra_Mimic", pool);
		Assert.Contains("Terra_CoMimic", pool);
		Assert.Contains("Terra_CrMimic", pool);
		Assert.DoesNotContain("Terra_Chest", pool);
		Assert.DoesNotContain("Terra_BlueSlime", pool);

		// The same sigil on another card gives a different pool, one with BlueSlime and without
		// the mimics.
		CardInfo info = CardLoader.GetCardByName("Terra_PurpleSlime");
		info.abilities.Add(RandomRare.ability);
		PlayableCard other = Draw(info);
		List<string> choices = other.GetComponent<RandomRare>().rares.Select(c => c.name).ToList();
		Assert.Contains("Terra_BlueSlime", choices);
		Assert.DoesNotContain("Terra_Mimic", choices);

		// Resolving the chest puts one card from its pool into the hand; the Single excludes the
		// other drawn card.
		Host.Run(BoardManager.Instance.ResolveCardOnBoard(chest, Slot(0)));
		PlayableCard gift = Assert.Single(PlayerHand.Instance.CardsInHand, c => c != other);
		Assert.Contains(gift.Info.name, pool);

		// Placing a second chest directly also gives a card: the other card, the first gift and
		// this one make 3.
		Host.Place("Terra_Chest", 1);
		Assert.Equal(3, PlayerHand.Instance.CardsInHand.Count);
		Assert.Contains(PlayerHand.Instance.CardsInHand.Last().Info.name, pool);
	}

	[Fact]
	public void StrikeSigilsChooseTheirOpposingSlots()
	{
		Host.NewScene();
		// Moonlord in opponent slot 0 strikes player slots 1 and 2; each eye strikes a single
		// slot.
		Assert.Equal(new[] { (true, 1), (true, 2) }, Targets(Host.Place("Terra_Moonlord", 0, false)));
		Assert.Equal(new[] { (true, 1) }, Targets(Host.Place("Terra_MoonlordEyeRight", 3, false)));
		Assert.Equal(new[] { (true, 2) }, Targets(Host.Place("Terra_MoonlordEyeLeft", 2, false)));

		PlayableCard striker = Host.Place("Terra_BlueSlime", 1);
		// Four strike sigils together give slots 0 and 1 two hits each and slot 2 three.
		striker.AddTemporaryMod(new CardModificationInfo { abilities = { Plugin.middleStrikeAbility, Ability.SplitStrike, Ability.TriStrike, Ability.DoubleStrike } });
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 2 }.Select(i => (false, i)), Targets(striker));
	}

	[Fact]
	public void HivemindAttackCountsTheCrimsonCardsOnItsOwnSide()
	{
		Host.NewScene();
		CardInfo info = CardLoader.GetCardByName("Terra_CrimsonBoulder");
		// The stat icon is set on the info before placing, so the placed card computes its attack
		// from it.
		info.specialStatIcon = Hivemind.HiveStatIconID;
		PlayableCard hive = PlaceInfo(info, 0);
		Host.Place("Terra_Crimera", 1);
		Host.Place("Terra_FaceMonster", 2);
		Host.Place("Terra_BlueSlime", 3);
		Host.Place("Terra_Crimera", 0, false);

		// Crimera and FaceMonster on the hive's side count; the blue slime and the opponent's
		// Crimera do not, giving 2.
		Assert.Equal(2, hive.Attack);
	}

	[Fact]
	public void ForceEmissionForcesTheEmissivePortrait()
	{
		Host.NewScene();
		CardInfo info = CardLoader.GetCardByName("Terra_BlueSlime");
		// Finds the registered appearance id by its behaviour type and adds it to the card.
		info.appearanceBehaviour.Add(CardAppearanceBehaviourManager.AllAppearances.Find(a => a.AppearanceBehaviour == typeof(ForceEmission)).Id);

		Assert.True(PlaceInfo(info, 0).RenderInfo.forceEmissivePortrait);
	}
}
