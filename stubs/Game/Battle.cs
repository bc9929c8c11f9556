// Stand-in for the card game (DiskCardGame): battles, opponents, encounters, regions, map nodes, the run and the save.
// The host's part of a battle (setting it up, upkeep, turn ends, a lost life) is TurnManager's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using InscryptionAPI.Encounters;
using UnityEngine;

namespace DiskCardGame
{
	public enum StoryEvent { None = 0 }

	public class TurnManager : Singleton<TurnManager>
	{
		public Opponent Opponent { get; private set; }
		public SpecialBattleSequencer SpecialSequencer { get; private set; }
		public CardBattleNodeData BattleNodeData { get; private set; }

		/// <summary>Sets the battle up from its node: the sequencer and opponent come from their registered ids.</summary>
		public IEnumerator StartGame(CardBattleNodeData nodeData)
		{
			BattleNodeData = nodeData;
			Type sequencerType = SpecialSequenceManager.AllSequencers.Find(s => s.Id == nodeData.specialBattleId)?.SequencerType;
			SpecialSequencer = sequencerType == null ? null : (SpecialBattleSequencer)new GameObject(sequencerType.Name).AddComponent(sequencerType);
			EncounterData encounter = SpecialSequencer != null ? SpecialSequencer.BuildCustomEncounter(nodeData) : new EncounterData
			{
				opponentType = nodeData is BossBattleNodeData boss ? boss.bossType : Opponent.Type.Default,
				Blueprint = nodeData.blueprint,
				opponentTurnPlan = nodeData.blueprint == null ? new List<List<CardInfo>>() : EncounterBuilder.BuildOpponentTurnPlan(nodeData.blueprint, nodeData.difficulty, true)
			};
			Opponent = Opponent.SpawnOpponent(encounter);
			CardInfo[] startCards = encounter.startConditions.FirstOrDefault()?.cardsInOpponentSlots ?? new CardInfo[0];
			for (int i = 0; i < startCards.Length; i++)
			{
				if (startCards[i] != null)
					yield return BoardManager.Instance.CreateCardInSlot(startCards[i], BoardManager.Instance.OpponentSlotsCopy[i], 0.1f, false);
			}
			yield return Opponent.IntroSequence(encounter);
		}

		public IEnumerator DoUpkeep(bool playerUpkeep) =>
			TriggerReceiver.Fire(BoardManager.Instance.AllReceivers(), r => r.RespondsToUpkeep(playerUpkeep), r => r.OnUpkeep(playerUpkeep));

		public IEnumerator DoTurnEnd(bool playerTurnEnd) =>
			TriggerReceiver.Fire(BoardManager.Instance.AllReceivers(), r => r.RespondsToTurnEnd(playerTurnEnd), r => r.OnTurnEnd(playerTurnEnd));

		/// <summary>The scale tipped: the opponent loses a life, then the next phase starts while it has lives left.</summary>
		public IEnumerator OpponentLifeLost()
		{
			Opponent.NumLives--;
			yield return Opponent.LifeLostSequence();
			if (Opponent.NumLives > 0)
				yield return Opponent.StartNewPhaseSequence();
		}
	}

	public class EncounterData
	{
		public class StartCondition
		{
			public CardInfo[] cardsInOpponentSlots = new CardInfo[4];
		}

		public Opponent.Type opponentType;
		public EncounterBlueprintData Blueprint;
		public List<List<CardInfo>> opponentTurnPlan = new List<List<CardInfo>>();
		public List<StartCondition> startConditions = new List<StartCondition>();
	}

	public class EncounterBlueprintData : ScriptableObject
	{
		public class CardBlueprint
		{
			public CardInfo card;
			public CardInfo replacement;
			public int randomReplaceChance;
			public int minDifficulty;
			public int maxDifficulty;
		}

		public bool regionSpecific;
		public List<Tribe> dominantTribes = new List<Tribe>();
		public List<List<CardBlueprint>> turns = new List<List<CardBlueprint>>();
	}

	public static class EncounterBuilder
	{
		/// <summary>
		/// Replacement rolls come from this unseeded generator. BuildOpponentTurnPlan ignores
		/// removeLockedCards and keeps every listed card, while the game's version drops cards the
		/// player has not yet unlocked when it is true.
		/// </summary>
		static readonly System.Random random = new System.Random();

