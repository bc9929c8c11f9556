// Small working replacement for the modding API (InscryptionAPI): starter decks, challenges, regions,
// opponents, battle sequencers and new map nodes, each kept in a registry the game stand-in reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Guid;
using UnityEngine;

namespace InscryptionAPI.Ascension
{
	/// <summary>
	/// Each manager keeps its registrations in a static list that nothing in this stub clears, and
	/// New or Add only builds an entry and stores it. Starter decks, special sequencers and
	/// opponents first drop an entry with the same key, while challenges, regions and nodes are
	/// appended even when repeated. A deck's cards are looked up by name once, when it is
	/// registered.
	/// </summary>
	public static class StarterDeckManager
	{
		public class FullStarterDeck
		{
			public string Title;
			public Texture2D Icon;
			public List<CardInfo> Cards;
			public List<string> CardNames;
		}

		public static List<FullStarterDeck> NewDecks { get; } = new List<FullStarterDeck>();

		public static FullStarterDeck New(string guid, string title, Texture2D iconTexture, string[] cardNames, int unlockLevel = 0)
		{
			var deck = new FullStarterDeck
			{
				Title = guid + "_" + title,
				Icon = iconTexture,
				CardNames = cardNames.ToList(),
				Cards = cardNames.Select(CardLoader.GetCardByName).ToList()
			};
			NewDecks.RemoveAll(d => d.Title == deck.Title);
			NewDecks.Add(deck);
			return deck;
		}
	}

	public class AscensionChallengeInfo
	{
		public AscensionChallenge challengeType;
		public string title;
		public string description;
		public int pointValue;
		public Texture2D iconSprite;
		public Texture2D activatedSprite;
	}

	public static class ChallengeManager
	{
		public class FullChallenge
		{
			public AscensionChallengeInfo Challenge;
		}

		public static List<FullChallenge> NewInfos { get; } = new List<FullChallenge>();

		public static FullChallenge Add(string pluginGuid, string title, string description, int pointValue, Texture2D iconTexture, Texture2D activatedTexture = null)
		{
			var full = new FullChallenge
			{
				Challenge = new AscensionChallengeInfo
				{
					challengeType = GuidManager.GetEnumValue<AscensionChallenge>(pluginGuid, title),
					title = title,
					description = description,
					pointValue = pointValue,
					iconSprite = iconTexture,
					activatedSprite = activatedTexture
				}
			};
			NewInfos.Add(full);
			return full;
		}
	}
}

namespace InscryptionAPI.Regions
{
	public static class RegionManager
	{
		public class Part1RegionData
		{
			public RegionData Region;
			public int Tier;
		}

		public static List<Part1RegionData> NewRegions { get; } = new List<Part1RegionData>();

		public static Part1RegionData Add(RegionData newRegion, int tier)
		{
			var data = new Part1RegionData { Region = newRegion, Tier = tier };
			NewRegions.Add(data);
			return data;
		}
	}

	public static class RegionExtensions
	{
		public static RegionData AddEncounters(this RegionData region, params EncounterBlueprintData[] encounters)
		{
			region.encounters = region.encounters ?? new List<EncounterBlueprintData>();
			region.encounters.AddRange(encounters);
			return region;
		}
	}
}

namespace InscryptionAPI.Encounters
{
	public static class SpecialSequenceManager
	{
		public class FullSpecialSequencer
		{
			public string Id;
			public Type SequencerType;
		}

		public static List<FullSpecialSequencer> AllSequencers { get; } = new List<FullSpecialSequencer>();

		public static FullSpecialSequencer Add(string guid, string sequencerName, Type sequencer)
		{
			var full = new FullSpecialSequencer { Id = guid + "_" + sequencerName, SequencerType = sequencer };
			AllSequencers.RemoveAll(s => s.Id == full.Id);
			AllSequencers.Add(full);
			return full;
		}
	}

	public static class OpponentManager
	{
		public class FullOpponent
		{
			public Opponent.Type Id;
			public Type Opponent;
			public string SpecialSequencerId;
			public List<Texture2D> NodeAnimation;
		}

		public static List<FullOpponent> AllOpponents { get; } = new List<FullOpponent>();

		public static FullOpponent Add(string guid, string opponentName, string sequencerID, Type opponentType, List<Texture2D> nodeAnimation = null)
		{
			var full = new FullOpponent { Id = GuidManager.GetEnumValue<Opponent.Type>(guid, opponentName), Opponent = opponentType, SpecialSequencerId = sequencerID, NodeAnimation = nodeAnimation ?? new List<Texture2D>() };
			AllOpponents.RemoveAll(o => o.Id == full.Id);
			AllOpponents.Add(full);
			return full;
		}
	}
}

namespace InscryptionAPI.Nodes
{
	public enum GenerationType { None, SpecialEvent, SpecialCardBattle, RegionStart }

	public class CustomSpecialNodeData : NodeData
	{
		public NewNodeManager.FullNode Node { get; }
		public CustomSpecialNodeData(NewNodeManager.FullNode node) => Node = node;
	}

	public abstract class CustomNodeSequencer : ManagedBehaviour
	{
		public abstract IEnumerator DoCustomSequence(CustomSpecialNodeData nodeData);
	}

	public static class NewNodeManager
	{
		public class FullNode
		{
			public string guid;
			public string name;
			public GenerationType generationType;
			public Type nodeSequencerType;
			public List<Texture2D> nodeAnimation;
		}

		public static List<FullNode> NewNodes { get; } = new List<FullNode>();

		public static FullNode New(string guid, string name, GenerationType generationType, Type nodeSequencerType, List<Texture2D> nodeAnimation)
		{
			var node = new FullNode { guid = guid, name = name, generationType = generationType, nodeSequencerType = nodeSequencerType, nodeAnimation = nodeAnimation };
			NewNodes.Add(node);
			return node;
		}
	}
}
