/*
 * Builds a card-game mod. BepInEx calls Awake, which loads two embedded asset bundles and then
 * registers, in dependency order, tribes, sigils, cards, starter decks, boss opponents with their
 * battle sequencers, a custom map node, an ascension challenge, three regions and their encounter
 * blueprints, and finally applies the assembly's Harmony patches. The order matters: cards read
 * tribe and ability ids from static fields that earlier calls fill in, and decks, regions and
 * blueprints look cards up by their "Terra_" names. The nested opponent and sequencer classes
 * share this class's statics (the phase blueprints and the bundle assets) and run their boss
 * fights as coroutines. Losing a life calls StartNewPhaseSequence, which swaps in a new blueprint
 * or spawns scripted cards, and the corruption and crimson sequencers add a sigil to the player's
 * cards at each turn end.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;
using HarmonyLib;
using UnityEngine;
using BepInEx;
using BepInEx.Logging;
using BepInEx.Bootstrap;
using DiskCardGame;
using InscryptionAPI.Ascension;
using InscryptionAPI.Card;
using InscryptionAPI.Guid;
using InscryptionAPI.Encounters;
using InscryptionAPI.Nodes;
using InscryptionAPI.Regions;
using Infiniscryption.PackManagement;

namespace Terrariascryption
{
	[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("zorro.inscryption.infiniscryption.packmanager", BepInDependency.DependencyFlags.HardDependency)]
    public partial class Plugin : BaseUnityPlugin
	{
		/// <summary>
		/// Every manager call below uses this guid as the owner id, Harmony uses it as the patch
		/// id, and the region and node names include it, so changing it changes the ids of
		/// everything registered here.
		/// </summary>
		public const string PluginGuid = "Talbelia.Inscryption.Terrariascryption";
		public const string PluginName = "Terrariascryption";
		public const string PluginVersion = "0.0.1";

		/// <summary>
		/// Resolved when this class's static fields are first initialised. GuidManager maps the
		/// other mod's guid and the name "SideDeck" to a CardMetaCategory value, so the value is
		/// the same one that mod uses.
		/// </summary>
		public static readonly CardMetaCategory SIDE_DECK_CATEGORY = GuidManager.GetEnumValue<CardMetaCategory>("zorro.inscryption.infiniscryption.sidedecks", "SideDeck");

		public static string staticpath;
		public static string Directory;
		public static List<Sprite> art_sprites;
		
		// For debug purposes
		internal static ManualLogSource Log;
		public static bool DidReduceDamage = false;
		/// <summary>
		/// Filled in the middle of Awake by the three inline AbilityManager.New calls. AddMoonLord
		/// and the two eye cards read them later in Awake; read any earlier, they would still hold
		/// the enum's default value.
		/// </summary>
		public static Ability middleStrikeAbility;
		public static Ability rightStrikeAbility;
		public static Ability leftStrikeAbility;
		/// <summary>
		/// Both are read from resources embedded in the assembly at the start of Awake. Despite the
		/// name, MoonlordBundle supplies all the music, the animated portrait, the laser material
		/// and every pillar and particle prefab.
		/// </summary>
		public static AssetBundle MoonlordBundle;
		public static AssetBundle MoonlordTotemBundle;
		public static GameObject MoonlordAnimatedPortrait;
		/// <summary>
		/// Created when the class loads, so Awake can append to them at once. The loop and sound
		/// names that the boss coroutines pass to AudioController ("WallOfFlesh", "MoonPillars",
		/// "MoonLord", "MoonLordSpawn") are the asset names of the clips stored here.
		/// </summary>
		public static List<AudioClip> addedSfx = new List<AudioClip>();
		public static List<AudioClip> addedLoops = new List<AudioClip>();
		/// <summary>
		/// Set by AddBossStuff. AddFinalRegion copies both into the region's boss list and boss
		/// node, so AddBossStuff has to run before it.
		/// </summary>
		public static string MoonLordBattleSequencer;
		public static Opponent.Type MoonLordBoss;
		public static Material MoonlordLaser;
		/// <summary>
		/// Prefabs loaded in Awake. ExpertMoonLordBossOpponent.IntroSequence instantiates the four
		/// pillars and the moon particle under a new "Pillar Parent", and Start2ndPhase later finds
		/// the pillar instances by their "(Clone)" names to destroy them.
		/// </summary>
		public static GameObject NebulaPillar;
		public static GameObject NebulaParticle;
		public static GameObject SolarPillar;
		public static GameObject SolarParticle;
		public static GameObject StardustPillar;
		public static GameObject StardustParticle;
		public static GameObject VortexPillar;
		public static GameObject VortexParticle;
		public static GameObject MoonParticle;
		public static GameObject CorruptionTop;
		public static GameObject GuideAnimatedPortrait;
		
		/// <summary>
		/// Built by AddCorruptionEncounters and AddCrimsonEncounters and kept here rather than
		/// added to a region. The boss sequencers use P1 as the opening blueprint, and each
		/// opponent's StartPhase2 swaps P2 in through ReplaceBlueprint.
		/// </summary>
		public static EncounterBlueprintData CorruptionBossP1;
		public static EncounterBlueprintData CorruptionBossP2;
		public static EncounterBlueprintData CrimsonBossP1;
		public static EncounterBlueprintData CrimsonBossP2;
		/// <summary>
		/// ExpertFinalChallenge receives the challenge type that AddFinalChallenge registers.
		/// </summary>
		public static AscensionChallenge MasterFinalChallenge;
		public static AscensionChallenge ExpertFinalChallenge;
		public static AscensionChallenge FinalChallenge;
		/// <summary>
		/// AddFinalRegion builds ExpertFinalRegion and only stores it. CrimsonRegion and
		/// CorruptionRegion are built the same way and are also handed to RegionManager. The
		/// encounter methods then add their blueprints to the region objects kept here.
		/// </summary>
		public static RegionData ExpertFinalRegion;
		public static RegionData CrimsonRegion;
		public static RegionData CorruptionRegion;
		/// <summary>
		/// Both are set by AddMartianStuff from the ids that SpecialSequenceManager and
		/// OpponentManager return.
		/// </summary>
		public static string MartianSequencer;
        public Opponent.Type MartianBoss;
        public static NewNodeManager.FullNode martianNode;
		/// <summary>
		/// Assigned by the Add...Tribe methods at the start of Awake. Every card, region and
		/// blueprint built afterwards reads these fields, so those seven calls must stay ahead of
		/// any card registration.
		/// </summary>
		public static Tribe Normal_Tribe;
		public static Tribe Corruption_Tribe;
		public static Tribe Crimson_Tribe;
		public static Tribe Hallowed_Tribe;
		public static Tribe Hell_Tribe;
		public static Tribe Ice_Tribe;
		public static Tribe Jungle_Tribe;

		/// <summary>
		/// BepInEx calls this once when the plugin loads. The steps run in this order: asset
		/// bundles, logger, tribes, dialogue setup, sigils, cards, decks, bosses and the martian
		/// node, challenge, regions, encounters, and Harmony patches last. Each group depends on
		/// ids or card names that the groups before it create.
		/// </summary>
		public void Awake()
		{
			// The asset bundle is read from a resource embedded in this assembly. Its stream stays
			// open, as the bundle reads every asset from it when the asset is loaded.
			Stream bundleStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Terrariascryption.Resources.terrariascryption");
			{
				// The bundle is opened from the stream read above. Each LoadAsset call looks the
				// asset up by name, and an unknown name gives null rather than an exception, so a
				// renamed asset only shows up later where the clip is used.
				MoonlordBundle = AssetBundle.LoadFromStream(bundleStream);
				AudioClip moonLord = MoonlordBundle.LoadAsset<AudioClip>("MoonLord");
				AudioClip moonPillars = MoonlordBundle.LoadAsset<AudioClip>("MoonPillars");
				AudioClip wallOfFlesh = MoonlordBundle.LoadAsset<AudioClip>("WallOfFlesh");
				AudioClip worldEater = MoonlordBundle.LoadAsset<AudioClip>("WorldEater");
				AudioClip empressOfLight = MoonlordBundle.LoadAsset<AudioClip>("EmpressOfLight");
				AudioClip meatBrain = MoonlordBundle.LoadAsset<AudioClip>("MeatBrain");
				AudioClip moonLordSpawn = MoonlordBundle.LoadAsset<AudioClip>("MoonLordSpawn");
				AudioClip moonLordDeath = MoonlordBundle.LoadAsset<AudioClip>("MoonLordDeath");
				AudioClip moonLordIdle1 = MoonlordBundle.LoadAsset<AudioClip>("MoonLordIdle1");
				// The first six clips become loops (boss and region music) and the last three become
				// one-shot sounds. The loop and sound calls later in this file refer to them by
				// these asset names, for example "WorldEater", "MeatBrain" and "MoonLordSpawn".
				addedLoops.Add(moonLord);
				addedLoops.Add(moonPillars);
				addedLoops.Add(wallOfFlesh);
				addedLoops.Add(worldEater);
				addedLoops.Add(empressOfLight);
				addedLoops.Add(meatBrain);
				addedSfx.Add(moonLordSpawn);
				addedSfx.Add(moonLordDeath);
				addedSfx.Add(moonLordIdle1);
			}
			// The second embedded bundle is opened the same way. No asset is read from it in this
			// method; the handle is kept in MoonlordTotemBundle.
			Stream totemStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Terrariascryption.Resources.terrariatotems");
			{
				MoonlordTotemBundle = AssetBundle.LoadFromStream(totemStream);
			}
            // The prefab asset itself is changed here, not an instance, so every later copy,
            // including the Moon Lord card's animated portrait, carries these settings. The
            // scale's z of 0 flattens its depth. The "Anim" child is raised by 0.16; if the prefab
            // had no child with that name, Find would return null and the next access would throw.
            MoonlordAnimatedPortrait = MoonlordBundle.LoadAsset<GameObject>("NewMoonlordAnimatedPortrait");
            MoonlordAnimatedPortrait.transform.localScale = new Vector3(0.4f, 0.25f, 0f);
            MoonlordAnimatedPortrait.transform.Find("Anim").localPosition = new Vector3(0f, 0.16f, 0f);
            // The true argument includes inactive children, so every transform in the prefab goes
            // to the "CardOffscreen" layer. A child left out would keep its prefab layer.
            MoonlordAnimatedPortrait.GetComponentsInChildren<Transform>(true).ToList().ForEach(x => x.gameObject.layer = LayerMask.NameToLayer("CardOffscreen"));
            MoonlordLaser = MoonlordBundle.LoadAsset<Material>("WhiteLaser");
            NebulaPillar = MoonlordBundle.LoadAsset<GameObject>("NebulaPillar");
            NebulaParticle = MoonlordBundle.LoadAsset<GameObject>("NebulaParticles");
            SolarPillar = MoonlordBundle.LoadAsset<GameObject>("SolarPillar");
            SolarParticle = MoonlordBundle.LoadAsset<GameObject>("SolarParticles");
            StardustPillar = MoonlordBundle.LoadAsset<GameObject>("StardustPillar");
            StardustParticle = MoonlordBundle.LoadAsset<GameObject>("StardustParticle");
            VortexPillar = MoonlordBundle.LoadAsset<GameObject>("VortexPillar");
            VortexParticle = MoonlordBundle.LoadAsset<GameObject>("VortexParticle");
            MoonParticle = MoonlordBundle.LoadAsset<GameObject>("MoonlordParticle");
			// Log is assigned only here, after the bundle loading, so nothing above this line can
			// log through Plugin.Log yet.
			Log = base.Logger;
			// Tribes come first because every card and encounter below tags itself with one of
			// these tribe ids.
			AddNormalTribe();
			AddCorruptionTribe();
			AddCrimsonTribe();
			AddHallowedTribe();
			AddIceTribe();
			AddHellTribe();
			AddJungleTribe();
			// These setups must run before AddTalkingGuide and AddTalkingDryad, which copy
			// TalkingGuide.Face and TalkingDryad.Face into the cards' animated portraits.
			TalkingGuide.Init();
			TalkingDryad.Init();
			AddForcedEmission();
			Hivemind.AddSpecialStatIcons();
            // Every sigil is registered before any card, because cards attach sigils by the ids
            // these methods store in each behaviour class's static "ability" field.
            AddKingSlimeAbility();
            AddDashAbility();
            AddPhaseAbility();
            AcidAbility.Init();
            AddAcidAbility();
            AddAcidShooterAbility();
            AddAcidProtectAbility();
            IchorSigil.Init();
            AddIchorAbility();
			AddIchorShooterAbility();
			AddIchorProtectAbility();
			AddWallAbility();
			AddLunarSpellAbility();
			AddLavaborne();
			AddLeapAbility();
			AddHookedAbility();
			AddRandomRareAbility();
            // The strike sigils are registered inline with the plain AbilityBehaviour type, so
            // they have no behaviour class of their own. Unlike the other sigils they get only the
            // Part1Modular category, no power level and no pixel icon.
            AbilityInfo middleStrike = AbilityManager.New(PluginGuid, "Middle Strike", "[creature] will attack only cards in the two middle slots. If a targeted slot is empty, the damage will be redirected to the opponent.", typeof(AbilityBehaviour), Tools.LoadTexture("MiddleAttackSigil"));
            middleStrike.AddMetaCategories(new AbilityMetaCategory[]
            {
				DiskCardGame.AbilityMetaCategory.Part1Modular
            });
            // Marked passive, like the other two strike sigils.
            middleStrike.passive = true;
            // AddMoonLord attaches this id to the Moon Lord card.
            Plugin.middleStrikeAbility = middleStrike.ability;
			// Right and left strike use the same "AttackSidesSigil" texture, so their icons look
			// the same. The two eye cards attach them.
			AbilityInfo rightStrike = AbilityManager.New(PluginGuid, "Right Strike", "[creature] will attack only cards in the slot to its right. If a targeted slot is empty, the damage will be redirected to the opponent.", typeof(AbilityBehaviour), Tools.LoadTexture("AttackSidesSigil"));
            rightStrike.AddMetaCategories(new AbilityMetaCategory[]
            {
                DiskCardGame.AbilityMetaCategory.Part1Modular
            });
            rightStrike.passive = true;
            Plugin.rightStrikeAbility = rightStrike.ability;
			AbilityInfo leftStrike = AbilityManager.New(PluginGuid, "Left Strike", "[creature] will attack only cards in the slot to its left. If a targeted slot is empty, the damage will be redirected to the opponent.", typeof(AbilityBehaviour), Tools.LoadTexture("AttackSidesSigil"));
            leftStrike.AddMetaCategories(new AbilityMetaCategory[]
            {
				AbilityMetaCategory.Part1Modular
            });
            leftStrike.passive = true;
            Plugin.leftStrikeAbility = leftStrike.ability;
			// Terrain cards come first among the cards. The regions built near the end of Awake
			// fetch "Terra_DeadTree" and the two boulders by name.
			AddTerrain();
			AddTownSlimes();
			AddBlueSlime();
			AddRedSlime();
			AddPurpleSlime();
			AddMimic();
			AddIceSpikeSlime();
			AddIceSlime();
			AddKingSlime();
			AddEyeServant();
			AddEyeOfCthulu2();
			AddEyeOfCthulu();
			AddSkeleton();
			AddSkeletonKnife();
			AddDevourer();
			AddEaterOfSouls();
			AddCorruptor();
			AddCorruptSlime();
			AddSlimer();
			// The four stages are added last stage first. Stage 2 names "Terra_WorldEater3" and
			// stage 3 names "Terra_WorldEater4" in their CustomPhaseCard property, so each card a
			// stage points to is already registered when the pointing stage is added.
			AddEaterOfWorlds4();
			AddEaterOfWorlds3();
			AddEaterOfWorlds2();
			AddEaterOfWorlds();
			AddCrimera();
			AddHerpling();
			AddBloodCrawler();
			AddBloodMummy();
			AddFaceMonster();
			AddIchorSticker();
			AddWallOfFlesh();
			AddDemon();
			AddSkeletonSnake();
			AddDeerclops();
			AddTalkingGuide();
			AddTalkingDryad();
			AddLunaticCultistFire();
			AddLunaticCultistBolt();
			AddLunaticCultistIce();
			AddLunaticCultist();
			AddLunaticCultistEvil();
			AddPixie();
			AddUnicorn();
			AddEmpressOfLight();
			AddAngryTrapper();
			AddSnatcher();
			AddGiantTortoise();
			AddHornet();
			AddPlanterasHooks();
			AddPlantera();
			AddPillarNebula();
			AddPillarSolar();
			AddPillarStardust();
			AddPillarVortex();
			// The Moon Lord card and both eyes are registered here, well after the strike sigil
			// ids they carry were stored.
			AddMoonLord();
			AddMoonlordsEyeLeft();
			AddMoonlordsEyeRight();
			AddExpertMoonLord();
			AddMasterMoonLord();
			// Decks list cards by their "Terra_" names, so they come after all card registration.
			AddNormalDeck();
			AddSlimeDeck();
			AddSkellyDeck();
			AddCrimsonDeck();
			AddTownSlimeDeck();
			// AddBossStuff has to run before AddFinalRegion, which reads MoonLordBoss and
			// MoonLordBattleSequencer.
			AddBossStuff();
			AddMartianStuff();
			AddFinalChallenge();
			AddFinalRegion();
			// Each region is created before its encounters, because AddCorruptionEncounters and
			// AddCrimsonEncounters call AddEncounters on the region fields. Building a region also
			// reads the boss opponent's FullOpponent, which runs that opponent's and its
			// sequencer's static registration.
			AddCorruptionRegion();
			AddCorruptionEncounters();
			AddCrimsonRegion();
			AddCrimsonEncounters();
			base.Logger.LogInfo($"Loaded Terrariascryption!");
			// PatchAll applies every Harmony-attributed patch class in this assembly. Running it
			// last means no patch is active until all the ids above exist.
			new Harmony(PluginGuid).PatchAll();
		}
		/// <summary>
		/// Unity calls Start after Awake. The check only calls CreatePack when the pack manager is
		/// among the plugins the chainloader has loaded.
		/// </summary>
		public void Start()
		{
			if (Chainloader.PluginInfos.ContainsKey("zorro.inscryption.infiniscryption.packmanager"))
				CreatePack();
		}
		/// <summary>
		/// CardManager.New with the "Terra" prefix produces names of the form "Terra_" plus the
		/// card name, which is why decks, regions and blueprints spell them this way. Each deck
		/// here lists three names.
		/// </summary>
		public void AddNormalDeck()
		{
			StarterDeckManager.New(PluginGuid, "NormalDeck", Tools.LoadTexture("NormalDeck"), new string[]
			{
				"Terra_GuideTalk",
				"Terra_DryadTalk",
				"Terra_Snatcher",
			});
		}
		public void AddSlimeDeck()
		{
			StarterDeckManager.New(PluginGuid, "SlimeDeck", Tools.LoadTexture("SlimeDeck"), new string[]
			{
				"Terra_BlueSlime",
				"Terra_RedSlime",
				"Terra_PurpleSlime",
			});
		}
		/// <summary>
		/// "Terra_Skelly" appears twice in this deck's list.
		/// </summary>
		public void AddSkellyDeck()
		{
			StarterDeckManager.New(PluginGuid, "SkellyDeck", Tools.LoadTexture("SkellyDeck"), new string[]
			{
				"Terra_Skelly",
				"Terra_Skelly",
				"Terra_KnifeSkelly",
			});
		}
		public void AddCrimsonDeck()
		{
			StarterDeckManager.New(PluginGuid, "CrimsonDeck", Tools.LoadTexture("CrimsonDeck"), new string[]
			{
				"Terra_FaceMonster",
				"Terra_IchorSticker",
				"Terra_BloodCrawler",
			});
		}
		public void AddTownSlimeDeck()
		{
			StarterDeckManager.New(PluginGuid, "TownSlimeDeck", Tools.LoadTexture("CrimsonDeck"), new string[]
			{
				"Terra_SquireSlime",
				"Terra_NerdySlime",
				"Terra_DivaSlime",
			});
		}
		/// <summary>
		/// "Terra" is the prefix every card in this class is registered under, so this pack info
		/// covers those cards. Valid for LeshyPack makes the pack selectable in that mode.
		/// </summary>
		public static void CreatePack()
		{
			PackInfo packInfo = PackManager.GetPackInfo("Terra");
			packInfo.Title = "Terrascryption";
			packInfo.SetTexture(Tools.LoadTexture("Terra_Pack"));
			packInfo.Description = "This card pack contains a bunch of awesome Terraria themed Cards!";
			packInfo.ValidFor.Add(PackInfo.PackMetacategory.LeshyPack);
		}

		/// <summary>
		/// Registers the ForceEmission appearance behaviour under this plugin's guid.
		/// </summary>
		public void AddForcedEmission() 
		{
			CardAppearanceBehaviourManager.Add(PluginGuid, "ForceEmission", typeof(ForceEmission));
		}

		/// <summary>
		/// The sigil methods from here to AddRandomRareAbility follow one pattern. Each creates the
		/// ability with a description and icon, sets a pixel icon, sets a power level, replaces the
		/// category list with Part1Modular and Part1Rulebook, and stores the returned id in the
		/// behaviour class's static "ability" field. That stored id is what cards and the behaviour
		/// class use.
		/// </summary>
		public void AddKingSlimeAbility()
		{
			AbilityInfo kingSlimeAbility = AbilityManager.New(PluginGuid, "Engulfer", "At the end of the owner's turn, [creature] will move in the direction inscribed on the sigil. Creatures in the way will be engulfed.", typeof(KingSlimeAbility), Tools.LoadTexture("KingSlimeSigil"));
			kingSlimeAbility.SetPixelAbilityIcon(Tools.LoadTexture("KingSlimeSigilPixel"));
			// Engulfer, Dasher, Wall Creator and Lunar Spells get power level 3. The other sigils
			// in this group get 1.
			kingSlimeAbility.powerLevel = 3;
			kingSlimeAbility.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			// Stacking is off and the opponent may carry this sigil.
			kingSlimeAbility.canStack = false;
			kingSlimeAbility.opponentUsable = true;
			KingSlimeAbility.ability = kingSlimeAbility.ability;
		}
		public void AddDashAbility()
		{
			// The Eye of Cthulu card pairs this sigil with a numbered ability.
			AbilityInfo DashSigilAbility = AbilityManager.New(PluginGuid, "Dasher", "At the end of the owner's turn, [creature] will Dash in the direction inscribed on the sigil, Attacking whoever stands infront of it.", typeof(DashAbility), Tools.LoadTexture("DashSigil"));
			DashSigilAbility.SetPixelAbilityIcon(Tools.LoadTexture("DashSigilPixel"));
			DashSigilAbility.powerLevel = 3;
			DashSigilAbility.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			DashSigilAbility.canStack = false;
			DashSigilAbility.opponentUsable = true;
			DashAbility.ability = DashSigilAbility.ability;
		}
		public void AddPhaseAbility()
		{
			// The Eater of Worlds stages carry this sigil together with a "CustomPhaseCard"
			// property that names the card the stage turns into.
			AbilityInfo PhaseSigilAbility = AbilityManager.New(PluginGuid, "Phase Switcher", "Upon Death, [creature] will reach its next Phase.", typeof(PhaseAbility), Tools.LoadTexture("PhaseSigil"));
			PhaseSigilAbility.SetPixelAbilityIcon(Tools.LoadTexture("PhaseSigilPixel"));
			PhaseSigilAbility.powerLevel = 1;
			PhaseSigilAbility.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			PhaseSigilAbility.canStack = false;
			PhaseSigilAbility.opponentUsable = true;
			PhaseAbility.ability = PhaseSigilAbility.ability;
		}
		public void AddAcidAbility()
		{
			// CorruptionBossOpponent.StartNewPhaseSequence and
			// CorruptionBossBattleSequencer.OnTurnEnd add this sigil to the player's cards as a
			// card mod.
			AbilityInfo acidSigil = AbilityManager.New(PluginGuid, "Cursed Flames", "[creature] gets harmed by Acids every turn.", typeof(AcidAbility), Tools.LoadTexture("AcidicSigil"));
			acidSigil.SetPixelAbilityIcon(Tools.LoadTexture("AcidicSigilPixel"));
			acidSigil.powerLevel = 1;
			acidSigil.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			acidSigil.canStack = false;
			acidSigil.opponentUsable = true;
			AcidAbility.ability = acidSigil.ability;
		}

		public void AddAcidShooterAbility()
		{
			// World Eater stages 3 and 4 carry this sigil.
			AbilityInfo acidShooterSigil = AbilityManager.New(PluginGuid, "Cursed Flamethrower", "[creature] discharges cursed flames to harm the opposing creature over time.", typeof(AcidShooterAbility), Tools.LoadTexture("AcidShooterSigil"));
			acidShooterSigil.SetPixelAbilityIcon(Tools.LoadTexture("AcidShooterSigilPixel"));
			acidShooterSigil.powerLevel = 1;
			acidShooterSigil.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			acidShooterSigil.canStack = false;
			acidShooterSigil.opponentUsable = true;
			AcidShooterAbility.ability = acidShooterSigil.ability;
		}

		public void AddAcidProtectAbility()
		{
			AbilityInfo acidProtectSigil = AbilityManager.New(PluginGuid, "Flame Protected", "[creature] can not be damaged by cursed flames.", typeof(ProtectAcid), Tools.LoadTexture("AcidicProofSigil"));
			acidProtectSigil.SetPixelAbilityIcon(Tools.LoadTexture("AcidicProofSigilPixel"));
			acidProtectSigil.powerLevel = 1;
			acidProtectSigil.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			acidProtectSigil.canStack = false;
			acidProtectSigil.opponentUsable = true;
			ProtectAcid.ability = acidProtectSigil.ability;
		}
		public void AddIchorAbility()
		{
			// The crimson boss and its sequencer add this sigil to the player's cards in the same
			// way the corruption boss adds Cursed Flames.
			AbilityInfo ichorSigil = AbilityManager.New(PluginGuid, "Ichor", "[creature] gets damaged for the damage * 2.", typeof(IchorSigil), Tools.LoadTexture("IchorSigil"));
			ichorSigil.SetPixelAbilityIcon(Tools.LoadTexture("IchorSigilPixel"));
			ichorSigil.powerLevel = 1;
			ichorSigil.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			ichorSigil.canStack = false;
			ichorSigil.opponentUsable = true;
			IchorSigil.ability = ichorSigil.ability;
		}
		public void AddIchorShooterAbility()
		{
			AbilityInfo ichorShooterSigil = AbilityManager.New(PluginGuid, "Ichor Discharging", "[creature] discharges Ichor to lower the opposing creatures defenses.", typeof(IchorShooterAbility), Tools.LoadTexture("IchorShooterSigil"));
			ichorShooterSigil.SetPixelAbilityIcon(Tools.LoadTexture("IchorShooterSigilPixel"));
			ichorShooterSigil.powerLevel = 1;
			ichorShooterSigil.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			ichorShooterSigil.canStack = false;
			ichorShooterSigil.opponentUsable = true;
			IchorShooterAbility.ability = ichorShooterSigil.ability;
		}

		public void AddIchorProtectAbility()
		{
			AbilityInfo ichorProtectSigil = AbilityManager.New(PluginGuid, "Ichor Protected", "[creatures]s defense can not be lowered by ichor.", typeof(ProtectIchor), Tools.LoadTexture("IchorProofSigil"));
			ichorProtectSigil.SetPixelAbilityIcon(Tools.LoadTexture("IchorProofSigilPixel"));
			ichorProtectSigil.powerLevel = 1;
			ichorProtectSigil.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			ichorProtectSigil.canStack = false;
			ichorProtectSigil.opponentUsable = true;
			ProtectIchor.ability = ichorProtectSigil.ability;
		}
		public void AddWallAbility()
		{
			AbilityInfo wallCreatorSigil = AbilityManager.New(PluginGuid, "Wall Creator", "[creature] will create a Wall on [creature]s Side.", typeof(WallAbility), Tools.LoadTexture("CreateWallSigil"));
			wallCreatorSigil.SetPixelAbilityIcon(Tools.LoadTexture("CreateWallSigilPixel"));
			wallCreatorSigil.powerLevel = 3;
			wallCreatorSigil.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			wallCreatorSigil.canStack = false;
			wallCreatorSigil.opponentUsable = true;
			WallAbility.ability = wallCreatorSigil.ability;
		}

		public void AddLavaborne()
		{
			// Same pattern as the sigils above. This one writes the guid with its class name; the
			// value is the same constant.
			AbilityInfo ability = AbilityManager.New(Plugin.PluginGuid, "Lavaborne", "[creature] will hide underneath Lava. Any card willing to attack will be damaged by the Lava", typeof(LavaSubmerge), Tools.LoadTexture("Lavaborne"));
            ability.SetPixelAbilityIcon(Tools.LoadTexture("Lavaborne_pixel"));
            ability.canStack = false;
            ability.powerLevel = 1;
            ability.opponentUsable = true;
            ability.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular,
                AbilityMetaCategory.Part1Rulebook
            };
            LavaSubmerge.ability = ability.ability;
        }

		public void AddLunarSpellAbility()
		{
			// The Lunatic Cultist card carries this sigil, and the Moon Lord intro places that
			// card in the first opponent slot.
			AbilityInfo LunarSigilAbility = AbilityManager.New(PluginGuid, "Lunar Spells", "[creature] will create Spells as it strafes.", typeof(LunarSpell), Tools.LoadTexture("LunaticSigil"));
			LunarSigilAbility.SetPixelAbilityIcon(Tools.LoadTexture("LunaticSigilPixel"));
			LunarSigilAbility.powerLevel = 3;
			LunarSigilAbility.metaCategories = new List<AbilityMetaCategory>
			{	
				AbilityMetaCategory.Part1Modular,
				AbilityMetaCategory.Part1Rulebook
			};
			LunarSigilAbility.canStack = false;
			LunarSigilAbility.opponentUsable = true;
			LunarSpell.ability = LunarSigilAbility.ability;
		}

		public void AddLeapAbility()
		{
            // activated makes this a sigil the player triggers, and opponentUsable false keeps it
            // off opponent cards. The bone cost in the text is shown to the player and is not set
            // by this method. The Dryad card carries it.
            AbilityInfo LeapSigilAbility = AbilityManager.New(PluginGuid, "Leap", "Pay 2 Bones to choose an empty slot to move [creature] into and deal 1 damage to the opposing slot.", typeof(Leap), Tools.LoadTexture("LeapSigil"));
            LeapSigilAbility.SetPixelAbilityIcon(Tools.LoadTexture("LeapSigilPixel"));
            LeapSigilAbility.powerLevel = 1;
            LeapSigilAbility.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular,
                AbilityMetaCategory.Part1Rulebook
            };
            LeapSigilAbility.canStack = false;
            LeapSigilAbility.opponentUsable = false;
			LeapSigilAbility.activated = true;
            Leap.ability = LeapSigilAbility.ability;
		}

		public void AddHookedAbility()
		{
			// Two linked sigils are registered here. Plantera carries Hooked, and its two hook
			// cards, named in its CustomHookCardL and CustomHookCardR properties, carry Hook.
			// Neither sigil may appear on opponent cards.
			AbilityInfo hookedSigil = AbilityManager.New(PluginGuid, "Hooked", "[creature] will summon Hooks on either side of it.", typeof(Hooked), Tools.LoadTexture("HookedSigil"));
			hookedSigil.SetPixelAbilityIcon(Tools.LoadTexture("HookedSigilPixel"));
			hookedSigil.powerLevel = 1;
			hookedSigil.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular,
                AbilityMetaCategory.Part1Rulebook
            };
			hookedSigil.canStack = false;
			hookedSigil.opponentUsable = false;
			Hooked.ability = hookedSigil.ability;
			// Hook's description makes its attack depend on a neighbouring card with the Hooked
			// sigil.
			AbilityInfo hookSigil = AbilityManager.New(PluginGuid, "Hook", "if [creature] is not surrounded by a card bearing the Hooked Sigil it will loose all attack.", typeof(Hook), Tools.LoadTexture("HookSigil"));
			hookSigil.SetPixelAbilityIcon(Tools.LoadTexture("HookSigilPixel"));
			hookSigil.powerLevel = 1;
			hookSigil.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular,
                AbilityMetaCategory.Part1Rulebook
            };
			hookSigil.canStack = false;
			hookSigil.opponentUsable = false;
			Hook.ability = hookSigil.ability;
		}

		public void AddRandomRareAbility()
		{
			// The Chest and Mimic cards carry this sigil.
			AbilityInfo RandomRareAbility = AbilityManager.New(PluginGuid, "Chest", "[creature] will spit out a randomly chosen Rare Card upon being placed.", typeof(RandomRare), Tools.LoadTexture("ChestSigil"));
			RandomRareAbility.SetPixelAbilityIcon(Tools.LoadTexture("ChestSigilPixel"));
			RandomRareAbility.powerLevel = 1;
			RandomRareAbility.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Modular,
                AbilityMetaCategory.Part1Rulebook
            };
			RandomRareAbility.canStack = false;
			RandomRareAbility.opponentUsable = false;
			RandomRare.ability = RandomRareAbility.ability;
		}

// Terrain Cards
		public void AddTerrain()
		{
			// CardManager.New takes the prefix, internal name, display name, attack, health and
			// description. The card is configured and then added under "Terra". The two boulders
			// share the display name "Boulder" and are told apart only by their internal names,
			// which the region terrain lists use.
			CardInfo DeadTree = CardManager.New("Terra", "DeadTree", "Dead Tree", 0, 6, "Tree but ded.").SetPortrait(Tools.LoadTexture("DeadTree")).AddAbilities(new Ability[] {(Ability)23 }).SetTerrain();
			CardManager.Add("Terra", DeadTree);
			CardInfo CrimsonBoulder = CardManager.New("Terra", "CrimsonBoulder", "Boulder", 0, 5, "Tree but ded.").SetPortrait(Tools.LoadTexture("CrimsonBoulder")).AddAbilities(new Ability[] {(Ability)105, (Ability)15}).SetTerrain(); 
			CardManager.Add("Terra", CrimsonBoulder);
			CardInfo CorruptionBoulder = CardManager.New("Terra", "CorruptionBoulder", "Boulder", 0, 5, "Tree but ded.").SetPortrait(Tools.LoadTexture("CorruptionBoulder")).AddAbilities(new Ability[] {(Ability)105, (Ability)30}).SetTerrain(); 
			CardManager.Add("Terra", CorruptionBoulder);
		}

// Slime Cards
		public void AddTownSlimes()
		{
			// Each town slime is offered at choice nodes and by the trader and is marked as a
			// default Part 1 card. Portraits and emissive portraits follow the "Name" and "Name_e"
			// texture naming.
			CardInfo CoolSlime = CardManager.New("Terra", "CoolSlime", "Cool Slime", 1, 1, "Easily the coolest slime around, no question. You can tell from the backwards hat and indecipherable slang.").SetCost(1, 0, 0).AddAbilities((Ability)104).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("CoolSlime")).SetEmissivePortrait(Tools.LoadTexture("CoolSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", CoolSlime);
			CardInfo ClumsySlime = CardManager.New("Terra", "ClumsySlime", "Clumsy Slime", 1, 2, "This slime was a little confused when the other slimes started putting on hats and accessories. But it did its best.").SetCost(2, 0, 0).AddAbilities((Ability)72).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("ClumsySlime")).SetEmissivePortrait(Tools.LoadTexture("ClumsySlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", ClumsySlime);
			CardInfo Nerdy = CardManager.New("Terra", "NerdySlime", "Nerdy Slime", 1, 1, "Just a smidge cleverer than other slimes, this slime discovered how to coexist with humans. The secret: accessorizing!").SetCost(1, 0, 0).AddAbilities((Ability)53).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("NerdySlime")).SetEmissivePortrait(Tools.LoadTexture("NerdySlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Nerdy);
			CardInfo Surly = CardManager.New("Terra", "SurlySlime", "Surly Slime", 2, 1, "Irascible and insufferable, this grumpy slime is probably up to no good. Probably. Its the thought that counts really.").SetCost(1, 0, 0).AddAbilities((Ability)76).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("SurlySlime")).SetEmissivePortrait(Tools.LoadTexture("SurlySlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Surly);
			CardInfo Elder = CardManager.New("Terra", "ElderSlime", "Elder Slime", 1, 1, "Older, though not necessarily wiser, the other slimes look up to the Elder Slime. If it survived this long, it must know something!").SetCost(1, 0, 0).AddAbilities((Ability)57).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("ElderSlime")).SetEmissivePortrait(Tools.LoadTexture("ElderSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Elder);
			CardInfo Diva = CardManager.New("Terra", "DivaSlime", "Diva Slime", 1, 1, "Born of the combined energies of Shimmer and the Queen Slime, this slime is full of boundless energy and enthusiasm! And so fancy!").SetCost(1, 0, 0).AddAbilities((Ability)54).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("DivaSlime")).SetEmissivePortrait(Tools.LoadTexture("DivaSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Diva);
			CardInfo Mystic = CardManager.New("Terra", "MysticSlime", "Mystic Slime", 1, 1, "This slime knows that great witches wear impressive hats, but it only found a droopy one. Might explain the backfired polymorph!").SetCost(1, 0, 0).AddAbilities((Ability)1).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("MysticSlime")).SetEmissivePortrait(Tools.LoadTexture("MysticSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Mystic);
			// Squire is the only town slime given no ability; the empty AddAbilities call adds
			// nothing.
			CardInfo Squire = CardManager.New("Terra", "SquireSlime", "Squire Slime", 2, 2, "A hero amongst slimes, it wields the greatest arms and armor known to its kind. It doesn't actually know how to use them, but its a start.").SetCost(2, 0, 0).AddAbilities().AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("SquireSlime")).SetEmissivePortrait(Tools.LoadTexture("SquireSlime_e")).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetDefaultPart1Card();
			CardManager.Add("Terra", Squire);
		}

// Chest Cards
		public void AddMimic()
		{
			// Chest is the only card in this method placed in a card pack category (GBCPack) and
			// marked rare. The three mimics get no meta categories here, so they are reached only
			// through their names.
			CardInfo Chest = CardManager.New("Terra", "Chest", "Chest", 0, 1, "Talking to a chest doesn't cause craziness, but if the chest answers back, it may cause death! It still contains rare treasure, regardless!").SetCost(0, 0, 0).AddAbilities(RandomRare.ability).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("Chest")).SetEmissivePortrait(Tools.LoadTexture("Chest_e")).AddAppearances((CardAppearanceBehaviour.Appearance)7).AddTraits((Trait)19).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.GBCPack}).SetRare();
			CardManager.Add("Terra", Chest);
			CardInfo Mimic = CardManager.New("Terra", "Mimic", "Mimic", 2, 2, "Talking to a chest doesn't cause craziness, but if the chest answers back, it may cause death! It still contains rare treasure, regardless!").SetCost(0, 0, 0).AddAbilities(RandomRare.ability).AddTribes(Normal_Tribe).AddAppearances((CardAppearanceBehaviour.Appearance)7).AddTraits((Trait)19).SetPortrait(Tools.LoadTexture("ChestMimic")).SetEmissivePortrait(Tools.LoadTexture("ChestMimic_e"));
			CardManager.Add("Terra", Mimic);
			// The corrupted and crimson mimics are the same 3/3 card except for the tribe, the
			// portrait and the internal names "Terra_CoMimic" and "Terra_CrMimic".
			CardInfo CorruptedMimic = CardManager.New("Terra", "CoMimic", "Corrupted Mimic", 3, 3, "Mimics which fall to Corruption grow larger and more powerful as a result. They can be birthed from ordinary chests by force.").SetCost(0, 0, 0).AddAbilities((Ability)100).AddTribes(Corruption_Tribe).AddAppearances((CardAppearanceBehaviour.Appearance)7).AddTraits((Trait)19).SetPortrait(Tools.LoadTexture("CorruptionMimic")).SetEmissivePortrait(Tools.LoadTexture("CorruptionMimic_e"));
			CardManager.Add("Terra", CorruptedMimic);
			CardInfo CrimsonMimic = CardManager.New("Terra", "CrMimic", "Crimson Mimic", 3, 3, "Mimics which are enthralled by the Crimson are empowered dramatically. They can be birthed from ordinary chests by force.").SetCost(0, 0, 0).AddAbilities((Ability)100).AddTribes(Crimson_Tribe).AddAppearances((CardAppearanceBehaviour.Appearance)7).AddTraits((Trait)19).SetPortrait(Tools.LoadTexture("CrimsonMimic")).SetEmissivePortrait(Tools.LoadTexture("CrimsonMimic_e"));
			CardManager.Add("Terra", CrimsonMimic);
		}
// Eye of Cthulu Cards
		public void AddEyeServant()
		{
			CardInfo EyeServant = CardManager.New("Terra", "EyeServant", "Eye Servant", 1, 1, "A piece of Cthulhu ripped from his body centuries ago in a bloody war. It wanders the night seeking its host body... and revenge!").SetCost(1, 0, 0).AddAbilities((Ability)62).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("EyeServant")).SetPixelPortrait(Tools.LoadTexture("EyeServantPixel")).SetEmissivePortrait(Tools.LoadTexture("EyeServant_e"));
			CardManager.Add("Terra", EyeServant);
		}
		public void AddEyeOfCthulu2()
		{
			// A 3-attack, 1-health card with a cost of 3. It needs DashAbility.ability, which
			// AddDashAbility stored earlier in Awake.
			CardInfo Eye = CardManager.New("Terra", "EyeOfCthulu2", "Eye Of Cthulu", 3, 1, "A piece of Cthulhu ripped from his body centuries ago in a bloody war. It wanders the night seeking its host body... and revenge!").SetCost(3, 0, 0).AddAbilities((Ability)19, DashAbility.ability).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("EyeOfCthulu2")).SetPixelPortrait(Tools.LoadTexture("EyeOfCthulu2Pixel")).SetEmissivePortrait(Tools.LoadTexture("EyeOfCthulu2_e")).AddAppearances((CardAppearanceBehaviour.Appearance)7);
			CardManager.Add("Terra", Eye);
		}
// Lunatic Cultist Cards
		public void AddLunaticCultistFire()
		{
			// The three cultist spell cards cost nothing and share the same description. Fireball
			// and Ice Mist are 1/1; Lightning Orb is 1/2.
			CardInfo LunaticCultistFire = CardManager.New("Terra", "LunarCultistFire", "Fireball", 1, 1, "Beneath the Hallow's cleansing blanket lies a vengeful fae goddess bent on scrubbing the land of any and all impurity.").SetCost(0, 0, 0).AddAbilities((Ability)34, (Ability)35).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("LunaticCultist_Fire")).SetPixelPortrait(Tools.LoadTexture("LunaticCultist_FirePixel")); 
			CardManager.Add("Terra", LunaticCultistFire);
		}
		public void AddLunaticCultistIce()
		{
			CardInfo LunaticCultistIce = CardManager.New("Terra", "LunarCultistIce", "Ice Mist", 1, 1, "Beneath the Hallow's cleansing blanket lies a vengeful fae goddess bent on scrubbing the land of any and all impurity.").SetCost(0, 0, 0).AddAbilities((Ability)33, (Ability)35).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("LunaticCultist_Ice")).SetPixelPortrait(Tools.LoadTexture("LunaticCultist_IcePixel")); 
			CardManager.Add("Terra", LunaticCultistIce);
		}
		public void AddLunaticCultistBolt()
		{
			CardInfo LunaticCultistBolt = CardManager.New("Terra", "LunarCultistBolt", "Lightning Orb", 1, 2, "Beneath the Hallow's cleansing blanket lies a vengeful fae goddess bent on scrubbing the land of any and all impurity.").SetCost(0, 0, 0).AddAbilities((Ability)100, (Ability)35).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("LunaticCultist_Bolt")).SetPixelPortrait(Tools.LoadTexture("LunaticCultist_BoltPixel")); 
			CardManager.Add("Terra", LunaticCultistBolt);
		}
		public void AddTalkingGuide()
		{
			// GuideTalking is an instance field set when the Plugin object was constructed, so it
			// already holds a registered id when Awake reaches this method. The portrait comes
			// from TalkingGuide.Face, which TalkingGuide.Init set earlier in Awake.
			CardInfo NPC = CardManager.New("Terra", "GuideTalk", "Guide", 2, 2, "They say there is a person who will tell you how to survive in this land... oh wait. That's me.").SetCost(2, 0, 0).AddAbilities((Ability)7).AddTribes(Normal_Tribe).AddAppearances((CardAppearanceBehaviour.Appearance)5, (CardAppearanceBehaviour.Appearance)7).SetPixelPortrait(Tools.LoadTexture("GuidePixel")).AddSpecialAbilities(GuideTalking).SetRare().AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.GBCPack});
			CardManager.Add("Terra", NPC);
			NPC.animatedPortrait = TalkingGuide.Face;
			// The result goes to Unity's log rather than Plugin.Log and shows whether
			// TalkingGuide.Face was null at this point.
			Debug.Log("card has animated portrait: " + (NPC.animatedPortrait != null));
		}
		public void AddLunaticCultistEvil()
		{
			// A 1/15 card built around LunarSpell. The Moon Lord intro creates it in the first
			// opponent slot, and its death is handled by name in
			// ExpertMoonLordSpecialBattleSequencer.OnOtherCardDie.
			CardInfo LunaticCultistEvil = CardManager.New("Terra", "LunarCultistEvil", "LunaticCultist", 1, 15, "A fanatical leader hell-bent on bringing about the apocalypse by reviving the great Cthulhu through behind-the-scenes scheming.").SetCost(0, 0, 0).AddAbilities(LunarSpell.ability).AddTribes(Normal_Tribe).SetPortrait(Tools.LoadTexture("LunaticCultist")).SetPixelPortrait(Tools.LoadTexture("LunaticCultistPixel")).SetEmissivePortrait(Tools.LoadTexture("LunaticCultist_e"));
			CardManager.Add("Terra", LunaticCultistEvil);
		}
// Moonlord Cards
		public void AddMoonLord()
		{
			// A 1/100 Giant card combining Middle Strike with two numbered abilities. Its animated
			// portrait is the bundle prefab that Awake rescaled and moved to the CardOffscreen
			// layer.
			CardInfo Moonlord = CardManager.New("Terra", "Moonlord", "Moon Lord", 1, 100, "Get UwUed").SetCost(0, 0, 0).AddAbilities(middleStrikeAbility, (Ability)105, (Ability)23).AddTribes(Normal_Tribe).AddTraits(Trait.Giant, (Trait)12).AddSpecialAbilities((SpecialTriggeredAbility)15).AddAppearances((CardAppearanceBehaviour.Appearance)11);
			CardManager.Add("Terra", Moonlord);
			Moonlord.animatedPortrait = MoonlordAnimatedPortrait;
			Debug.Log("card has animated portrait: " + (Moonlord.animatedPortrait != null));
		}
		public void AddMoonlordsEyeRight()
		{
                // A 1/10 card combining a numbered ability with Right Strike. Start3rdPhase places
                // it in the player's first slot and the left eye in the player's fourth slot.
                CardInfo TrueEyeRight = CardManager.New("Terra", "MoonlordEyeRight", "True Eye", 1, 10, "A fanatical leader hell-bent on bringing about the apocalypse by reviving the great Cthulhu through behind-the-scenes scheming.").SetCost(0, 0, 0).AddAbilities((Ability)54, rightStrikeAbility).AddTribes(Normal_Tribe).AddTraits((Trait)12).AddAppearances((CardAppearanceBehaviour.Appearance)7).SetPortrait(Tools.LoadTexture("MoonLordTrueEye"));
			CardManager.Add("Terra", TrueEyeRight);
		}
		public void AddMoonlordsEyeLeft()
		{
                CardInfo TrueEyeLeft = CardManager.New("Terra", "MoonlordEyeLeft", "True Eye", 1, 10, "A fanatical leader hell-bent on bringing about the apocalypse by reviving the great Cthulhu through behind-the-scenes scheming.").SetCost(0, 0, 0).AddAbilities((Ability)54, leftStrikeAbility).AddTribes(Normal_Tribe).AddTraits((Trait)12).AddAppearances((CardAppearanceBehaviour.Appearance)7).SetPortrait(Tools.LoadTexture("MoonLordTrueEye"));
			CardManager.Add("Terra", TrueEyeLeft);
		}
// World Eater Cards
		public void AddEaterOfWorlds2()
		{
			// The World Eater chain has three stages: stage 2 (3/3, cost 2) becomes
			// Terra_WorldEater3 (2/2, cost 2), which becomes Terra_WorldEater4 (1/1, cost 1).
			// Stage 4 has no Phase Switcher, so the chain ends there.
			CardInfo NewEOW = CardManager.New("Terra", "WorldEater2", "Eater of Worlds", 3, 3, "Conceived from the bottomless malice of the Corruption, this mighty abyssal worm tunnels wildly to devour all in its path.").SetCost(2, 0, 0).AddAbilities(PhaseAbility.ability, (Ability)104).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("EaterOfWorlds")).SetEmissivePortrait(Tools.LoadTexture("EaterOfWorlds_e")).AddAppearances((CardAppearanceBehaviour.Appearance)7).SetExtendedProperty("CustomPhaseCard", "Terra_WorldEater3"); 
			CardManager.Add("Terra", NewEOW);
		}
		public void AddEaterOfWorlds3()
		{
			CardInfo NewEOW = CardManager.New("Terra", "WorldEater3", "Eater of Worlds", 2, 2, "Conceived from the bottomless malice of the Corruption, this mighty abyssal worm tunnels wildly to devour all in its path.").SetCost(2, 0, 0).AddAbilities(PhaseAbility.ability, AcidShooterAbility.ability).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("EaterOfWorlds")).SetEmissivePortrait(Tools.LoadTexture("EaterOfWorlds_e")).AddAppearances((CardAppearanceBehaviour.Appearance)7).SetExtendedProperty("CustomPhaseCard", "Terra_WorldEater4"); 
			CardManager.Add("Terra", NewEOW);
		}
		public void AddEaterOfWorlds4()
		{
			// The last stage keeps only the acid shooter sigil.
			CardInfo NewEOW = CardManager.New("Terra", "WorldEater4", "Eater of Worlds", 1, 1, "Conceived from the bottomless malice of the Corruption, this mighty abyssal worm tunnels wildly to devour all in its path.").SetCost(1, 0, 0).AddAbilities(AcidShooterAbility.ability).AddTribes(Corruption_Tribe).SetPortrait(Tools.LoadTexture("EaterOfWorlds")).SetEmissivePortrait(Tools.LoadTexture("EaterOfWorlds_e")).AddAppearances((CardAppearanceBehaviour.Appearance)7); 
			CardManager.Add("Terra", NewEOW);
		}
// Plantera Cards
		public void AddPlanterasHooks()
		{
			// Both hooks are 1/2, cost nothing and carry Hook. They are built before either is
			// added, and their internal names match the strings Plantera stores.
			CardInfo LHook = CardManager.New("Terra", "PlantHookL", "Planteras Hook", 1, 2, "Planteras Hook").SetCost(0, 0, 0).AddAbilities(Hook.ability).AddTribes(Jungle_Tribe).SetPortrait(Tools.LoadTexture("PlanteraHookL")); 
			CardInfo RHook = CardManager.New("Terra", "PlantHookR", "Planteras Hook", 1, 2, "Planteras Hook").SetCost(0, 0, 0).AddAbilities(Hook.ability).AddTribes(Jungle_Tribe).SetPortrait(Tools.LoadTexture("PlanteraHookR")); 
			CardManager.Add("Terra", LHook);
			CardManager.Add("Terra", RHook);
		}
		public void AddPlantera()
		{
			// Plantera is offered at choice nodes and by the trader. Its two extended properties
			// name the left and right hook cards, presumably for the Hooked sigil's behaviour to
			// spawn on each side.
			CardInfo PlanteraStart = CardManager.New("Terra", "Plantera", "Plantera", 2, 2, "A dormant, yet powerful floral guardian awoken by the fallout of Cthulhu's destroyed machinations. Its reach spans the entire jungle.").SetCost(2, 0, 0).AddAbilities(Hooked.ability).AddTribes(Jungle_Tribe).AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer}).SetPortrait(Tools.LoadTexture("Plantera")).SetEmissivePortrait(Tools.LoadTexture("Plantera_e")).SetExtendedProperty("CustomHookCardL", "Terra_PlantHookL").SetExtendedProperty("CustomHookCardR", "Terra_PlantHookR");
			CardManager.Add("Terra", PlanteraStart);
		}
		public void AddTalkingDryad()
		{
			// Built like the Guide: Leap as its sigil, the Jungle tribe, and a portrait taken from
			// TalkingDryad.Face after the card is added.
			CardInfo NPC = CardManager.New("Terra", "DryadTalk", "Dryad", 1, 3, "The sands of time are flowing. And well, you are not aging very gracefully.").SetCost(2, 0, 0).AddAbilities(Leap.ability).AddTribes(Jungle_Tribe).AddAppearances((CardAppearanceBehaviour.Appearance)5, (CardAppearanceBehaviour.Appearance)7).SetPixelPortrait(Tools.LoadTexture("DryadPixel")).AddSpecialAbilities(DryadTalking).SetRare().AddMetaCategories(new CardMetaCategory[]{CardMetaCategory.GBCPack});
			CardManager.Add("Terra", NPC);
			NPC.animatedPortrait = TalkingDryad.Face;
			Debug.Log("card has animated portrait: " + (NPC.animatedPortrait != null));
		}
		public void AddFinalChallenge()
		{
			// The challenge is registered with 30 points and two icons. Only its challengeType
			// enum value is kept.
			ExpertFinalChallenge = ChallengeManager.Add(PluginGuid, "Moon Awakening", "A Creature behind the Moon has awoken...", 30, Tools.LoadTexture("ascensionicon_example"), Tools.LoadTexture("ascensionicon_activated")).Challenge.challengeType;
        }
		public void AddFinalRegion()
		{
            // The region is assembled from scratch, but most visual and content fields are
            // borrowed from the first two base regions, so RegionProgression must already hold at
            // least two regions when Awake runs.
            string RegionShortName = "Moon";
            RegionData FirstRegionData = RegionProgression.Instance.regions[0];
            RegionData SecondRegionData = RegionProgression.Instance.regions[1];
            RegionData BuildRegionData = new RegionData
            {
                ambientLoopId = "",
                boardLightColor = new Color32(255, 225, 160, 255),
                cardsLightColor = new Color32(255, 225, 160, 255)

            };
            // The region's only boss is the Moon Lord opponent registered by AddBossStuff.
            BuildRegionData.dominantTribes = new List<Tribe> { Normal_Tribe };
			BuildRegionData.bosses = new List<Opponent.Type> { MoonLordBoss};
            BuildRegionData.bossPrepCondition = null;
            BuildRegionData.bossPrepEncounter = null;
            // These are plain reference assignments. The lists and assets are the base regions'
            // own objects, not copies, so changing one through this region would change the base
            // region too.
            BuildRegionData.consumableItems = FirstRegionData.consumableItems;
            BuildRegionData.dustParticlesDisabled = false;
            BuildRegionData.mapParticlesPrefabs = SecondRegionData.mapParticlesPrefabs;
            BuildRegionData.encounters = null;
            BuildRegionData.fillerScenery = SecondRegionData.fillerScenery;
            BuildRegionData.scarceScenery = FirstRegionData.scarceScenery;
            BuildRegionData.predefinedScenery = SecondRegionData.predefinedScenery;
            BuildRegionData.fogAlpha = 0f;
            BuildRegionData.fogEnabled = false;
            BuildRegionData.fogProfile = FirstRegionData.fogProfile;
            BuildRegionData.likelyCards = FirstRegionData.likelyCards;
            BuildRegionData.mapAlbedo = SecondRegionData.mapAlbedo;
            BuildRegionData.mapEmission = SecondRegionData.mapEmission;
            BuildRegionData.mapEmissionColor = SecondRegionData.mapEmissionColor;
            BuildRegionData.silenceCabinAmbience = false;
            BuildRegionData.terrainCards = FirstRegionData.terrainCards;
            // Three fixed map rows replace random node generation: one start node, four service
            // nodes, and the boss node.
            BuildRegionData.predefinedNodes = new PredefinedNodes
            {
                nodeRows = new List<List<NodeData>>
                {
                    new List<NodeData>
                    {
                        // A plain NodeData with only a position, used as the row's single entry.
                        new NodeData
                        {
                            position = new Vector2(0.5f, 0.42f),
                        }
                    },
                    new List<NodeData>
                    {
                        new CardMergeNodeData
                        {
                            // The four middle nodes sit symmetrically around x = 0.5. The outer
                            // pair (0.315 and 0.685) are each 0.185 from the centre, and the inner
                            // pair (0.435 and 0.565) are each 0.065 from it.
                            position = new Vector2(0.315f, 0.65f),
                        },
                        new GainConsumablesNodeData
                        {
                            position = new Vector2(0.435f, 0.64f)
                        },
                        new TradePeltsNodeData
                        {
                            position = new Vector2(0.565f, 0.66f)
                        },
                        new BuildTotemNodeData
                        {
                            position = new Vector2(0.685f, 0.64f)
                        }
                    },
                    new List<NodeData>
                    {
                        new BossBattleNodeData
                        {
                            // Both values come from AddBossStuff, tying the node to
                            // ExpertMoonLordSpecialBattleSequencer. The node's difficulty is fixed
                            // at 20.
                            bossType = MoonLordBoss,
                            specialBattleId = MoonLordBattleSequencer,
                            difficulty = 20,
                            position = new Vector2(0.5f, 0.86f)
                        }
                    }
                }
            };
            // Both names are built from the plugin guid and "Moon", giving
            // "Talbelia.Inscryption.Terrariascryption.Moon" for the region.
            BuildRegionData.predefinedNodes.name = "PredefinedNodes_" + PluginGuid + "." + RegionShortName;
            BuildRegionData.name = PluginGuid + "." + RegionShortName;
            // Unlike the two regions below, this one is not passed to RegionManager here; it is
            // only kept in ExpertFinalRegion.
            ExpertFinalRegion = BuildRegionData;
        }

        /// <summary>
        /// Built the same way as the final region, except for its own music loop, red lighting,
        /// tribe, boss and terrain cards. It reuses region 0's predefined nodes.
        /// </summary>
        public void AddCrimsonRegion()
        {
            string RegionShortName = "CrimsonRegion";
            RegionData FirstRegionData = RegionProgression.Instance.regions[0];
            RegionData SecondRegionData = RegionProgression.Instance.regions[1];
            // "MeatBrain" is the asset name of one of the loop clips Awake added to addedLoops.
            RegionData BuildRegionData = new RegionData
            {
                ambientLoopId = "MeatBrain",
                boardLightColor = new Color32(255, 0, 0, 255),
                cardsLightColor = new Color32(255, 0, 0, 255)

            };
            BuildRegionData.dominantTribes = new List<Tribe> { Crimson_Tribe };
            // Reading FullOpponent runs CrimsonBossOpponent's static initializer, which first
            // reads CrimsonBossBattleSequencer.FullSequencer and so registers the sequencer before
            // the opponent.
            BuildRegionData.bosses = new List<Opponent.Type> { Plugin.CrimsonBossOpponent.FullOpponent.Id };
            BuildRegionData.bossPrepCondition = null;
            BuildRegionData.bossPrepEncounter = null;
            BuildRegionData.consumableItems = FirstRegionData.consumableItems;
            BuildRegionData.dustParticlesDisabled = false;
            BuildRegionData.mapParticlesPrefabs = SecondRegionData.mapParticlesPrefabs;
            BuildRegionData.encounters = null;
            BuildRegionData.fillerScenery = SecondRegionData.fillerScenery;
            BuildRegionData.scarceScenery = FirstRegionData.scarceScenery;
            BuildRegionData.predefinedScenery = SecondRegionData.predefinedScenery;
            BuildRegionData.fogAlpha = 0f;
            BuildRegionData.fogEnabled = false;
            BuildRegionData.fogProfile = FirstRegionData.fogProfile;
            BuildRegionData.likelyCards = FirstRegionData.likelyCards;
            BuildRegionData.mapAlbedo = SecondRegionData.mapAlbedo;
            BuildRegionData.mapEmission = SecondRegionData.mapEmission;
            BuildRegionData.mapEmissionColor = SecondRegionData.mapEmissionColor;
            BuildRegionData.silenceCabinAmbience = false;
            // Looked up by name, so AddTerrain must already have registered both cards.
            BuildRegionData.terrainCards = new List<CardInfo>
            {
                CardLoader.GetCardByName("Terra_CrimsonBoulder"),
				CardLoader.GetCardByName("Terra_DeadTree")
            };
            // The same PredefinedNodes object as region 0, assigned by reference.
            BuildRegionData.predefinedNodes = FirstRegionData.predefinedNodes;
            BuildRegionData.name = PluginGuid + "." + RegionShortName;
            CrimsonRegion = BuildRegionData;
            // RegionManager.Add's second argument is the tier the region is offered in; both
            // custom regions use tier 1.
            RegionManager.Add(CrimsonRegion, 1);
        }
        public void AddCorruptionRegion()
        {
            string RegionShortName = "CorruptionRegion";
            RegionData FirstRegionData = RegionProgression.Instance.regions[0];
            RegionData SecondRegionData = RegionProgression.Instance.regions[1];
            // Same construction as the crimson region, with the "WorldEater" loop, purple light
            // and the corruption tribe, boss and boulder.
            RegionData BuildRegionData = new RegionData
            {
                ambientLoopId = "WorldEater",
                boardLightColor = new Color32(165, 0, 255, 255),
                cardsLightColor = new Color32(165, 0, 255, 255)
            };
            BuildRegionData.dominantTribes = new List<Tribe> { Corruption_Tribe };
            BuildRegionData.bosses = new List<Opponent.Type> { Plugin.CorruptionBossOpponent.FullOpponent.Id };
            BuildRegionData.bossPrepCondition = null;
            BuildRegionData.bossPrepEncounter = null;
            BuildRegionData.consumableItems = FirstRegionData.consumableItems;
            BuildRegionData.dustParticlesDisabled = false;
            BuildRegionData.mapParticlesPrefabs = SecondRegionData.mapParticlesPrefabs;
            BuildRegionData.encounters = null;
            BuildRegionData.fillerScenery = SecondRegionData.fillerScenery;
            BuildRegionData.scarceScenery = FirstRegionData.scarceScenery;
            BuildRegionData.predefinedScenery = SecondRegionData.predefinedScenery;
            BuildRegionData.fogAlpha = 0f;
            BuildRegionData.fogEnabled = false;
            BuildRegionData.fogProfile = FirstRegionData.fogProfile;
            BuildRegionData.likelyCards = FirstRegionData.likelyCards;
            BuildRegionData.mapAlbedo = SecondRegionData.mapAlbedo;
            BuildRegionData.mapEmission = SecondRegionData.mapEmission;
            BuildRegionData.mapEmissionColor = SecondRegionData.mapEmissionColor;
            BuildRegionData.silenceCabinAmbience = false;
            BuildRegionData.terrainCards = new List<CardInfo>
            {
                CardLoader.GetCardByName("Terra_CorruptionBoulder"),
                CardLoader.GetCardByName("Terra_DeadTree")
            };
            BuildRegionData.predefinedNodes = FirstRegionData.predefinedNodes;
            BuildRegionData.name = PluginGuid + "." + RegionShortName;
            CorruptionRegion = BuildRegionData;
            RegionManager.Add(CorruptionRegion, 1);
        }
		/// <summary>
		/// Turns card names into one blueprint entry. For example, bp_Create("Terra_Crimera",
		/// "Terra_BloodCrawler", 20, 0, 20) places a Crimera that the encounter builder may swap
		/// for a Blood Crawler with chance 20, at difficulties 0 through 20. Entries whose card and
		/// replacement match, or whose chance is 0, always place the named card.
		/// </summary>
		public static EncounterBlueprintData.CardBlueprint bp_Create(string name, string replacement, int replaceChance, int minDifficulty, int maxDifficulty)
        {
            return new EncounterBlueprintData.CardBlueprint
            {
                card = CardLoader.GetCardByName(name),
                replacement = CardLoader.GetCardByName(replacement),
                randomReplaceChance = replaceChance,
                minDifficulty = minDifficulty,
                maxDifficulty = maxDifficulty
            };
        }
        public void AddCrimsonEncounters() 
        {
            // Each inner list of turns is one opponent turn, and an empty list is a turn with no
            // new card. This blueprint has 8 turns: it opens with a Crimera and spreads the rest
            // across turns 3 to 6 and 8.
            EncounterBlueprintData CrimsonBiome1 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CrimsonBiome1.name = "Crimson1";
            CrimsonBiome1.regionSpecific = true;
            CrimsonBiome1.dominantTribes = new List<Tribe> {Crimson_Tribe};
            CrimsonBiome1.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_Crimera", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_BloodCrawler", 20,0,20),
                    bp_Create("Terra_FaceMonster", "Terra_BloodCrawler", 10,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_Crimera", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_BloodCrawler", "Terra_BloodCrawler", 0,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_Herpling", 40,0,20),
                    bp_Create("Terra_Crimera", "Terra_Herpling", 40,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 10,0,20)
                }
            };
            // A 9-turn variant. Its fifth turn places a Face Monster with chance 0 of becoming a
            // Slimer, so the Face Monster is fixed.
            EncounterBlueprintData CrimsonBiome2 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CrimsonBiome2.name = "Crimson2";
            CrimsonBiome2.regionSpecific = true;
            CrimsonBiome2.dominantTribes = new List<Tribe> { Crimson_Tribe };
            CrimsonBiome2.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_Crimera", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_BloodCrawler", 20,0,20), bp_Create("Terra_Crimera", "Terra_Herpling", 40,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Slimer", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_BloodCrawler", "Terra_FaceMonster", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_Herpling", 40,0,20), bp_Create("Terra_FaceMonster", "Terra_BloodCrawler", 10,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_BloodCrawler", 10,0,20), bp_Create("Terra_Crimera", "Terra_Crimera", 0,0,20)
                }
            };
            // This blueprint raises the swap chances to 50, 80 and 100. At 100 the Crimera on the
            // third turn is replaced by a Herpling whenever the chance is rolled as a percentage.
            EncounterBlueprintData CrimsonBiome3 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CrimsonBiome3.name = "Crimson3";
            CrimsonBiome3.regionSpecific = true;
            CrimsonBiome3.dominantTribes = new List<Tribe> { Crimson_Tribe };
            CrimsonBiome3.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_BloodCrawler", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_BloodCrawler", 80,0,20), bp_Create("Terra_Crimera", "Terra_Herpling", 100,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Crimera", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_BloodCrawler", "Terra_FaceMonster", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_FaceMonster", 30,0,20), bp_Create("Terra_FaceMonster", "Terra_BloodCrawler", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_FaceMonster", 10,0,20), bp_Create("Terra_FaceMonster", "Terra_Crimera", 10,0,20)
                }
            };
            // Eighteen turns. After eight mixed opening turns, the plan alternates Face Monster
            // and Herpling with a 50 chance of swapping each for the other, so a long fight keeps
            // receiving a card every turn.
            CrimsonBossP1 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CrimsonBossP1.name = "CrimsonBossP1";
            CrimsonBossP1.regionSpecific = true;
            CrimsonBossP1.dominantTribes = new List<Tribe> { Crimson_Tribe };
            CrimsonBossP1.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_BloodCrawler", 50,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_BloodCrawler", 80,0,20), bp_Create("Terra_Crimera", "Terra_Herpling", 100,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_Herpling", 30,0,20), bp_Create("Terra_FaceMonster", "Terra_BloodCrawler", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 10,0,20), bp_Create("Terra_Herpling", "Terra_Crimera", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 20,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                }
                ,
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                }
                ,
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                }
                ,
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_FaceMonster", "Terra_Herpling", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_FaceMonster", "Terra_Herpling", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                }
            };
            // The phase-two plan, with 13 turns, brings in the Slimer early and then alternates
            // Face Monster and Herpling. CrimsonBossOpponent.StartPhase2 loads it through
            // ReplaceBlueprint.
            CrimsonBossP2 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CrimsonBossP2.name = "CrimsonBossP2";
            CrimsonBossP2.regionSpecific = true;
            CrimsonBossP2.dominantTribes = new List<Tribe> { Crimson_Tribe };
            CrimsonBossP2.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_BloodCrawler", 80,0,20), bp_Create("Terra_Crimera", "Terra_Herpling", 100,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Herpling", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_Slimer", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Crimera", "Terra_Herpling", 30,0,20), bp_Create("Terra_Slimer", "Terra_BloodCrawler", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 10,0,20), bp_Create("Terra_Herpling", "Terra_Crimera", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 50,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_FaceMonster", "Terra_Herpling", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                }
                ,
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_FaceMonster", "Terra_Herpling", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_FaceMonster", "Terra_FaceMonster", 50,0,20)
                }
                ,
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_Herpling", "Terra_FaceMonster", 50,0,20)
                }
            };
            // Only the three regular blueprints go into the region's encounter pool. The two boss
            // blueprints stay in the static fields the boss classes read.
            CrimsonRegion.AddEncounters(CrimsonBiome1);
            CrimsonRegion.AddEncounters(CrimsonBiome2);
            CrimsonRegion.AddEncounters(CrimsonBiome3);
        }
        public void AddCorruptionEncounters() 
        {
            // The corruption blueprints mirror the crimson ones turn for turn, with Soul Eater,
            // Devourer, Corruptor and Slimer in place of the crimson cards.
            EncounterBlueprintData CorruptionBiome1 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CorruptionBiome1.name = "Corruption1";
            CorruptionBiome1.regionSpecific = true;
            CorruptionBiome1.dominantTribes = new List<Tribe> {Corruption_Tribe};
            CorruptionBiome1.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_SoulEater", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Corruptor", 20,0,20),
                    bp_Create("Terra_Slimer", "Terra_Corruptor", 10,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_SoulEater", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Corruptor", "Terra_Corruptor", 0,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 40,0,20),
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 40,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 10,0,20)
                }
            };
            EncounterBlueprintData CorruptionBiome2 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CorruptionBiome2.name = "Corruption2";
            CorruptionBiome2.regionSpecific = true;
            CorruptionBiome2.dominantTribes = new List<Tribe> { Corruption_Tribe };
            CorruptionBiome2.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_SoulEater", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Corruptor", 20,0,20),
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 40,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Slimer", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Corruptor", "Terra_Slimer", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 40,0,20),
                    bp_Create("Terra_Slimer", "Terra_Corruptor", 10,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Corruptor", 10,0,20),
                    bp_Create("Terra_SoulEater", "Terra_SoulEater", 0,0,20)
                }
            };
            // The martian sequencer's BuildCustomEncounter repeats this blueprint's nine turns
            // entry for entry.
            EncounterBlueprintData CorruptionBiome3 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CorruptionBiome3.name = "Corruption3";
            CorruptionBiome3.regionSpecific = true;
            CorruptionBiome3.dominantTribes = new List<Tribe> { Corruption_Tribe };
            CorruptionBiome3.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Corruptor", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Corruptor", 80,0,20),
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 100,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_SoulEater", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Corruptor", "Terra_Slimer", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 30,0,20),
                    bp_Create("Terra_Slimer", "Terra_Corruptor", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Corruptor", 10,0,20), bp_Create("Terra_SoulEater", "Terra_SoulEater", 0,0,20)
                }
            };
            // Twenty turns. After eight mixed turns, Slimer and Devourer alternate with a 50 swap
            // chance for the rest of the plan.
            CorruptionBossP1 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CorruptionBossP1.name = "CorruptionBossP1";
            CorruptionBossP1.regionSpecific = true;
            CorruptionBossP1.dominantTribes = new List<Tribe> { Corruption_Tribe };
            CorruptionBossP1.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Corruptor", 50,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Corruptor", 80,0,20),
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 100,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 30,0,20),
                    bp_Create("Terra_Slimer", "Terra_Corruptor", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 10,0,20), bp_Create("Terra_Devourer", "Terra_SoulEater", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 20,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                }
            };
            // Phase two opens with a fixed "Terra_WorldEater" on its first turn, and its second
            // turn may add another with chance 80.
            CorruptionBossP2 = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            CorruptionBossP2.name = "CorruptionBossP2";
            CorruptionBossP2.regionSpecific = true;
            CorruptionBossP2.dominantTribes = new List<Tribe> { Corruption_Tribe };
            CorruptionBossP2.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_WorldEater", "Terra_WorldEater", 0,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_WorldEater", "Terra_WorldEater", 80,0,20), bp_Create("Terra_SoulEater", "Terra_Devourer", 100,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 20,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 10,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_SoulEater", "Terra_Devourer", 30,0,20),
                    bp_Create("Terra_Slimer", "Terra_Corruptor", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 10,0,20), bp_Create("Terra_Devourer", "Terra_SoulEater", 0,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                }, 
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                   bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Slimer", "Terra_Devourer", 50,0,20)
                },
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    bp_Create("Terra_Devourer", "Terra_Slimer", 50,0,20)
                }
            };
            // Requires AddCorruptionRegion to have set CorruptionRegion. Each biome is added on
            // its own.
            CorruptionRegion.AddEncounters(CorruptionBiome1);
            CorruptionRegion.AddEncounters(CorruptionBiome2);
            CorruptionRegion.AddEncounters(CorruptionBiome3);
        }
		/// <summary>
		/// Registers a special sequence, an opponent and a map node for the martian event. The
		/// sequencer and opponent are registered under the class names "MartianEventSequencer" and
		/// "MartianEvent", obtained through Type.Name.
		/// </summary>
		public void AddMartianStuff()
		{
            Type sequencerType = typeof(Plugin.MartianEventSequencer);
            Type opponentType = typeof(Plugin.MartianEvent);
            MartianSequencer = SpecialSequenceManager.Add(PluginGuid, sequencerType.Name, sequencerType).Id;
            // The opponent is given the sequencer id just returned and four animation frames.
            MartianBoss = OpponentManager.Add(PluginGuid, opponentType.Name, MartianSequencer, opponentType, new List<Texture2D>
			{
				Tools.LoadTexture("MartianNode_1"),
                Tools.LoadTexture("MartianNode_2"),
                Tools.LoadTexture("MartianNode_3"),
                Tools.LoadTexture("MartianNode_4")
			}).Id;

			// A SpecialEvent node whose sequence is MartianNode. The same four textures serve as
			// its map icon frames.
			martianNode = NewNodeManager.New(PluginGuid, "MartianNode", GenerationType.SpecialEvent, typeof(MartianNode), new List<Texture2D>
			{
				Tools.LoadTexture("MartianNode_1"),
                Tools.LoadTexture("MartianNode_2"),
                Tools.LoadTexture("MartianNode_3"),
                Tools.LoadTexture("MartianNode_4")
			});
		}

		/// <summary>
		/// Registers the Moon Lord sequencer and then the opponent, which needs the sequencer's id.
		/// AddFinalRegion reads both ids from the static fields set here.
		/// </summary>
		public void AddBossStuff()
		{
            Type sequencerType = typeof(ExpertMoonLordSpecialBattleSequencer);
            Type opponentType = typeof(ExpertMoonLordBossOpponent);
			MoonLordBattleSequencer = SpecialSequenceManager.Add(PluginGuid, sequencerType.Name, sequencerType).Id;
            MoonLordBoss = OpponentManager.Add(PluginGuid, opponentType.Name, MoonLordBattleSequencer, opponentType, new List<Texture2D>
			{
				Tools.LoadTexture("animated_bossnode_moonlord_1"),
				Tools.LoadTexture("animated_bossnode_moonlord_2"),
				Tools.LoadTexture("animated_bossnode_moonlord_3"),
				Tools.LoadTexture("animated_bossnode_moonlord_4")
			}).Id;
		}
		/// <summary>
		/// TribeManager.Add's boolean makes the tribe appear in tribe choices, where the given
		/// cardback texture is shown. Each tribe method stores the returned id in the matching
		/// static field.
		/// </summary>
		private void AddNormalTribe()
		{
			Normal_Tribe = TribeManager.Add(PluginGuid, "Normal", Tools.LoadTexture("NormalTribe"), true, Tools.LoadTexture("Normal_Cardback"));
		}
		private void AddCorruptionTribe()
		{
			Corruption_Tribe = TribeManager.Add(PluginGuid, "Corruption", Tools.LoadTexture("CorruptionTribe"), true, Tools.LoadTexture("Corruption_Cardback"));
		}
		private void AddCrimsonTribe()
		{
			Crimson_Tribe = TribeManager.Add(PluginGuid, "Crimson", Tools.LoadTexture("CrimsonTribe"), true, Tools.LoadTexture("Crimson_Cardback"));
		}
		private void AddHallowedTribe()
		{
			Hallowed_Tribe = TribeManager.Add(PluginGuid, "Hallowed", Tools.LoadTexture("HallowedTribe"), true, Tools.LoadTexture("Hallowed_Cardback"));
		}
		private void AddHellTribe()
		{
			Hell_Tribe = TribeManager.Add(PluginGuid, "Hell", Tools.LoadTexture("HellTribe"), true, Tools.LoadTexture("Hell_Cardback"));
		}
		private void AddIceTribe()
		{
			Ice_Tribe = TribeManager.Add(PluginGuid, "Ice", Tools.LoadTexture("IceTribe"), true, Tools.LoadTexture("Ice_Cardback"));
		}
		private void AddJungleTribe()
		{
			Jungle_Tribe = TribeManager.Add(PluginGuid, "Jungle", Tools.LoadTexture("JungleTribe"), true, Tools.LoadTexture("Jungle_Cardback"));
		}
		/// <summary>
		/// The map node's sequence yields nothing, so it completes as soon as it starts.
		/// </summary>
		public class MartianNode : CustomNodeSequencer
		{
			public override IEnumerator DoCustomSequence(CustomSpecialNodeData node)
			{
				yield break;
			}
		}

		/// <summary>
		/// A one-life boss that gives no currency when defeated.
		/// </summary>
		public class MartianEvent : Part1BossOpponent
		{
			/// <summary>
			/// Reading MartianEventSequencer.FullSequencer here forces that class's static
			/// registration to run first, so its id exists when this opponent is added.
			/// </summary>
			public static readonly OpponentManager.FullOpponent FullOpponent = OpponentManager.Add(PluginGuid, "MartianEvent", Plugin.MartianEventSequencer.FullSequencer.Id, typeof(MartianEvent));
			public override string DefeatedPlayerDialogue
			{
				get
				{
					return "";
				}
			}

			public override bool GiveCurrencyOnDefeat
			{
				get
				{
					return false;
				}
			}

			public override int StartingLives
			{
				get
				{
					return 1;
				}
			}

			/// <summary>
			/// After the standard intro, the view lock is released so the player can look around.
			/// </summary>
			public override IEnumerator IntroSequence(EncounterData encounter)
			{
				yield return base.IntroSequence(encounter);
				ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
			}

		}
		/// <summary>
		/// The sequencer ties the martian opponent to the story event and the encounter built
		/// below.
		/// </summary>
		public class MartianEventSequencer : BossBattleSequencer
		{
			public static readonly SpecialSequenceManager.FullSpecialSequencer FullSequencer = SpecialSequenceManager.Add(PluginGuid, "MartianEvent", typeof(Plugin.MartianEventSequencer));
			public override Opponent.Type BossType
			{
				get
				{
					return Plugin.MartianEvent.FullOpponent.Id;
				}
			}
			public override StoryEvent DefeatedStoryEvent
			{
				get
				{
					return (StoryEvent)21;
				}
			}
			/// <summary>
			/// A new blueprint is created on every call. It is not region-specific and has no
			/// dominant tribe, and its turn list copies the Corruption3 blueprint.
			/// </summary>
			public override EncounterData BuildCustomEncounter(CardBattleNodeData nodeData)
			{
				EncounterBlueprintData encounterBlueprintData = ScriptableObject.CreateInstance<EncounterBlueprintData>();
				encounterBlueprintData.name = "martian";
				encounterBlueprintData.regionSpecific = false;
				encounterBlueprintData.turns = new List<List<EncounterBlueprintData.CardBlueprint>>
				{
						new List<EncounterBlueprintData.CardBlueprint>
						{
							bp_Create("Terra_SoulEater", "Terra_Corruptor", 50,0,20)
						}, 
						new List<EncounterBlueprintData.CardBlueprint>
						{
						},
						new List<EncounterBlueprintData.CardBlueprint>
						{
							bp_Create("Terra_SoulEater", "Terra_Corruptor", 80,0,20), bp_Create("Terra_SoulEater", "Terra_Devourer", 100,0,20)
						},
						new List<EncounterBlueprintData.CardBlueprint>
						{
						},
						new List<EncounterBlueprintData.CardBlueprint>
						{
							bp_Create("Terra_Slimer", "Terra_SoulEater", 20,0,20)
						},
						new List<EncounterBlueprintData.CardBlueprint>
						{
							bp_Create("Terra_Corruptor", "Terra_Slimer", 10,0,20)
						}, 
						new List<EncounterBlueprintData.CardBlueprint>
						{
						}, 
						new List<EncounterBlueprintData.CardBlueprint>
						{
							bp_Create("Terra_SoulEater", "Terra_Devourer", 30,0,20), bp_Create("Terra_Slimer", "Terra_Corruptor", 0,0,20)
						},
						new List<EncounterBlueprintData.CardBlueprint>
						{
							bp_Create("Terra_Slimer", "Terra_Corruptor", 10,0,20), bp_Create("Terra_SoulEater", "Terra_SoulEater", 0,0,20)
						}
				};
				// The turn plan is built at a fixed difficulty of 20 with the true flag, whatever
				// the node's own difficulty is. Every entry's range ends at 20, so all of them
				// stay eligible.
				return new EncounterData
				{
					opponentType = BossType,
					Blueprint = encounterBlueprintData,
					opponentTurnPlan = EncounterBuilder.BuildOpponentTurnPlan(encounterBlueprintData, 20, true),
					startConditions = new List<EncounterData.StartCondition>
					{
						new EncounterData.StartCondition
						{
							// One entry per opponent slot. Only index 2, the third slot, starts
							// with a card.
							cardsInOpponentSlots = new CardInfo[]
							{
								null,
								null,
								CardLoader.GetCardByName("Terra_SoulEater"),
								null
							}
						}
					}
				};
			}
		}
		/// <summary>
		/// The corruption boss fights in two phases. Losing the first of its two lives starts
		/// StartNewPhaseSequence, which loads CorruptionBossP2 and gives the player's cards the
		/// Cursed Flames sigil.
		/// </summary>
		public class CorruptionBossOpponent : Part1BossOpponent
		{
			/// <summary>
			/// As with the other opponents, reading the sequencer's FullSequencer here forces the
			/// sequencer to register before this opponent.
			/// </summary>
			public static readonly OpponentManager.FullOpponent FullOpponent = OpponentManager.Add(PluginGuid, "CorruptionBoss", Plugin.CorruptionBossBattleSequencer.FullSequencer.Id, typeof(CorruptionBossOpponent));
			public override string DefeatedPlayerDialogue
			{
				get
				{
					return "...";
				}
			}



			public override bool GiveCurrencyOnDefeat
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// With 2 lives, NumLives reads 1 in StartNewPhaseSequence after the first life is
			/// lost.
			/// </summary>
			public override int StartingLives
			{
				get
				{
					return 2;
				}
			}

			/// <summary>
			/// The old loop is faded out before the base intro, and the "WorldEater" clip from
			/// Awake becomes the new loop, fading up to full volume over 5 seconds. The waits
			/// before the face zoom add up to 3.65 seconds (0.5 + 0.25 + 1.25 + 0.15 + 1.5).
			/// </summary>
			public override IEnumerator IntroSequence(EncounterData encounter)
			{
				AudioController.Instance.FadeOutLoop(0.75f);
				yield return base.IntroSequence(encounter);
				AudioController.Instance.SetLoopAndPlay("WorldEater", 1, true, true);
				AudioController.Instance.DoFadeToVolume(1f, 5f, 1);
				base.SpawnScenery("ForestTableEffects");
				yield return new WaitForSeconds(0.5f);
				AudioController.Instance.PlaySound2D("prospector_trees_enter", MixerGroup.TableObjectsSFX, 0.2f, 0f, null, null, null, null, false);
				yield return new WaitForSeconds(0.25f);
				ViewManager.Instance.SwitchToView(View.Default, false, false);
				yield return new WaitForSeconds(1.25f);
				yield return new WaitForSeconds(0.15f);
				yield return new WaitForSeconds(1.5f);
				yield return this.FaceZoomSequence();
				yield return TextDisplayer.Instance.ShowUntilInput("The Corruption is waiting for you!", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
				ViewManager.Instance.SwitchToView(View.Default, false, false);
				ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
				yield break;
			}
			/// <summary>
			/// The dust and fog calls run in both cases: showing effects turns dust off and fog on,
			/// and hiding them does the reverse. Only when shown does the fog fade from 0 to 0.3
			/// over 2 seconds and the table take the purple palette; hiding resets the table
			/// colours.
			/// </summary>
			public override void SetSceneEffectsShown(bool showEffects)
			{
				Singleton<TableVisualEffectsManager>.Instance.SetDustParticlesActive(!showEffects);
				Singleton<TableVisualEffectsManager>.Instance.SetFogPlaneShown(showEffects);
				Singleton<CameraEffects>.Instance.SetFogEnabled(showEffects);
				if (showEffects)
				{
					Singleton<CameraEffects>.Instance.SetFogAlpha(0f);
					Singleton<CameraEffects>.Instance.TweenFogAlpha(0.3f, 2f);
					// The copy's alpha is set to 0.5, so this one table colour is half
					// transparent; the GameColors value itself is unchanged because Color is a
					// struct.
					Color translucentPurple = GameColors.Instance.darkPurple;
					translucentPurple.a = 0.5f;
					Singleton<TableVisualEffectsManager>.Instance.ChangeTableColors(GameColors.Instance.purple, GameColors.Instance.lightPurple, this.InteractablesGlowColor, translucentPurple, GameColors.Instance.lightPurple, this.InteractablesGlowColor, GameColors.Instance.lightPurple, GameColors.Instance.gray, GameColors.Instance.lightGray);
					return;
				}
				Singleton<TableVisualEffectsManager>.Instance.ResetTableColors();
			}
			/// <summary>
			/// Swaps the turn plan to the phase-two blueprint, shows the line, then places
			/// "Terra_WorldEater" in the third opponent slot.
			/// </summary>
			public IEnumerator StartPhase2()
			{
				yield return this.ReplaceBlueprint(Plugin.CorruptionBossP2, false);
				yield return TextDisplayer.Instance.ShowUntilInput("The Eater of Worlds has awoken!", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
				yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_WorldEater"), Singleton<BoardManager>.Instance.OpponentSlotsCopy[2], 0.1f, true);
				yield break;
			}
			/// <summary>
			/// Replaces the opponent's blueprint and rebuilds its remaining plan from it. Without a
			/// battle node the difficulty falls back to 0.
			/// </summary>
			public IEnumerator ReplaceBlueprint(EncounterBlueprintData blueprint, bool removeLockedCards = false)
			{
				base.Blueprint = blueprint;
				int difficulty = 0;
				if (TurnManager.Instance.BattleNodeData != null)
				{
					// The node's difficulty plus the run's modifier, so a node at 5 in a run with
					// modifier 2 builds the plan at 7.
					difficulty = TurnManager.Instance.BattleNodeData.difficulty + RunState.Run.DifficultyModifier;
				}
				List<List<CardInfo>> plan = EncounterBuilder.BuildOpponentTurnPlan(base.Blueprint, difficulty, removeLockedCards);
				// The new plan goes through ReplaceAndAppendTurnPlan, and QueueNewCards then
				// queues its cards.
				base.ReplaceAndAppendTurnPlan(plan);
				yield return this.QueueNewCards(true, true);
				yield break;
			}

			/// <summary>
			/// Runs after a life is lost. Phase two begins once NumLives is 1 or lower; otherwise
			/// the coroutine ends at once.
			/// </summary>
			public override IEnumerator StartNewPhaseSequence()
			{
				if (NumLives <= 1)
				{
					yield return this.StartPhase2();
					for (int l = 0; l < Singleton<BoardManager>.Instance.PlayerSlotsCopy.Count; l++)
					{
						CardSlot slot = Singleton<BoardManager>.Instance.PlayerSlotsCopy[l];
						if (slot.Card != null)
						{
							// Each player card gets a mod carrying the Cursed Flames sigil. The
							// mod is added to a clone of the card's info, and the clone is
							// installed with SetInfo, so the CardInfo object the card held before
							// is left untouched.
							CardModificationInfo cardModificationInfo = new CardModificationInfo(AcidAbility.ability);
							CardInfo targetCardInfo = slot.Card.Info.Clone() as CardInfo;
							targetCardInfo.Mods.Add(cardModificationInfo);
							slot.Card.SetInfo(targetCardInfo);
						}
					}
                }
				else
				{
					yield break;
                }
				yield break;
			}
		}
		/// <summary>
		/// The corruption sequencer picks the opponent, builds the phase-one encounter and, at
		/// every turn end, gives each card on the player's side the Cursed Flames sigil.
		/// </summary>
		public class CorruptionBossBattleSequencer : BossBattleSequencer
		{
			public static readonly SpecialSequenceManager.FullSpecialSequencer FullSequencer = SpecialSequenceManager.Add(PluginGuid, "CorruptionBossBattleSequencer", typeof(CorruptionBossBattleSequencer));
			public override Opponent.Type BossType
			{
				get
				{
					return Plugin.CorruptionBossOpponent.FullOpponent.Id;
				}
			}
			public override StoryEvent DefeatedStoryEvent
			{
				get
				{
					return (StoryEvent)21;
				}
			}
			/// <summary>
			/// Opens with CorruptionBossP1 built at difficulty 20 and a Soul Eater already in the
			/// third opponent slot.
			/// </summary>
			public override EncounterData BuildCustomEncounter(CardBattleNodeData nodeData)
			{
				return new EncounterData
				{
					opponentType = BossType,
					Blueprint = CorruptionBossP1,
					opponentTurnPlan = EncounterBuilder.BuildOpponentTurnPlan(CorruptionBossP1, 20, true),
					startConditions = new List<EncounterData.StartCondition>
					{
						new EncounterData.StartCondition
						{
							cardsInOpponentSlots = new CardInfo[]
							{
								null,
								null,
								CardLoader.GetCardByName("Terra_SoulEater"),
								null
							}
						}
					}
				};
			}
			/// <summary>
			/// Both the player's and the opponent's turn ends reach this method, so over one full
			/// round each card on the player's side receives the mod twice. The transform animation
			/// plays for each card changed.
			/// </summary>
			public override IEnumerator OnTurnEnd(bool playerTurnEnd)
			{
				for (int l = 0; l < Singleton<BoardManager>.Instance.PlayerSlotsCopy.Count; l++)
				{
					CardSlot slot = Singleton<BoardManager>.Instance.PlayerSlotsCopy[l];
					if (slot.Card != null)
					{
						CardModificationInfo cardModificationInfo = new CardModificationInfo(AcidAbility.ability);
						CardInfo targetCardInfo = slot.Card.Info.Clone() as CardInfo;
						targetCardInfo.Mods.Add(cardModificationInfo);
						slot.Card.SetInfo(targetCardInfo);
						slot.Card.Anim.PlayTransformAnimation();
					}
				}
				yield break;
			}
			/// <summary>
			/// Returns true whichever side's turn ended.
			/// </summary>
			public override bool RespondsToTurnEnd(bool playerTurnEnd)
			{
				return true;
			}
		}
		/// <summary>
		/// The crimson boss follows the corruption boss step for step, using the "MeatBrain" loop,
		/// a red palette, CrimsonBossP2 and the Ichor sigil.
		/// </summary>
		public class CrimsonBossOpponent : Part1BossOpponent
		{
			public static readonly OpponentManager.FullOpponent FullOpponent = OpponentManager.Add(PluginGuid, "CrimsonBoss", Plugin.CrimsonBossBattleSequencer.FullSequencer.Id, typeof(CrimsonBossOpponent));
			public override string DefeatedPlayerDialogue
			{
				get
				{
					return "...";
				}
			}

			public override bool GiveCurrencyOnDefeat
			{
				get
				{
					return false;
				}
			}

			public override int StartingLives
			{
				get
				{
					return 2;
				}
			}

			/// <summary>
			/// Same timings as the corruption intro, 3.65 seconds of waits before the face zoom,
			/// with "MeatBrain" as the new loop.
			/// </summary>
			public override IEnumerator IntroSequence(EncounterData encounter)
			{
				AudioController.Instance.FadeOutLoop(0.75f);
				yield return base.IntroSequence(encounter);
				AudioController.Instance.SetLoopAndPlay("MeatBrain", 1, true, true);
				AudioController.Instance.DoFadeToVolume(1f, 5f, 1);
				base.SpawnScenery("ForestTableEffects");
				yield return new WaitForSeconds(0.5f);
				AudioController.Instance.PlaySound2D("prospector_trees_enter", MixerGroup.TableObjectsSFX, 0.2f, 0f, null, null, null, null, false);
				yield return new WaitForSeconds(0.25f);
				ViewManager.Instance.SwitchToView(View.Default, false, false);
				yield return new WaitForSeconds(1.25f);
				yield return new WaitForSeconds(0.15f);
				yield return new WaitForSeconds(1.5f);
				yield return this.FaceZoomSequence();
				yield return TextDisplayer.Instance.ShowUntilInput("The Crimson is waiting for you!", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
				ViewManager.Instance.SwitchToView(View.Default, false, false);
				ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
				yield break;
			}
			public override void SetSceneEffectsShown(bool showEffects)
			{
				Singleton<TableVisualEffectsManager>.Instance.SetDustParticlesActive(!showEffects);
				Singleton<TableVisualEffectsManager>.Instance.SetFogPlaneShown(showEffects);
				Singleton<CameraEffects>.Instance.SetFogEnabled(showEffects);
				if (showEffects)
				{
					Singleton<CameraEffects>.Instance.SetFogAlpha(0f);
					Singleton<CameraEffects>.Instance.TweenFogAlpha(0.3f, 2f);
					// The same half-transparent copy technique as the purple version, applied to
					// dark red.
					Color translucentRed = GameColors.Instance.darkRed;
					translucentRed.a = 0.5f;
					Singleton<TableVisualEffectsManager>.Instance.ChangeTableColors(GameColors.Instance.red, GameColors.Instance.brightRed, this.InteractablesGlowColor, translucentRed, GameColors.Instance.brightRed, this.InteractablesGlowColor, GameColors.Instance.brightRed, GameColors.Instance.gray, GameColors.Instance.lightGray);
					return;
				}
				Singleton<TableVisualEffectsManager>.Instance.ResetTableColors();
			}
			/// <summary>
			/// Swaps in CrimsonBossP2, shows the line, and then creates "Terra_WorldEater" in the
			/// third opponent slot.
			/// </summary>
			public IEnumerator StartPhase2()
			{
				yield return this.ReplaceBlueprint(Plugin.CrimsonBossP2, false);
				yield return TextDisplayer.Instance.ShowUntilInput("The Brain of Cthulu has awoken!", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
				yield return  Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_WorldEater"), Singleton<BoardManager>.Instance.OpponentSlotsCopy[2], 0.1f, true);
				yield break;
			}
			/// <summary>
			/// The same difficulty rule as the corruption version: node difficulty plus run
			/// modifier, or 0 without a battle node.
			/// </summary>
			public IEnumerator ReplaceBlueprint(EncounterBlueprintData blueprint, bool removeLockedCards = false)
			{
				base.Blueprint = blueprint;
				int difficulty = 0;
				if (TurnManager.Instance.BattleNodeData != null)
				{
					difficulty = TurnManager.Instance.BattleNodeData.difficulty + RunState.Run.DifficultyModifier;
				}
				List<List<CardInfo>> plan = EncounterBuilder.BuildOpponentTurnPlan(base.Blueprint, difficulty, removeLockedCards);
				base.ReplaceAndAppendTurnPlan(plan);
				yield return this.QueueNewCards(true, true);
				yield break;
			}

			/// <summary>
			/// When NumLives has fallen to 1 or lower, phase two starts and each player card
			/// receives the Ichor sigil on a cloned info.
			/// </summary>
			public override IEnumerator StartNewPhaseSequence()
			{
				if (NumLives <= 1)
				{
					yield return this.StartPhase2();
					for (int l = 0; l < Singleton<BoardManager>.Instance.PlayerSlotsCopy.Count; l++)
					{
						CardSlot slot = Singleton<BoardManager>.Instance.PlayerSlotsCopy[l];
						if (slot.Card != null)
						{
							CardModificationInfo cardModificationInfo = new CardModificationInfo(IchorSigil.ability);
							CardInfo targetCardInfo = slot.Card.Info.Clone() as CardInfo;
							targetCardInfo.Mods.Add(cardModificationInfo);
							slot.Card.SetInfo(targetCardInfo);
						}
					}
                }
				else
				{
					yield break;
                }
				yield break;
			}
		}	
		/// <summary>
		/// Opens with CrimsonBossP1 and a Crimera in the third opponent slot, and gives the
		/// player's cards Ichor at every turn end.
		/// </summary>
		public class CrimsonBossBattleSequencer : BossBattleSequencer
		{
			public static readonly SpecialSequenceManager.FullSpecialSequencer FullSequencer = SpecialSequenceManager.Add(PluginGuid, "CrimsonBossBattleSequencer", typeof(CrimsonBossBattleSequencer));
			public override Opponent.Type BossType
			{
				get
				{
					return Plugin.CrimsonBossOpponent.FullOpponent.Id;
				}
			}
			public override StoryEvent DefeatedStoryEvent
			{
				get
				{
					return (StoryEvent)21;
				}
			}
			public override EncounterData BuildCustomEncounter(CardBattleNodeData nodeData)
			{
				return new EncounterData
				{
					opponentType = BossType,
					Blueprint = CrimsonBossP1,
					opponentTurnPlan = EncounterBuilder.BuildOpponentTurnPlan(CrimsonBossP1, 20, true),
					startConditions = new List<EncounterData.StartCondition>
					{
						new EncounterData.StartCondition
						{
							cardsInOpponentSlots = new CardInfo[]
							{
								null,
								null,
								CardLoader.GetCardByName("Terra_Crimera"),
								null
							}
						}
					}
				};
			}
			/// <summary>
			/// As in the corruption sequencer, this runs at both sides' turn ends, so each card
			/// gains two Ichor mods per full round.
			/// </summary>
			public override IEnumerator OnTurnEnd(bool playerTurnEnd)
			{
				for (int l = 0; l < Singleton<BoardManager>.Instance.PlayerSlotsCopy.Count; l++)
				{
					CardSlot slot = Singleton<BoardManager>.Instance.PlayerSlotsCopy[l];
					if (slot.Card != null)
					{
						CardModificationInfo cardModificationInfo = new CardModificationInfo(IchorSigil.ability);
						CardInfo targetCardInfo = slot.Card.Info.Clone() as CardInfo;
						targetCardInfo.Mods.Add(cardModificationInfo);
						slot.Card.SetInfo(targetCardInfo);
						slot.Card.Anim.PlayTransformAnimation();
					}
				}
				yield break;
			}
			public override bool RespondsToTurnEnd(bool playerTurnEnd)
			{
				return true;
			}
		}
		/// <summary>
		/// A three-life boss. The intro sets up the pillar and moon props and sends in the cultist.
		/// Losing the first life raises the pillars and fills the opponent's row with the four
		/// pillar cards, and losing the second brings in the Moon Lord and its eyes.
		/// </summary>
		public class ExpertMoonLordBossOpponent : Part1BossOpponent
        {
			public static readonly OpponentManager.FullOpponent FullOpponent = OpponentManager.Add(PluginGuid, "MoonlordBoss", Plugin.ExpertMoonLordSpecialBattleSequencer.FullSequencer.Id, typeof(ExpertMoonLordBossOpponent));
			public override string DefeatedPlayerDialogue
			{
				get
				{
					return "Finally, another Victim...";
				}
			}

			public override bool GiveCurrencyOnDefeat
			{
				get
				{
					return false;
				}
			}

			public override int StartingLives
			{
				get
				{
					return 3;
				}
			}
			/// <summary>
			/// True while any opponent slot holds a card that exists and is not dead. The Card
			/// check relies on Unity's null test for destroyed objects.
			/// </summary>
			public bool DamageShouldBeReduced()
            {
                return Singleton<BoardManager>.Instance.OpponentSlotsCopy.Exists((CardSlot x) => x.Card && !x.Card.Dead);
            }

			/// <summary>
			/// The engine forbids creating or finding objects while the opponent object is
			/// constructed, so the intro creates the pillar parent and looks up "Particle Parent".
			/// </summary>
			public GameObject PillarParent;

			/// <summary>
			/// Handles to the instantiated pillars and particles, set in IntroSequence.
			/// </summary>
			public GameObject NebulaPi;
			public GameObject NebulaPa;
			public GameObject SolarPi;
			public GameObject SolarPa;
			public GameObject StarPi;
			public GameObject StarPa;
			public GameObject VortexPi;
			public GameObject VortexPa;
			/// <summary>
			/// Static, so the moon particle instance is shared by every instance of this opponent;
			/// the latest intro overwrites it.
			/// </summary>
			public static GameObject MoonPa;
			public GameObject ParticleParent;
			public bool playedReducedDamageDialogue = false;

			/// <summary>
			/// The pillar and moon props are created before the base intro runs. They start hidden
			/// below the table, and the phases move or activate them later.
			/// </summary>
			public override IEnumerator IntroSequence(EncounterData encounter)
			{
                PillarParent = new GameObject("Pillar Parent");
                ParticleParent = GameObject.Find("Particle Parent");
                // y = -20 keeps the props below the table until Start2ndPhase tweens the parent up
                // to y = 8.6072.
                PillarParent.transform.position = new Vector3(0.1655f, -20, 7.5054f);
                PillarParent.transform.localScale = Vector3.one;
                // The pillars are spread along x under the parent: Solar at -6.6055, Vortex at
                // -2.76, Nebula at 1.8327 and Stardust at 5.3509.
                SolarPi = UnityEngine.Object.Instantiate<GameObject>(Plugin.SolarPillar, PillarParent.transform);
                SolarPi.transform.localPosition = new Vector3(-6.6055f, -0.7091f, 0f);
                StarPi = UnityEngine.Object.Instantiate<GameObject>(Plugin.StardustPillar, PillarParent.transform);
                StarPi.transform.localPosition = new Vector3(5.3509f, -0.7091f, 0f);
                VortexPi = UnityEngine.Object.Instantiate<GameObject>(Plugin.VortexPillar, PillarParent.transform);
                VortexPi.transform.localPosition = new Vector3(-2.76f, 0f, 0f);
                NebulaPi = UnityEngine.Object.Instantiate<GameObject>(Plugin.NebulaPillar, PillarParent.transform);
                NebulaPi.transform.localPosition = new Vector3(1.8327f, 0f, 0f);
                MoonPa = UnityEngine.Object.Instantiate<GameObject>(Plugin.MoonParticle, PillarParent.transform);
                // The rock circles are set to world position zero before their parent is moved, so
                // they then move with the parent by whatever offset the next line applies.
                MoonPa.transform.Find("RockCircle").transform.position = Vector3.zero;
                MoonPa.transform.Find("RockCircle2").transform.position = Vector3.zero;
                MoonPa.transform.Find("RockCircle3").transform.position = Vector3.zero;
                MoonPa.transform.localPosition = new Vector3(0.5109f, -22.9801f, 2.9818f);
                // Stays inactive until the last line of Start3rdPhase.
                MoonPa.SetActive(false);
                
                yield return base.IntroSequence(encounter);

                Singleton<ViewManager>.Instance.SwitchToView((View)19, false, false);
                yield return new WaitForSeconds(0.25f);
                // This line is shown after the view switch and a 0.25-second wait, and must be
                // dismissed before the boss skull enters.
                yield return TextDisplayer.Instance.ShowUntilInput("Are you ready?", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);

                yield return new WaitForSeconds(0.4f);
                this.bossSkull.EnterHand();

                AudioController.Instance.SetLoopVolumeImmediate(1f, 0);
                Singleton<ViewManager>.Instance.SwitchToView((View)34, false, false);
				// The cultist starts the fight in the first opponent slot, and the "WallOfFlesh"
				// loop then takes over loop channel 0. Its death is handled in the sequencer's
				// OnOtherCardDie.
				yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_LunarCultistEvil"),
					Singleton<BoardManager>.Instance.OpponentSlotsCopy[0]);
                AudioController.Instance.SetLoopAndPlay("WallOfFlesh", 0, true, true);
            }

			/// <summary>
			/// With 3 starting lives, NumLives reads 2 after the first loss (phase two) and 1 after
			/// the second (phase three). Any other value ends the coroutine.
			/// </summary>
			public override IEnumerator StartNewPhaseSequence()
			{
				if (NumLives == 2)
				{
					yield return this.Start2ndPhase();
                }
				else if (NumLives <= 1)
				{
					yield return this.Start3rdPhase();
                }
				else
                {
					yield break;
                }
			}
			/// <summary>
			/// Raises the pillars, clears the opponent's queue and board, and then replaces each
			/// pillar prop with its card one at a time, each followed by a line of dialogue, before
			/// unlocking the view.
			/// </summary>
			public IEnumerator Start2ndPhase()
			{
				// The tween and the following 4-second wait use the same length, so the board is
				// cleared only after the pillars have finished rising.
				Pixelplacement.Tween.Position(this.PillarParent.transform, new Vector3(0.1655f, 8.6072f, 7.5054f), 4f, 0f, null, Pixelplacement.Tween.LoopType.None, null, null, true);
				yield return new WaitForSeconds(4f);

				AudioController.Instance.FadeOutLoop(1f, 0);
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);

				yield return new WaitForSeconds(0.25f);

				// Clearing the queue and board removes whatever is still in the opponent's queue
				// and on its side, leaving the four opponent slots empty for the pillar cards.
				yield return this.ClearQueue();
				yield return this.ClearBoard();

				yield return new WaitForSeconds(0.25f);
				yield return new WaitForSeconds(0.25f);

                AudioController.Instance.SetLoopVolumeImmediate(1f, 0);
                yield return new WaitForSeconds(1.3f);

                // Unity names instantiated objects "(Clone)" after the prefab, so this name finds
                // the Solar pillar copy from IntroSequence. The other three pillars are found the
                // same way.
                GameObject SPillar = GameObject.Find("SolarPillar(Clone)");
                UnityEngine.Object.Destroy(SPillar);

				// The pillar cards fill the opponent slots in this order: Solar in slot 0, Vortex
				// in 1, Nebula in 2, Stardust in 3.
				yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_PillarSolar"), Singleton<BoardManager>.Instance.OpponentSlotsCopy[0]);
				// The "MoonPillars" loop starts once the first pillar card is on the board.
				AudioController.Instance.SetLoopAndPlay("MoonPillars", 0, true, true);

                yield return new WaitForSeconds(0.25f);

				yield return TextDisplayer.Instance.ShowUntilInput("Representing a flaming celestial event known as 'solar flares', this tower holds the seal locking away a terrifying tyrant.", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);

                yield return new WaitForSeconds(0.25f);
                yield return new WaitForSeconds(1.3f);

                GameObject VPillar = GameObject.Find("VortexPillar(Clone)");
                UnityEngine.Object.Destroy(VPillar);

				yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_PillarVortex"), Singleton<BoardManager>.Instance.OpponentSlotsCopy[1]);

				yield return new WaitForSeconds(0.25f);

				yield return TextDisplayer.Instance.ShowUntilInput("Representing a deep celestial void known as 'vortex', this tower holds the seal locking away a terrifying tyrant.", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);

                yield return new WaitForSeconds(0.25f);
                yield return new WaitForSeconds(1.3f);

                GameObject NPillar = GameObject.Find("NebulaPillar(Clone)");
                UnityEngine.Object.Destroy(NPillar);

				yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_PillarNebula"), Singleton<BoardManager>.Instance.OpponentSlotsCopy[2]);

				yield return new WaitForSeconds(0.25f);

				yield return TextDisplayer.Instance.ShowUntilInput("Representing a stormy celestial body known as 'nebula', this tower holds the seal locking away a terrifying tyrant.", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);

                yield return new WaitForSeconds(0.25f);
                yield return new WaitForSeconds(1.3f);

                GameObject StPillar = GameObject.Find("StardustPillar(Clone)");
                UnityEngine.Object.Destroy(StPillar);

				yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_PillarStardust"), Singleton<BoardManager>.Instance.OpponentSlotsCopy[3]);

				yield return new WaitForSeconds(0.25f);

				yield return TextDisplayer.Instance.ShowUntilInput("Representing a glittering celestial remnant known as 'stardust', this tower holds the seal locking away a terrifying tyrant.", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);

				yield return new WaitForSeconds(0.5f);

                // The view returns to default and the lock is released only after all four pillar
                // lines have been dismissed.
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            }
			/// <summary>
			/// The loop is faded and the opponent's queue and board are cleared. Then each player
			/// card is returned to the hand so the player's first and fourth slots are free for the
			/// eyes, and the Moon Lord enters with its sound, music and particles.
			/// </summary>
			public IEnumerator Start3rdPhase()
            {
                AudioController.Instance.FadeOutLoop(1f, 0);
                AudioController.Instance.FadeOutLoop(1f, 0);
				Debug.Log("awesome Moonlord Phase Time");
                yield return this.ClearQueue();
                yield return this.ClearBoard();
                // Slots are handled one at a time: the card is copied to the hand, then leaves the
                // board, with a 0.45-second pause per card. Empty slots are skipped without a
                // pause.
                foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                {
                    if (slot.Card != null)
                    {
                        // The copy in hand gets the card's info together with its temporaryMods.
                        yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(slot.Card.Info, slot.Card.temporaryMods, 0.25f, null);
                        slot.Card.ExitBoard(0.4f, Vector3.zero);
                        yield return new WaitForSeconds(0.45f);
                    }
                }
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);

                AudioController.Instance.SetLoopVolumeImmediate(0f, 0);
                // Loop volume is dropped to 0 so that the "MoonLordSpawn" sound from addedSfx
                // plays alone before the card appears.
                AudioController.Instance.PlaySound3D("MoonLordSpawn", MixerGroup.TableObjectsSFX, Singleton<BoardManager>.Instance.transform.position, 10, 0, null, null, null, null, false);
                yield return new WaitForSeconds(2f);
                // The Moon Lord goes into the first opponent slot. The right eye then takes the
                // player's first slot and the left eye the player's fourth, both emptied by the
                // loop above.
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_Moonlord"), Singleton<BoardManager>.Instance.OpponentSlotsCopy[0]);
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_MoonlordEyeRight"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[0]);
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_MoonlordEyeLeft"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[3]);
                yield return new WaitForSeconds(0.2f);
                AudioController.Instance.PlaySound3D("map_slam", MixerGroup.TableObjectsSFX, Singleton<BoardManager>.Instance.transform.position, 1, 0, null, null, null, null, false);
                yield return new WaitForSeconds(1);
                // The "MoonLord" clip becomes loop 0, and SetLoopVolume brings it to 0.75.
                AudioController.Instance.SetLoopAndPlay("MoonLord", 0, true, true);
                AudioController.Instance.SetLoopVolume(0.75f, 1f, 4, true);
                
				yield return new WaitForSeconds(0.5f);
				Singleton<ViewManager>.Instance.SwitchToView((View)6, false, false);
				yield return new WaitForSeconds(0.5f);

				yield return TextDisplayer.Instance.ShowUntilInput("And so arrives the Moonlord, harbringer of all Destruction.", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
                // The moon particle from the intro is shown only after the final line is
                // dismissed.
                MoonPa.SetActive(true);
            }
			/// <summary>
			/// NumLives 0 ends the run: the line is shown, the cursor is hidden, the screen fades
			/// to white over 3 seconds, the run is ended and the credits scene loads, and the base
			/// sequence is skipped. NumLives 1 schedules a loop fade-out 1.25 seconds later and
			/// then runs the base sequence, as do all other values.
			/// </summary>
			public override IEnumerator LifeLostSequence()
			{
				if (NumLives == 0)
				{
                    yield return new WaitForSeconds(0.1f);
                    Singleton<ViewManager>.Instance.SwitchToView((View)21, false, true);
                    yield return TextDisplayer.Instance.ShowUntilInput("You saved us all!", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
                    Singleton<InteractionCursor>.Instance.SetHidden(true);
                    UIManager.Instance.Effects.GetEffect<ScreenColorEffect>().SetColor(Color.white);
                    UIManager.Instance.Effects.GetEffect<ScreenColorEffect>().SetIntensity(1f, 3f);
                    yield return new WaitForSeconds(0.5f);
                    // The ascension run is ended before the credits scene loads.
                    this.EndAscensionRun();
                    SceneLoader.Load("Ascension_Credits");
					yield break;
				}
				else if (NumLives == 1)
				{
					CustomCoroutine.WaitThenExecute(1.25f, delegate
					{
						AudioController.Instance.FadeOutLoop(1f, 0);
					}, false);
				}
				yield return base.LifeLostSequence();
				yield break;
			}


			/// <summary>
			/// When shown, the table takes a seafoam palette whose fourth colour is a copy with
			/// alpha 0.5, and the cabin's west wall is hidden. When hidden, the colours are reset
			/// and the wall is shown again.
			/// </summary>
			public override void SetSceneEffectsShown(bool showEffects)
			{
				if (showEffects)
				{
					Color lightTeal = GameColors.Instance.seafoam;
					lightTeal.a = 0.5f;
					Singleton<TableVisualEffectsManager>.Instance.ChangeTableColors(GameColors.Instance.seafoam, GameColors.Instance.brightBlue, this.InteractablesGlowColor, lightTeal, GameColors.Instance.seafoam, this.InteractablesGlowColor, GameColors.Instance.seafoam, GameColors.Instance.glowSeafoam, GameColors.Instance.glowSeafoam);
					(Singleton<ExplorableAreaManager>.Instance as CabinManager).SetWestWallHidden(true);
					return;
				}
				Singleton<TableVisualEffectsManager>.Instance.ResetTableColors();
				(Singleton<ExplorableAreaManager>.Instance as CabinManager).SetWestWallHidden(false);
			}
		}
		/// <summary>
		/// The Moon Lord sequencer supplies an empty encounter and reacts to two specific card
		/// deaths.
		/// </summary>
		public class ExpertMoonLordSpecialBattleSequencer : BossBattleSequencer
		{
			public static readonly SpecialSequenceManager.FullSpecialSequencer FullSequencer = SpecialSequenceManager.Add(PluginGuid, "ExpertMoonLordSpecialBattleSequencer", typeof(ExpertMoonLordSpecialBattleSequencer));
			public override StoryEvent DefeatedStoryEvent
			{
				get
				{
					return (StoryEvent)26;
				}
			}
			public override Opponent.Type BossType
			{
				get
				{
					return Plugin.ExpertMoonLordBossOpponent.FullOpponent.Id;
				}
			}
			/// <summary>
			/// Empty turns, an empty plan and no start conditions mean the opponent plays nothing
			/// on its own. Every card in this fight comes from IntroSequence and the two phase
			/// coroutines.
			/// </summary>
			public override EncounterData BuildCustomEncounter(CardBattleNodeData nodeData)
			{
				return new EncounterData
				{
					opponentTurnPlan = new List<List<CardInfo>>(),
					Blueprint = new EncounterBlueprintData
					{
						turns = new List<List<EncounterBlueprintData.CardBlueprint>>(),
						dominantTribes = new List<Tribe>{ Tribe.Squirrel }
					},
					opponentType = BossType,
					startConditions = new List<EncounterData.StartCondition>()
				};
			}
			/// <summary>
			/// Matching is by the card's internal name, so renaming either card breaks its case.
			/// All other deaths reach the end of the method without doing anything.
			/// </summary>
			public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
			{
                switch (card.Info.name)
                {
					case "Terra_LunarCultistEvil":
                        AudioController.Instance.FadeOutLoop(1f, 0);
                        // When the cultist dies, the loop fades and 10 damage is shown against the
                        // opponent (the false argument).
                        yield return Singleton<LifeManager>.Instance.ShowDamageSequence(10, 10, false);
                        break;
					// "Terra_ExpertMoonlord" is handled by name. Its death switches the music to
					// "cabin_ambience" and shows a closing line.
					case "Terra_ExpertMoonlord":
						AudioController.Instance.FadeOutLoop(1f, 0);
                        AudioController.Instance.SetLoopAndPlay("cabin_ambience", 0, true, true);
                        yield return new WaitForSeconds(1f);
                        Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
                        yield return new WaitForSeconds(0.1f);
                        yield return TextDisplayer.Instance.ShowUntilInput("Suddenly, the sky above cleared up, as the Monsters Skeleton falls to the ground.", -2.5f, 0.5f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
						break;
				}
				yield break;
			}

			/// <summary>
			/// Returns true for every card death, which lets the name switch above pick the cases
			/// it handles.
			/// </summary>
			public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
			{
				return true;
			}
		}
		/// <summary>
		/// These instance field initializers run when BepInEx constructs the plugin object, before
		/// Awake, so GuideTalking and DryadTalking already hold ids when AddTalkingGuide and
		/// AddTalkingDryad read them.
		/// </summary>
		private SpecialTriggeredAbility GuideTalking = SpecialTriggeredAbilityManager.Add(Plugin.PluginGuid, "GuideTalking", typeof(GuideTalking)).Id;
		private SpecialTriggeredAbility DryadTalking = SpecialTriggeredAbilityManager.Add(Plugin.PluginGuid, "DryadTalking", typeof(DryadTalking)).Id;
		private CardAppearanceBehaviour.Appearance ForcedEmission = CardAppearanceBehaviourManager.Add(Plugin.PluginGuid, "ForceEmission", typeof(ForceEmission)).Id;
	} 
} 