		/// <summary>Each turn gets the cards whose difficulty range holds the difficulty, each swapped for its replacement by its chance.</summary>
		public static List<List<CardInfo>> BuildOpponentTurnPlan(EncounterBlueprintData blueprint, int difficulty, bool removeLockedCards = false) =>
			blueprint.turns.Select(turn => turn
				.Where(bp => bp.minDifficulty <= difficulty && difficulty <= bp.maxDifficulty)
				.Select(bp => bp.replacement != null && random.Next(100) < bp.randomReplaceChance ? bp.replacement : bp.card)
				.ToList()).ToList();
	}

	public class Opponent : ManagedBehaviour
	{
		public enum Type { Default = 0, ProspectorBoss = 1, AnglerBoss = 2 }

		public Type OpponentType { get; private set; }
		public int NumLives { get; set; }
		public EncounterBlueprintData Blueprint { get; set; }
		public List<List<CardInfo>> TurnPlan { get; private set; } = new List<List<CardInfo>>();
		public List<CardInfo> Queue { get; } = new List<CardInfo>();
		public int NumTurnsTaken { get; set; }

		public virtual int StartingLives => 1;
		public virtual bool GiveCurrencyOnDefeat => true;
		public virtual string DefeatedPlayerDialogue => "";
		protected Color InteractablesGlowColor => GameColors.Instance.lightGray;

		/// <summary>The opponent's class is the one registered for its type, else the plain opponent.</summary>
		public static Opponent SpawnOpponent(EncounterData encounter)
		{
			System.Type type = OpponentManager.AllOpponents.Find(o => o.Id == encounter.opponentType)?.Opponent ?? typeof(Part1Opponent);
			var opponent = (Opponent)new GameObject(type.Name).AddComponent(type);
			opponent.OpponentType = encounter.opponentType;
			opponent.NumLives = opponent.StartingLives;
			opponent.Blueprint = encounter.Blueprint;
			opponent.TurnPlan = new List<List<CardInfo>>(encounter.opponentTurnPlan);
			return opponent;
		}

		public virtual IEnumerator IntroSequence(EncounterData encounter)
		{
			SetSceneEffectsShown(true);
			yield return new WaitForSeconds(0.25f);
		}

		public virtual void SetSceneEffectsShown(bool showEffects) { }

		public virtual IEnumerator LifeLostSequence()
		{
			Debug.Log($"The opponent loses a life, {NumLives} left");
			yield return new WaitForSeconds(0.5f);
		}

		public virtual IEnumerator StartNewPhaseSequence() { yield break; }

		/// <summary>The turns still to come are replaced by the new plan.</summary>
		public void ReplaceAndAppendTurnPlan(List<List<CardInfo>> newTurnPlan)
		{
			TurnPlan.RemoveRange(NumTurnsTaken, Math.Max(0, TurnPlan.Count - NumTurnsTaken));
			TurnPlan.AddRange(newTurnPlan);
		}

		public IEnumerator QueueNewCards(bool doTween = true, bool changeView = true)
		{
			if (NumTurnsTaken < TurnPlan.Count)
				Queue.AddRange(TurnPlan[NumTurnsTaken].Where(c => c != null));
			yield break;
		}

		public IEnumerator ClearQueue()
		{
			Queue.Clear();
			yield break;
		}

