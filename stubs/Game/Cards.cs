// Stand-in for the card game (DiskCardGame): card data, sigil data, enums and the card loader.
using System.Collections.Generic;
using System.Linq;
using InscryptionAPI.Card;
using UnityEngine;

namespace DiskCardGame
{
	public enum Ability { None = 0, SplitStrike = 2, TriStrike = 3, DoubleStrike = 4 }

	public enum AbilityMetaCategory { Part1Rulebook, Part1Modular }

	public enum Trait { None = 0, Terrain = 2, Evolve = 3, Giant = 16 }

	public enum Tribe { None = 0, Squirrel = 1 }

	public enum CardMetaCategory { ChoiceNode, TraderOffer, Rare, GBCPack }

	public enum CardTemple { Nature, Undead, Tech, Wizard }

	public enum SpecialTriggeredAbility { None = 0 }

	public enum SpecialStatIcon { None = 0 }

	public class AbilityInfo : ScriptableObject
	{
		public Ability ability;
		public string rulebookName;
		public string rulebookDescription;
		public int powerLevel;
		public bool canStack;
		public bool opponentUsable;
		public bool activated;
		public bool passive;
		public Texture pixelIcon;
		public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
	}

	public class StatIconInfo : ScriptableObject
	{
		public SpecialStatIcon iconType;
		public string rulebookName;
		public string rulebookDescription;
		public bool appliesToAttack;
		public bool appliesToHealth;
		public Texture iconGraphic;
		public Texture pixelIconGraphic;
		public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
	}

	public class CardModificationInfo
	{
		public List<Ability> abilities = new List<Ability>();
		public int attackAdjustment;
		public int healthAdjustment;

		public CardModificationInfo() { }

		public CardModificationInfo(Ability ability) => abilities.Add(ability);
	}

	public class CardInfo : ScriptableObject
	{
		public string displayedName;
		public string description;
		public int baseAttack;
		public int baseHealth;
		public int cost;
		public int bonesCost;
		public int energyCost;
		public CardTemple temple = CardTemple.Nature;
		public List<Ability> abilities = new List<Ability>();
		public List<SpecialTriggeredAbility> specialAbilities = new List<SpecialTriggeredAbility>();
		public SpecialStatIcon specialStatIcon;
		public List<Tribe> tribes = new List<Tribe>();
		public List<Trait> traits = new List<Trait>();
		public List<CardMetaCategory> metaCategories = new List<CardMetaCategory>();
		public List<CardAppearanceBehaviour.Appearance> appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>();
		public Texture portraitTex;
		public Texture pixelPortrait;
		public Texture emissivePortrait;
		public GameObject animatedPortrait;
		internal Dictionary<string, string> extendedProperties = new Dictionary<string, string>();
		List<CardModificationInfo> mods = new List<CardModificationInfo>();

		public List<CardModificationInfo> Mods => mods;
		public int Attack => baseAttack + mods.Sum(m => m.attackAdjustment);
		public int Health => baseHealth + mods.Sum(m => m.healthAdjustment);
		public List<Ability> Abilities => abilities.Concat(mods.SelectMany(m => m.abilities)).ToList();
		public List<SpecialTriggeredAbility> SpecialAbilities => specialAbilities;

		public bool HasAbility(Ability ability) => Abilities.Contains(ability);
		public bool HasTrait(Trait trait) => traits.Contains(trait);
		public bool IsOfTribe(Tribe tribe) => tribes.Contains(tribe);

		public object Clone()
		{
			var copy = (CardInfo)MemberwiseClone();
			copy.abilities = new List<Ability>(abilities);
			copy.specialAbilities = new List<SpecialTriggeredAbility>(specialAbilities);
			copy.tribes = new List<Tribe>(tribes);
			copy.traits = new List<Trait>(traits);
			copy.metaCategories = new List<CardMetaCategory>(metaCategories);
			copy.appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>(appearanceBehaviour);
			copy.extendedProperties = new Dictionary<string, string>(extendedProperties);
			copy.mods = new List<CardModificationInfo>(mods);
			return copy;
		}
	}

	public static class CardLoader
	{
		/// <summary>A copy of the registered card, as the game hands out.</summary>
		public static CardInfo GetCardByName(string name)
		{
			CardInfo card = CardManager.AllCardsCopy.Find(c => c.name == name);
			if (card == null)
			{
				Debug.LogError("Card not found: " + name);
				return null;
			}
			return (CardInfo)card.Clone();
		}

		/// <summary>
		/// Every registered card with the category and temple is returned. There is no unlock check
		/// here, unlike the game, which leaves out cards the player has not unlocked yet.
		/// </summary>
		public static List<CardInfo> GetUnlockedCards(CardMetaCategory category, CardTemple temple) =>
			CardManager.AllCardsCopy.Where(c => c.metaCategories.Contains(category) && c.temple == temple).Select(c => (CardInfo)c.Clone()).ToList();
	}

	public class CardRenderInfo
	{
		public bool forceEmissivePortrait;
		public Vector3 defaultAbilitiesOffset;
	}

	public abstract class CardAppearanceBehaviour : ManagedBehaviour
	{
		public enum Appearance { None = 0 }

		public Card Card => GetComponent<Card>();

		public abstract void ApplyAppearance();
	}
}
