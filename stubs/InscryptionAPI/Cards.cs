// Small working replacement for the modding API (InscryptionAPI): ids by guid and name, cards, sigils,
// special abilities, stat icons, appearances and tribes, each kept in a registry the game stand-in reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Guid
{
	public static class GuidManager
	{
		const int FirstNewValue = 5000;
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static readonly Dictionary<Type, int> nextValue = new Dictionary<Type, int>();

		/// <summary>One number per guid and name, the same on every call, above the game's own numbers.</summary>
		public static T GetEnumValue<T>(string guid, string value) where T : Enum
		{
			string key = $"{typeof(T).FullName}|{guid}|{value}";
			if (!values.TryGetValue(key, out int number))
			{
				nextValue.TryGetValue(typeof(T), out number);
				number = Math.Max(number, FirstNewValue);
				nextValue[typeof(T)] = number + 1;
				values[key] = number;
			}
			return (T)Enum.ToObject(typeof(T), number);
		}
	}
}

namespace InscryptionAPI.Helpers
{
	public static class TextureHelper
	{
		/// <summary>Reads the embedded resource whose name ends with the file name; a missing one fails loudly.</summary>
		public static Texture2D GetImageAsTexture(string pathCheck, Assembly target)
		{
			string resource = target.GetManifestResourceNames().FirstOrDefault(n => n == pathCheck || n.EndsWith("." + pathCheck));
			if (resource == null)
				throw new FileNotFoundException($"No embedded resource {pathCheck} in {target.GetName().Name}");
			byte[] data;
			using (Stream stream = target.GetManifestResourceStream(resource))
			{
				data = new byte[stream.Length];
				stream.Read(data, 0, data.Length);
			}
			var texture = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(pathCheck) };
			ImageConversion.LoadImage(texture, data);
			return texture;
		}
	}
}

namespace InscryptionAPI.Card
{
	using InscryptionAPI.Guid;

	public static class CardManager
	{
		static readonly List<CardInfo> cards = new List<CardInfo>();

		public static List<CardInfo> AllCardsCopy => new List<CardInfo>(cards);

		public static CardInfo New(string modPrefix, string name, string displayName, int attack, int health, string description = null)
		{
			CardInfo card = ScriptableObject.CreateInstance<CardInfo>();
			card.name = modPrefix + "_" + name;
			card.displayedName = displayName;
			card.baseAttack = attack;
			card.baseHealth = health;
			card.description = description;
			return card;
		}

		public static void Add(string modPrefix, CardInfo newCard)
		{
			if (!cards.Contains(newCard) && !cards.Exists(c => c.name == newCard.name))
				cards.Add(newCard);
		}
	}

	public static class CardExtensions
	{
		public static CardInfo SetCost(this CardInfo info, int bloodCost = 0, int bonesCost = 0, int energyCost = 0)
		{
			info.cost = bloodCost;
			info.bonesCost = bonesCost;
			info.energyCost = energyCost;
			return info;
		}

		public static CardInfo AddAbilities(this CardInfo info, params Ability[] abilities)
		{
			info.abilities.AddRange(abilities);
			return info;
		}

		public static CardInfo AddSpecialAbilities(this CardInfo info, params SpecialTriggeredAbility[] abilities)
		{
			info.specialAbilities.AddRange(abilities);
			return info;
		}

		public static CardInfo AddTribes(this CardInfo info, params Tribe[] tribes)
		{
			info.tribes.AddRange(tribes);
			return info;
		}

		public static CardInfo AddTraits(this CardInfo info, params Trait[] traits)
		{
			info.traits.AddRange(traits);
			return info;
		}

		public static CardInfo AddMetaCategories(this CardInfo info, params CardMetaCategory[] categories)
		{
			info.metaCategories.AddRange(categories.Where(c => !info.metaCategories.Contains(c)));
			return info;
		}

		public static CardInfo AddAppearances(this CardInfo info, params CardAppearanceBehaviour.Appearance[] appearances)
		{
			info.appearanceBehaviour.AddRange(appearances);
			return info;
		}

		public static CardInfo SetPortrait(this CardInfo info, Texture2D portrait)
		{
			info.portraitTex = portrait;
			return info;
		}

		public static CardInfo SetEmissivePortrait(this CardInfo info, Texture2D portrait)
		{
			info.emissivePortrait = portrait;
			return info;
		}

		public static CardInfo SetPixelPortrait(this CardInfo info, Texture2D portrait)
		{
			info.pixelPortrait = portrait;
			return info;
		}

		public static CardInfo SetRare(this CardInfo info) => info.AddMetaCategories(CardMetaCategory.Rare);

		public static CardInfo SetDefaultPart1Card(this CardInfo info)
		{
			info.temple = CardTemple.Nature;
			return info.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer);
		}

		public static CardInfo SetTerrain(this CardInfo info) => info.AddTraits(Trait.Terrain);

		public static CardInfo SetExtendedProperty(this CardInfo info, string propertyName, object value)
		{
			info.extendedProperties[propertyName] = value?.ToString();
			return info;
		}

