/*
 * Defines the plug-in's cards, one method per card. Each method builds a CardInfo through the
 * InscryptionAPI extension chain and registers it under the "Terra" prefix. Every chain sets name,
 * stats, description, cost, tribe and portrait. Most chains also add the meta categories that put
 * the card into choice and trader pools, plus SetDefaultPart1Card. The ability fields on the sigil
 * classes and the tribe fields must already hold their values when these methods run, because each
 * chain reads them at call time. Other code refers to these cards by the prefixed form "Terra_"
 * plus the internal name.
 */
using DiskCardGame;
using InscryptionAPI.Card;

namespace Terrariascryption
{
	public partial class Plugin
	{
// Slime Cards
		public void AddBlueSlime()
		{
			// After the prefix, the arguments are internal name, display name, attack, health and
			// description, so Blue Slime is a 1/1. SetCost(1, 0, 0) gives it a blood cost of 1 and
			// no bone or energy cost.
			CardInfo BlueSlime = CardManager.New("Terra", "BlueSlime", "Blue Slime", 1, 1, "The most common slime of all. It bounces about without a care in the world.").SetCost(1, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("BlueSlime")).SetEmissivePortrait(Tools.LoadTexture("BlueSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			// Registered with the same "Terra" prefix used in New, matching the "Terra_" names
			// used for lookups elsewhere.
			CardManager.Add("Terra", BlueSlime);
		}
		public void AddRedSlime()
		{
			// Red Slime has one more attack than Blue Slime at the same cost: a 2/1 for 1 blood.
			CardInfo RedSlime = CardManager.New("Terra", "RedSlime", "Red Slime", 2, 1, "A little angrier than its blue cousin. It hits harder, but it splatters just as easily.").SetCost(1, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("RedSlime")).SetEmissivePortrait(Tools.LoadTexture("RedSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", RedSlime);
		}
		public void AddPurpleSlime()
		{
			// The only slime here costing 2 blood: a 1/3 that needs three 1-damage hits to die.
			CardInfo PurpleSlime = CardManager.New("Terra", "PurpleSlime", "Purple Slime", 1, 3, "A thick and wobbly slime. It takes a lot of poking before it finally pops.").SetCost(2, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("PurpleSlime")).SetEmissivePortrait(Tools.LoadTexture("PurpleSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", PurpleSlime);
		}
// Ice Cards
		public void AddIceSpikeSlime()
		{
			// Its tribe comes from Ice_Tribe rather than Normal_Tribe, with stats of 2/2 for 2
			// blood.
			CardInfo IceSpikeSlime = CardManager.New("Terra", "IceSpikeSlime", "Spiked Ice Slime", 2, 2, "A frozen slime covered in icicles. Do not try to hug it.").SetCost(2, 0, 0).AddTribes(Ice_Tribe).SetPortrait(Tools.LoadTexture("IceSpikeSlime")).SetEmissivePortrait(Tools.LoadTexture("IceSpikeSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", IceSpikeSlime);
		}
		public void AddIceSlime()
		{
			// Ice Slime is a 1/2 for 1 blood, also in Ice_Tribe.
			CardInfo IceSlime = CardManager.New("Terra", "IceSlime", "Ice Slime", 1, 2, "A slime that wandered into the tundra and never thawed out again.").SetCost(1, 0, 0).AddTribes(Ice_Tribe).SetPortrait(Tools.LoadTexture("IceSlime")).SetEmissivePortrait(Tools.LoadTexture("IceSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", IceSlime);
		}
// King Slime Cards
		public void AddKingSlime()
		{
			// The first card here with a custom sigil. KingSlimeAbility.ability is read when this
			// chain runs, so it must be set before AddKingSlime is called.
			CardInfo KingSlime = CardManager.New("Terra", "KingSlime", "King Slime", 2, 4, "The crowned ruler of all slimes. Whatever stands in its way ends up inside of it.").SetCost(3, 0, 0).AddAbilities(KingSlimeAbility.ability).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("KingSlime")).SetEmissivePortrait(Tools.LoadTexture("KingSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", KingSlime);
		}
// Eye of Cthulu Cards
		public void AddEyeOfCthulu()
		{
			// PhaseAbility makes its death create "Terra_EyeOfCthulu2" in the same slot, so that
			// name must match a registered card. The second ability and the appearance are given
			// by numeric enum values, and this card also gets a pixel portrait.
			CardInfo EyeOfCthulu = CardManager.New("Terra", "EyeOfCthulu", "Eye Of Cthulu", 2, 3, "You feel an evil presence watching you. Strike it down and it only shows its teeth.").SetCost(3, 0, 0).AddAbilities(PhaseAbility.ability, (Ability)19).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("EyeOfCthulu")).SetPixelPortrait(Tools.LoadTexture("EyeOfCthuluPixel")).SetEmissivePortrait(Tools.LoadTexture("EyeOfCthulu_e")).AddAppearances((CardAppearanceBehaviour.Appearance)7).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card().SetExtendedProperty("CustomPhaseCard", "Terra_EyeOfCthulu2");
			// Add receives the finished CardInfo; the method builds and registers exactly one card
			// and returns nothing.
			CardManager.Add("Terra", EyeOfCthulu);
		}
// Skeleton Cards
		public void AddSkeleton()
		{
			// A plain 1/1 for 1 blood with no sigils; the internal name is "Skelly", not
			// "Skeleton".
			CardInfo Skelly = CardManager.New("Terra", "Skelly", "Skeleton", 1, 1, "A rattling pile of bones that wanders the caverns. It does not know why it still walks.").SetCost(1, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("Skelly")).SetEmissivePortrait(Tools.LoadTexture("Skelly_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Skelly);
		}
		public void AddSkeletonKnife()
		{
			// Knife Skeleton differs from Skeleton only in attack, 2 instead of 1, and in its
			// names and textures.
			CardInfo KnifeSkelly = CardManager.New("Terra", "KnifeSkelly", "Knife Skeleton", 2, 1, "This skeleton found a knife somewhere in the dark. Now it wants to use it.").SetCost(1, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("KnifeSkelly")).SetEmissivePortrait(Tools.LoadTexture("KnifeSkelly_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", KnifeSkelly);
		}
// Corruption Cards
		public void AddDevourer()
		{
			// Devourer is a 2/2 for 2 blood in Corruption_Tribe with the ProtectAcid sigil.
			CardInfo Devourer = CardManager.New("Terra", "Devourer", "Devourer", 2, 2, "A hungry worm that burrows through the Corruption. The cursed flames do not bother it.").SetCost(2, 0, 0).AddAbilities(ProtectAcid.ability).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("Devourer")).SetEmissivePortrait(Tools.LoadTexture("Devourer_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Devourer);
		}
		public void AddEaterOfSouls()
		{
			// Uses the same numeric ability value, 19, as Eye Of Cthulu, Slimer, Crimera, Demon,
			// Pixie, Empress of Light and Hornet.
			CardInfo SoulEater = CardManager.New("Terra", "SoulEater", "Eater of Souls", 1, 1, "A buzzing pest of the Corruption. It swoops down on anything that still has a soul.").SetCost(1, 0, 0).AddAbilities((Ability)19).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("SoulEater")).SetEmissivePortrait(Tools.LoadTexture("SoulEater_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", SoulEater);
		}
		public void AddCorruptor()
		{
			// Corruptor and Ichor Sticker share the 1/2, 2-blood stat line but carry
			// AcidShooterAbility and IchorShooterAbility respectively.
			CardInfo Corruptor = CardManager.New("Terra", "Corruptor", "Corruptor", 1, 2, "It spits vile, burning flames at its foes. The wounds keep burning long after.").SetCost(2, 0, 0).AddAbilities(AcidShooterAbility.ability).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("Corruptor")).SetEmissivePortrait(Tools.LoadTexture("Corruptor_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Corruptor);
		}
		public void AddCorruptSlime()
		{
			// Corrupt Slime pairs ProtectAcid with a 1/2 body for 1 blood, one less than Devourer.
			CardInfo CorruptSlime = CardManager.New("Terra", "CorruptSlime", "Corrupt Slime", 1, 2, "A slime soaked through with the Corruption. Cursed flames only tickle it.").SetCost(1, 0, 0).AddAbilities(ProtectAcid.ability).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("CorruptSlime")).SetEmissivePortrait(Tools.LoadTexture("CorruptSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", CorruptSlime);
		}
		public void AddSlimer()
		{
			// Slimer takes numeric ability 19 like Eater of Souls but has one more attack for one
			// more blood.
			CardInfo Slimer = CardManager.New("Terra", "Slimer", "Slimer", 2, 1, "A corrupt slime that grew wings. Nobody is quite sure how.").SetCost(2, 0, 0).AddAbilities((Ability)19).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("Slimer")).SetEmissivePortrait(Tools.LoadTexture("Slimer_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Slimer);
		}
// World Eater Cards
		public void AddEaterOfWorlds()
		{
			// This chain has no AddMetaCategories or SetDefaultPart1Card, so unlike the cards
			// above it is not placed in the choice or trader pools. On death, PhaseAbility creates
			// "Terra_WorldEater2" through the CustomPhaseCard property.
			CardInfo WorldEater = CardManager.New("Terra", "WorldEater", "Eater of Worlds", 4, 4, "Conceived from the bottomless malice of the Corruption, this mighty abyssal worm tunnels wildly to devour all in its path.").SetCost(3, 0, 0).AddAbilities(PhaseAbility.ability).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("EaterOfWorlds")).SetEmissivePortrait(Tools.LoadTexture("EaterOfWorlds_e")).AddAppearances((CardAppearanceBehaviour.Appearance)7).SetExtendedProperty("CustomPhaseCard", "Terra_WorldEater2");
			CardManager.Add("Terra", WorldEater);
		}
// Crimson Cards
		public void AddCrimera()
		{
			// Crimera is a 1/1 for 1 blood in Crimson_Tribe with numeric ability 19.
			CardInfo Crimera = CardManager.New("Terra", "Crimera", "Crimera", 1, 1, "A fleshy flier of the Crimson. It circles overhead before it bites.").SetCost(1, 0, 0).AddAbilities((Ability)19).AddTribes(Crimson_Tribe).SetPortrait(Tools.LoadTexture("Crimera")).SetEmissivePortrait(Tools.LoadTexture("Crimera_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Crimera);
		}
		public void AddHerpling()
		{
			// Leap lets Herpling spend 2 bones to jump to an empty slot on its own side and hit
			// the card across from it for 1.
			CardInfo Herpling = CardManager.New("Terra", "Herpling", "Herpling", 2, 1, "A hopping lump of the Crimson. It leaps from place to place to land on its prey.").SetCost(1, 0, 0).AddAbilities(Leap.ability).AddTribes(Crimson_Tribe).SetPortrait(Tools.LoadTexture("Herpling")).SetEmissivePortrait(Tools.LoadTexture("Herpling_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Herpling);
		}
		public void AddBloodCrawler()
		{
			// Blood Crawler is a 1/2 for 1 blood with no sigil.
			CardInfo BloodCrawler = CardManager.New("Terra", "BloodCrawler", "Blood Crawler", 1, 2, "A spider that nests in the walls of the Crimson. It waits in the dark for a warm meal.").SetCost(1, 0, 0).AddTribes(Crimson_Tribe).SetPortrait(Tools.LoadTexture("BloodCrawler")).SetEmissivePortrait(Tools.LoadTexture("BloodCrawler_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", BloodCrawler);
		}
		public void AddBloodMummy()
		{
			// IchorShooterAbility skips any target carrying ProtectIchor, so hits from Ichor
			// Sticker never add Ichor to Blood Mummy.
			CardInfo BloodMummy = CardManager.New("Terra", "BloodMummy", "Blood Mummy", 2, 3, "Wrapped in bandages soaked through with ichor. Ichor cannot weaken what it already fills.").SetCost(2, 0, 0).AddAbilities(ProtectIchor.ability).AddTribes(Crimson_Tribe).SetPortrait(Tools.LoadTexture("BloodMummy")).SetEmissivePortrait(Tools.LoadTexture("BloodMummy_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", BloodMummy);
		}
		public void AddFaceMonster()
		{
			// Face Monster is a 2/2 for 2 blood with only its tribe.
			CardInfo FaceMonster = CardManager.New("Terra", "FaceMonster", "Face Monster", 2, 2, "A shambling horror with far too many faces. None of them look happy to see you.").SetCost(2, 0, 0).AddTribes(Crimson_Tribe).SetPortrait(Tools.LoadTexture("FaceMonster")).SetEmissivePortrait(Tools.LoadTexture("FaceMonster_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", FaceMonster);
		}
		public void AddIchorSticker()
		{
			// Each hit from Ichor Sticker that leaves a living target adds the Ichor sigil to it
			// as a temporary mod. Targets that evolve, or that already have Ichor or ProtectIchor,
			// are skipped.
			CardInfo IchorSticker = CardManager.New("Terra", "IchorSticker", "Ichor Sticker", 1, 2, "It spits golden ichor at anything nearby. Whatever it hits is left weak and exposed.").SetCost(2, 0, 0).AddAbilities(IchorShooterAbility.ability).AddTribes(Crimson_Tribe).SetPortrait(Tools.LoadTexture("IchorSticker")).SetEmissivePortrait(Tools.LoadTexture("IchorSticker_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", IchorSticker);
		}
// Hell Cards
		public void AddWallOfFlesh()
		{
			// Wall of Flesh is a 1/5 for 3 blood with WallAbility, in Hell_Tribe.
			CardInfo WoF = CardManager.New("Terra", "WoF", "Wall of Flesh", 1, 5, "The master and core of the world, a wall of living flesh. Where it stands, there is no way around it.").SetCost(3, 0, 0).AddAbilities(WallAbility.ability).AddTribes(Hell_Tribe).SetPortrait(Tools.LoadTexture("WoF")).SetEmissivePortrait(Tools.LoadTexture("WoF_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", WoF);
		}
		public void AddDemon()
		{
			// Demon is a 2/2 for 2 blood with numeric ability 19.
			CardInfo Demon = CardManager.New("Terra", "Demon", "Demon", 2, 2, "A winged fiend of the Underworld. It flies above the lava and throws dark magic at intruders.").SetCost(2, 0, 0).AddAbilities((Ability)19).AddTribes(Hell_Tribe).SetPortrait(Tools.LoadTexture("Demon")).SetEmissivePortrait(Tools.LoadTexture("Demon_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Demon);
		}
		public void AddSkeletonSnake()
		{
			// Bone Serpent carries LavaSubmerge. Its display name and internal name differ, so
			// lookups must use "Terra_SkeletonSnake".
			CardInfo SkeletonSnake = CardManager.New("Terra", "SkeletonSnake", "Bone Serpent", 2, 3, "A long serpent of bones that swims through molten lava. Reaching for it means getting burned.").SetCost(2, 0, 0).AddAbilities(LavaSubmerge.ability).AddTribes(Hell_Tribe).SetPortrait(Tools.LoadTexture("SkeletonSnake")).SetEmissivePortrait(Tools.LoadTexture("SkeletonSnake_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", SkeletonSnake);
		}
// Deerclops Cards
		public void AddDeerclops()
		{
			// Deerclops has the largest attack-plus-health total, 8, of the cards given meta
			// categories here, and it has no sigil.
			CardInfo Deerclops = CardManager.New("Terra", "Deerclops", "Deerclops", 3, 5, "A one-eyed giant of the frozen wastes. The ground shakes with every step it takes.").SetCost(3, 0, 0).AddTribes(Ice_Tribe).SetPortrait(Tools.LoadTexture("Deerclops")).SetEmissivePortrait(Tools.LoadTexture("Deerclops_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Deerclops);
		}
// Lunatic Cultist Cards
		public void AddLunaticCultist()
		{
			// LunarSpell drops one of the three "Terra_LunarCultist" spell cards into each slot
			// the Cultist moves out of. The internal name is "LunarCultist", while the method and
			// portraits use "LunaticCultist".
			CardInfo LunaticCultist = CardManager.New("Terra", "LunarCultist", "Lunatic Cultist", 1, 3, "A robed fanatic who chants at the moon. Its spells are far more dangerous than it is.").SetCost(3, 0, 0).AddAbilities(LunarSpell.ability).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("LunaticCultist")).SetPixelPortrait(Tools.LoadTexture("LunaticCultistPixel")).SetEmissivePortrait(Tools.LoadTexture("LunaticCultist_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", LunaticCultist);
		}
// Hallowed Cards
		public void AddPixie()
		{
			// Pixie is a 1/1 for 1 blood in Hallowed_Tribe with numeric ability 19.
			CardInfo Pixie = CardManager.New("Terra", "Pixie", "Pixie", 1, 1, "A tiny, sparkling fairy of the Hallow. It is far meaner than it looks.").SetCost(1, 0, 0).AddAbilities((Ability)19).AddTribes(Hallowed_Tribe).SetPortrait(Tools.LoadTexture("Pixie")).SetEmissivePortrait(Tools.LoadTexture("Pixie_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Pixie);
		}
		public void AddUnicorn()
		{
			// DashAbility also goes on Giant Tortoise; here it sits on a 2/2 for 2 blood.
			CardInfo Unicorn = CardManager.New("Terra", "Unicorn", "Unicorn", 2, 2, "A radiant beast of the Hallow. It charges horn first at anything in its path.").SetCost(2, 0, 0).AddAbilities(DashAbility.ability).AddTribes(Hallowed_Tribe).SetPortrait(Tools.LoadTexture("Unicorn")).SetEmissivePortrait(Tools.LoadTexture("Unicorn_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Unicorn);
		}
		public void AddEmpressOfLight()
		{
			// Empress of Light is a 3/3 for 3 blood with numeric ability 19.
			CardInfo EmpressOfLight = CardManager.New("Terra", "EmpressOfLight", "Empress of Light", 3, 3, "A dazzling fae goddess of the Hallow. Her light is beautiful and deadly all at once.").SetCost(3, 0, 0).AddAbilities((Ability)19).AddTribes(Hallowed_Tribe).SetPortrait(Tools.LoadTexture("EmpressOfLight")).SetEmissivePortrait(Tools.LoadTexture("EmpressOfLight_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", EmpressOfLight);
		}
// Jungle Cards
		public void AddAngryTrapper()
		{
			// Uses numeric ability value 23, the same value the two Moon Lord cards carry as their
			// second ability.
			CardInfo AngryTrapper = CardManager.New("Terra", "AngryTrapper", "Angry Trapper", 2, 3, "A snapping plant on a long vine. It lashes out at whatever comes close.").SetCost(2, 0, 0).AddAbilities((Ability)23).AddTribes(Jungle_Tribe).SetPortrait(Tools.LoadTexture("AngryTrapper")).SetEmissivePortrait(Tools.LoadTexture("AngryTrapper_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", AngryTrapper);
		}
		public void AddSnatcher()
		{
			// Snatcher is a 1/2 for 1 blood with only its Jungle tribe.
			CardInfo Snatcher = CardManager.New("Terra", "Snatcher", "Snatcher", 1, 2, "A small man-eating plant of the jungle. It snaps at anything that wanders too close.").SetCost(1, 0, 0).AddTribes(Jungle_Tribe).SetPortrait(Tools.LoadTexture("Snatcher")).SetEmissivePortrait(Tools.LoadTexture("Snatcher_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Snatcher);
		}
		public void AddGiantTortoise()
		{
			// Giant Tortoise pairs DashAbility with a 2/5 body for 3 blood.
			CardInfo GiantTortoise = CardManager.New("Terra", "GiantTortoise", "Giant Tortoise", 2, 5, "Slow and sturdy, until it tucks into its shell and comes spinning at you.").SetCost(3, 0, 0).AddAbilities(DashAbility.ability).AddTribes(Jungle_Tribe).SetPortrait(Tools.LoadTexture("GiantTortoise")).SetEmissivePortrait(Tools.LoadTexture("GiantTortoise_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", GiantTortoise);
		}
		public void AddHornet()
		{
			// Hornet is a 1/1 for 1 blood with numeric ability 19.
			CardInfo Hornet = CardManager.New("Terra", "Hornet", "Hornet", 1, 1, "An oversized jungle hornet. It fires its stinger at anyone who gets near the hive.").SetCost(1, 0, 0).AddAbilities((Ability)19).AddTribes(Jungle_Tribe).SetPortrait(Tools.LoadTexture("Hornet")).SetEmissivePortrait(Tools.LoadTexture("Hornet_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Hornet);
		}
// Pillar Cards
		public void AddPillarNebula()
		{
			// The four pillars share one template: 0 attack, 10 health, zero cost, no sigils, no
			// emissive portrait and no meta categories, so they stay out of the choice and trader
			// pools.
			CardInfo PillarNebula = CardManager.New("Terra", "PillarNebula", "Nebula Pillar", 0, 10, "A celestial tower of stormy nebula. It holds one of the seals on the Moon Lord.").SetCost(0, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("PillarNebula"));
			CardManager.Add("Terra", PillarNebula);
		}
		public void AddPillarSolar()
		{
			// Same template as Nebula Pillar; only the names, description and portrait differ.
			CardInfo PillarSolar = CardManager.New("Terra", "PillarSolar", "Solar Pillar", 0, 10, "A celestial tower of burning solar flares. It holds one of the seals on the Moon Lord.").SetCost(0, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("PillarSolar"));
			CardManager.Add("Terra", PillarSolar);
		}
		public void AddPillarStardust()
		{
			// Stardust Pillar follows the same 0/10, zero-cost template.
			CardInfo PillarStardust = CardManager.New("Terra", "PillarStardust", "Stardust Pillar", 0, 10, "A celestial tower of glittering stardust. It holds one of the seals on the Moon Lord.").SetCost(0, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("PillarStardust"));
			CardManager.Add("Terra", PillarStardust);
		}
		public void AddPillarVortex()
		{
			CardInfo PillarVortex = CardManager.New("Terra", "PillarVortex", "Vortex Pillar", 0, 10, "A celestial tower of swirling void. It holds one of the seals on the Moon Lord.").SetCost(0, 0, 0).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("PillarVortex"));
			CardManager.Add("Terra", PillarVortex);
		}
// Moonlord Cards
		public void AddExpertMoonLord()
		{
			// A zero-cost 2/150 card with two numeric abilities, two numeric traits, a numeric
			// special ability and a numeric appearance. Like the pillars, it has no emissive
			// portrait and no meta categories.
			CardInfo ExpertMoonlord = CardManager.New("Terra", "ExpertMoonlord", "Moon Lord", 2, 150, "The tyrant behind the moon, now fully awake. It will not fall as easily this time.").SetCost(0, 0, 0).AddAbilities((Ability)105, (Ability)23).AddTribes(Normal_Tribe).AddTraits((Trait)16, (Trait)12).AddSpecialAbilities((SpecialTriggeredAbility)15).AddAppearances((CardAppearanceBehaviour.Appearance)11).SetPortrait(Tools.LoadTexture("ExpertMoonlord"));
			CardManager.Add("Terra", ExpertMoonlord);
		}
		public void AddMasterMoonLord()
		{
			// Master Moon Lord matches the expert chain except for attack 3, health 200, its
			// description and its portrait.
			CardInfo MasterMoonlord = CardManager.New("Terra", "MasterMoonlord", "Moon Lord", 3, 200, "The tyrant behind the moon at the height of its power. Only a master may hope to stop it.").SetCost(0, 0, 0).AddAbilities((Ability)105, (Ability)23).AddTribes(Normal_Tribe).AddTraits((Trait)16, (Trait)12).AddSpecialAbilities((SpecialTriggeredAbility)15).AddAppearances((CardAppearanceBehaviour.Appearance)11).SetPortrait(Tools.LoadTexture("MasterMoonlord"));
			CardManager.Add("Terra", MasterMoonlord);
		}
	}
}
