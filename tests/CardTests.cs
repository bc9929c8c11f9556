/*
 * Checks that loading the plug-in registers every card the mod refers to by name, and that the
 * cards built in code get their expected tribe, sigils and card-pool categories. Registry wraps
 * the API's card list, so a test can ask whether a name exists or fetch the single card with that
 * name. Both tests call Host.Load first, which starts the plug-in only once per run, so the cards
 * are already registered when the assertions read them. Name lists are kept as space-separated
 * strings and split for each check.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using Xunit;

namespace Terrariascryption.Tests;

/// <summary>The cards registered through the API, by name.</summary>
static class Registry
{
	/// <summary>
	/// Returns false instead of failing on an absent name, so the assertion that calls it can
	/// report which name is missing.
	/// </summary>
	public static bool Has(string name) => CardManager.AllCardsCopy.Exists(c => c.name == name);

	/// <summary>
	/// Assert.Single fails both when the name is absent and when it was registered twice, so a
	/// duplicate registration is caught here too.
	/// </summary>
	public static CardInfo Card(string name) => Assert.Single(CardManager.AllCardsCopy, c => c.name == name);
}

public class CardTests
{
	// Every "Terra_" card name that src/ looks up: decks, blueprints, start conditions, sigils and boss fights.
	const string LookedUp = "GuideTalk DryadTalk Snatcher BlueSlime RedSlime PurpleSlime Skelly KnifeSkelly FaceMonster IchorSticker BloodCrawler SquireSlime NerdySlime DivaSlime Crimera Herpling Slimer SoulEater Corruptor Devourer WorldEater EyeServant WoF LunarCultistFire LunarCultistBolt LunarCultistIce LunarCultistEvil ExpertMoonlord Moonlord MoonlordEyeLeft MoonlordEyeRight PillarSolar PillarVortex PillarNebula PillarStardust Chest Mimic CoMimic CrMimic CorruptionBoulder CrimsonBoulder DeadTree";

	[Fact]
	public void EveryCardNameTheCodeLooksUpIsRegistered()
	{
		Host.Load();

		// Each short name gets the "Terra_" prefix before lookup, and Assert.All reports every
		// unresolved name instead of stopping at the first one.
		Assert.All(LookedUp.Split(' '), name => Assert.NotNull(CardLoader.GetCardByName("Terra_" + name)));
		// Gathers the phase and left/right hook card names stored as extended properties on every
		// registered card; a card without one of the three keys yields null, which the Where
		// drops.
		List<string> named = CardManager.AllCardsCopy.SelectMany(c => new[] { "CustomPhaseCard", "CustomHookCardL", "CustomHookCardR" }.Select(c.GetExtendedProperty)).Where(n => n != null).ToList();
		// Keeps the next check from passing vacuously when no card carries any of the three
		// properties.
		Assert.NotEmpty(named);
		// No prefix is added here, so each stored value must be a full registered name such as
		// "Terra_WorldEater2".
		Assert.All(named, name => Assert.True(Registry.Has(name), name));
	}

	[Fact]
	public void CardMethodsRegisterTheirCardsWithTribeSigilsAndCategories()
	{
		Host.Load();
		// Each tribe maps to the short names of the cards that must carry exactly that one tribe.
		var byTribe = new Dictionary<Tribe, string>
		{
			[Plugin.Normal_Tribe] = "BlueSlime RedSlime PurpleSlime KingSlime EyeOfCthulu Skelly KnifeSkelly LunarCultist PillarNebula PillarSolar PillarStardust PillarVortex ExpertMoonlord MasterMoonlord",
			[Plugin.Ice_Tribe] = "IceSpikeSlime IceSlime Deerclops",
			[Plugin.Corruption_Tribe] = "Devourer SoulEater Corruptor CorruptSlime Slimer WorldEater",
			[Plugin.Crimson_Tribe] = "Crimera Herpling BloodCrawler BloodMummy FaceMonster IchorSticker",
			[Plugin.Hell_Tribe] = "WoF Demon SkeletonSnake",
			[Plugin.Hallowed_Tribe] = "Pixie Unicorn EmpressOfLight",
			[Plugin.Jungle_Tribe] = "AngryTrapper Snatcher GiantTortoise Hornet",
		};
		// Cards that appear only in boss fights; they must have no meta category at all, so they
		// are never offered as choices.
		string[] fightOnly = { "PillarNebula", "PillarSolar", "PillarStardust", "PillarVortex", "ExpertMoonlord", "MasterMoonlord", "WorldEater" };

		// Pins the total: 14 + 3 + 6 + 6 + 3 + 3 + 4 = 39, so adding or dropping a name in a list
		// also means updating this count.
		Assert.Equal(39, byTribe.Values.Sum(names => names.Split(' ').Length));
		foreach (var (tribe, names) in byTribe)
		{
			foreach (string name in names.Split(' '))
			{
				CardInfo card = Registry.Card("Terra_" + name);
				// Comparing with a one-element array requires this tribe and no other.
				Assert.Equal(new[] { tribe }, card.tribes);
				// Every other card only needs ChoiceNode among its categories; extra categories
				// are allowed.
				if (fightOnly.Contains(name))
					Assert.Empty(card.metaCategories);
				else
					Assert.Contains(CardMetaCategory.ChoiceNode, card.metaCategories);
			}
		}

		// Each tuple pairs a card with a sigil it must carry and that sigil's rulebook name; two
		// cards share the phase sigil.
		foreach (var (name, ability, sigil) in new[] { ("KingSlime", KingSlimeAbility.ability, "Engulfer"), ("WoF", WallAbility.ability, "Wall Creator"), ("LunarCultist", LunarSpell.ability, "Lunar Spells"), ("IchorSticker", IchorShooterAbility.ability, "Ichor Discharging"), ("WorldEater", PhaseAbility.ability, "Phase Switcher"), ("EyeOfCthulu", PhaseAbility.ability, "Phase Switcher") })
		{
			Assert.Contains(ability, Registry.Card("Terra_" + name).abilities);
			// Single fails if the ability id is missing or was registered more than once.
			Assert.Equal(sigil, AbilityManager.AllAbilities.Single(a => a.Id == ability).Info.rulebookName);
		}
		// The phase property names the card that takes over when this one dies, which SigilTests
		// follows through the whole chain.
		Assert.Equal("Terra_WorldEater2", Registry.Card("Terra_WorldEater").GetExtendedProperty("CustomPhaseCard"));
		Assert.Equal("Terra_EyeOfCthulu2", Registry.Card("Terra_EyeOfCthulu").GetExtendedProperty("CustomPhaseCard"));
	}
}