		public static string GetExtendedProperty(this CardInfo info, string propertyName) =>
			info.extendedProperties.TryGetValue(propertyName, out string value) ? value : null;
	}

	public static class AbilityManager
	{
		public class FullAbility
		{
			public Ability Id;
			public AbilityInfo Info;
			public Type AbilityBehavior;
			public Texture Texture;
		}

		public static List<FullAbility> AllAbilities { get; } = new List<FullAbility>();

		public static AbilityInfo New(string guid, string rulebookName, string rulebookDescription, Type behavior, Texture2D tex)
		{
			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.ability = GuidManager.GetEnumValue<Ability>(guid, rulebookName);
			info.name = guid + "_" + rulebookName;
			info.rulebookName = rulebookName;
			info.rulebookDescription = rulebookDescription;
			AllAbilities.RemoveAll(a => a.Id == info.ability);
			AllAbilities.Add(new FullAbility { Id = info.ability, Info = info, AbilityBehavior = behavior, Texture = tex });
			return info;
		}
	}

	public static class AbilityExtensions
	{
		public static AbilityInfo AddMetaCategories(this AbilityInfo info, params AbilityMetaCategory[] categories)
		{
			info.metaCategories.AddRange(categories.Where(c => !info.metaCategories.Contains(c)));
			return info;
		}

		public static AbilityInfo SetPixelAbilityIcon(this AbilityInfo info, Texture2D icon, FilterMode? filterMode = null)
		{
			if (filterMode.HasValue)
				icon.filterMode = filterMode.Value;
			info.pixelIcon = icon;
			return info;
		}

		/// <summary>
		/// The filterMode argument is ignored here, though SetPixelAbilityIcon in this stub applies
		/// it. The modding API applies it to the texture when it is given.
		/// </summary>
		public static StatIconInfo SetIcon(this StatIconInfo info, Texture2D icon, FilterMode? filterMode = null)
		{
			info.iconGraphic = icon;
			return info;
		}

		public static StatIconInfo SetPixelIcon(this StatIconInfo info, Texture2D icon, FilterMode? filterMode = null)
		{
			info.pixelIconGraphic = icon;
			return info;
		}

		public static StatIconInfo SetDefaultPart1Ability(this StatIconInfo info)
		{
			if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Rulebook))
				info.metaCategories.Add(AbilityMetaCategory.Part1Rulebook);
			return info;
		}
	}

	public static class SpecialTriggeredAbilityManager
	{
		public class FullSpecialTriggeredAbility
		{
			public SpecialTriggeredAbility Id;
			public string AbilityName;
			public Type AbilityBehaviour;
		}

		public static List<FullSpecialTriggeredAbility> AllSpecialTriggers { get; } = new List<FullSpecialTriggeredAbility>();

		public static FullSpecialTriggeredAbility Add(string guid, string abilityName, Type behavior)
		{
			var full = new FullSpecialTriggeredAbility { Id = GuidManager.GetEnumValue<SpecialTriggeredAbility>(guid, abilityName), AbilityName = abilityName, AbilityBehaviour = behavior };
			AllSpecialTriggers.RemoveAll(s => s.Id == full.Id);
			AllSpecialTriggers.Add(full);
			return full;
		}
	}

	public static class StatIconManager
	{
		public class FullStatIcon
		{
			public SpecialStatIcon Id;
			public StatIconInfo Info;
			public Type VariableStatBehavior;
		}

		public static List<FullStatIcon> AllStatIcons { get; } = new List<FullStatIcon>();

		/// <summary>
		/// The behavior argument is ignored and nothing is registered here. The caller must pass
		/// the info to Add, which is also where the icon's iconType gets its number. The modding
		/// API's New registers the icon itself.
		/// </summary>
		public static StatIconInfo New(string guid, string rulebookName, string rulebookDescription, Type behavior)
		{
			StatIconInfo info = ScriptableObject.CreateInstance<StatIconInfo>();
			info.name = guid + "_" + rulebookName;
			info.rulebookName = rulebookName;
			info.rulebookDescription = rulebookDescription;
			return info;
		}

		public static FullStatIcon Add(string guid, StatIconInfo info, Type behavior)
		{
			info.iconType = GuidManager.GetEnumValue<SpecialStatIcon>(guid, info.rulebookName);
			var full = new FullStatIcon { Id = info.iconType, Info = info, VariableStatBehavior = behavior };
			AllStatIcons.RemoveAll(s => s.Id == full.Id);
			AllStatIcons.Add(full);
			return full;
		}
	}

	public static class CardAppearanceBehaviourManager
	{
		public class FullCardAppearanceBehaviour
		{
			public CardAppearanceBehaviour.Appearance Id;
			public string Name;
			public Type AppearanceBehaviour;
		}

		public static List<FullCardAppearanceBehaviour> AllAppearances { get; } = new List<FullCardAppearanceBehaviour>();

		public static FullCardAppearanceBehaviour Add(string guid, string name, Type behavior)
		{
			var full = new FullCardAppearanceBehaviour { Id = GuidManager.GetEnumValue<CardAppearanceBehaviour.Appearance>(guid, name), Name = name, AppearanceBehaviour = behavior };
			AllAppearances.RemoveAll(a => a.Id == full.Id);
			AllAppearances.Add(full);
			return full;
		}
	}

	public static class TribeManager
	{
		public class TribeInfo
		{
			public Tribe tribe;
			public string name;
			public Texture2D icon;
			public bool appearInTribeChoices;
			public Texture2D cardback;
		}

		public static List<TribeInfo> NewTribes { get; } = new List<TribeInfo>();

		public static Tribe Add(string guid, string name, Texture2D tribeIcon = null, bool appearInTribeChoices = false, Texture2D choiceCardbackTexture = null)
		{
			var info = new TribeInfo { tribe = GuidManager.GetEnumValue<Tribe>(guid, name), name = name, icon = tribeIcon, appearInTribeChoices = appearInTribeChoices, cardback = choiceCardbackTexture };
			NewTribes.RemoveAll(t => t.tribe == info.tribe);
			NewTribes.Add(info);
			return info.tribe;
		}
	}
}