		public IEnumerator ClearBoard()
		{
			foreach (CardSlot slot in BoardManager.Instance.OpponentSlotsCopy.Where(s => s.Card != null))
			{
				slot.Card.ExitBoard(0.3f, Vector3.zero);
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	public class Part1Opponent : Opponent { }

	public class BossSkull : ManagedBehaviour
	{
		public bool InHand { get; private set; }
		public void EnterHand() => InHand = true;
	}

	public class Part1BossOpponent : Part1Opponent
	{
		protected BossSkull bossSkull;
		public List<GameObject> Scenery { get; } = new List<GameObject>();

		public override IEnumerator IntroSequence(EncounterData encounter)
		{
			bossSkull = new GameObject("BossSkull").AddComponent<BossSkull>();
			yield return base.IntroSequence(encounter);
		}

		protected void SpawnScenery(string prefabName) => Scenery.Add(new GameObject(prefabName));

		protected IEnumerator FaceZoomSequence()
		{
			ViewManager.Instance.SwitchToView(View.Default, false, true);
			yield return new WaitForSeconds(0.5f);
		}

		protected void EndAscensionRun() => AscensionSaveData.Data.EndRun();
	}

	public class SpecialBattleSequencer : TriggerReceiver
	{
		public virtual EncounterData BuildCustomEncounter(CardBattleNodeData nodeData) => null;

		/// <summary>Run after damage has been shown on the scale; it moves nothing itself.</summary>
		public virtual IEnumerator DamageAddedToScale(int amount, bool playerIsAttacker) { yield break; }
	}

	public abstract class BossBattleSequencer : SpecialBattleSequencer
	{
		public abstract Opponent.Type BossType { get; }
		public abstract StoryEvent DefeatedStoryEvent { get; }
	}

	public class NodeData
	{
		public Vector2 position;
	}

	public class CardBattleNodeData : NodeData
	{
		public int difficulty;
		public string specialBattleId;
		public EncounterBlueprintData blueprint;
	}

	public class BossBattleNodeData : CardBattleNodeData
	{
		public Opponent.Type bossType;
	}

	public class CardMergeNodeData : NodeData { }

	public class GainConsumablesNodeData : NodeData { }

	public class TradePeltsNodeData : NodeData { }

	public class BuildTotemNodeData : NodeData { }

	public class PredefinedNodes : ScriptableObject
	{
		public List<List<NodeData>> nodeRows = new List<List<NodeData>>();
	}

	public class ConsumableItemData : ScriptableObject { }

	public class RegionData : ScriptableObject
	{
		public string ambientLoopId;
		public Color boardLightColor;
		public Color cardsLightColor;
		public List<Tribe> dominantTribes = new List<Tribe>();
		public List<Opponent.Type> bosses = new List<Opponent.Type>();
		public object bossPrepCondition;
		public EncounterBlueprintData bossPrepEncounter;
		public List<ConsumableItemData> consumableItems = new List<ConsumableItemData>();
		public bool dustParticlesDisabled;
		public List<GameObject> mapParticlesPrefabs = new List<GameObject>();
		public List<EncounterBlueprintData> encounters = new List<EncounterBlueprintData>();
		public List<GameObject> fillerScenery = new List<GameObject>();
		public List<GameObject> scarceScenery = new List<GameObject>();
		public GameObject predefinedScenery;
		public float fogAlpha;
		public bool fogEnabled;
		public ScriptableObject fogProfile;
		public List<CardInfo> likelyCards = new List<CardInfo>();
		public Texture mapAlbedo;
		public Texture mapEmission;
		public Color mapEmissionColor;
		public bool silenceCabinAmbience;
		public List<CardInfo> terrainCards = new List<CardInfo>();
		public PredefinedNodes predefinedNodes;
	}

	/// <summary>The game's own regions, one a tier.</summary>
	public class RegionProgression : ScriptableObject
	{
		public static RegionProgression Instance { get; } = new RegionProgression();

		public List<RegionData> regions = Enumerable.Range(1, 4).Select(i => new RegionData
		{
			name = "Region" + i,
			predefinedNodes = new PredefinedNodes { name = "PredefinedNodes_Region" + i }
		}).ToList();
	}

	public class RunState
	{
		public static RunState Run { get; set; } = new RunState();

		public int regionTier;
		public int DifficultyModifier { get; set; }

		public static RegionData CurrentMapRegion => RegionProgression.Instance.regions[Run.regionTier];
	}

	public class SaveFile
	{
		public bool IsPart1 { get; set; } = true;
		public bool IsPart2 { get; set; }
		public bool IsPart3 { get; set; }
		public bool IsGrimora { get; set; }
		public bool IsMagnificus { get; set; }
	}

	public static class SaveManager
	{
		public static SaveFile SaveFile { get; set; } = new SaveFile();
	}

	public enum AscensionChallenge { None = 0 }

	public class AscensionSaveData
	{
		public static AscensionSaveData Data { get; set; } = new AscensionSaveData();

		public List<AscensionChallenge> activeChallenges = new List<AscensionChallenge>();
		public RunState currentRun = RunState.Run;

		public bool ChallengeIsActive(AscensionChallenge challenge) => activeChallenges.Contains(challenge);

		public void EndRun()
		{
			currentRun = null;
			Debug.Log("The run has ended");
		}
	}
}
