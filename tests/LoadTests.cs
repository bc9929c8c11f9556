/*
 * Checks that one plug-in load fills the asset fields, the sound lists, the talking cards'
 * animated portraits, the ability registrations and the expert challenge and region. It also
 * checks that Harmony patches on ten host methods list the plug-in's GUID as an owner. Host.Load
 * starts the plug-in only once, so in a full run the state read here may come from an earlier
 * test's load.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using Xunit;

namespace Terrariascryption.Tests;

public class LoadTests
{
	[Fact]
	public void LoadRegistersEverythingAndPatchesTheHost()
	{
		Host.Load();

		Assert.NotNull(Plugin.MoonlordBundle);
		Assert.NotNull(Plugin.MoonlordTotemBundle);
		// addedLoops can hold null entries; only the non-null ones are counted, so exactly six
		// loops must have loaded.
		Assert.Equal(6, Plugin.addedLoops.Count(c => c != null));
		// Same rule for sound effects: exactly three non-null entries.
		Assert.Equal(3, Plugin.addedSfx.Count(c => c != null));
		// Assert.NotNull is passed as a method group, so each value in the array is checked.
		Assert.All(new object[] { Plugin.MoonlordAnimatedPortrait, Plugin.MoonlordLaser, Plugin.NebulaPillar, Plugin.NebulaParticle, Plugin.SolarPillar, Plugin.SolarParticle, Plugin.StardustPillar, Plugin.StardustParticle, Plugin.VortexPillar, Plugin.VortexParticle, Plugin.MoonParticle }, Assert.NotNull);
		Assert.NotNull(CardLoader.GetCardByName("Terra_GuideTalk").animatedPortrait);
		Assert.NotNull(CardLoader.GetCardByName("Terra_DryadTalk").animatedPortrait);
		// Counts the abilities whose Info.name begins with the plug-in GUID, so exactly 19 of them
		// must be registered under that prefix.
		Assert.Equal(19, AbilityManager.AllAbilities.Count(a => a.Info.name.StartsWith(Plugin.PluginGuid)));
		// The challenge value must differ from its type's default.
		Assert.NotEqual(default, Plugin.ExpertFinalChallenge);
		Assert.NotNull(Plugin.ExpertFinalRegion);

		// The host members the plug-in must patch, found by reflection; the Part1GameFlowManager
		// method is named by a string rather than by nameof.
		var patched = new List<MethodBase>
		{
			AccessTools.Method(typeof(AudioController), nameof(AudioController.GetAudioClip)),
			AccessTools.Method(typeof(AudioController), nameof(AudioController.GetLoopClip)),
			AccessTools.PropertyGetter(typeof(RunState), nameof(RunState.CurrentMapRegion)),
			AccessTools.Method(typeof(GiantCardAnimationController), nameof(GiantCardAnimationController.PlayAttackAnimation)),
			AccessTools.Method(typeof(LifeManager), nameof(LifeManager.ShowDamageSequence)),
			AccessTools.Method(typeof(CardDrawPiles), nameof(CardDrawPiles.ExhaustedSequence)),
			AccessTools.Method(typeof(PlayableCard), nameof(PlayableCard.GetOpposingSlots)),
			AccessTools.Method(typeof(PlayableCard), nameof(PlayableCard.TakeDamage)),
			AccessTools.Method(typeof(PlayableCard), nameof(PlayableCard.GetPassiveHealthBuffs)),
			AccessTools.Method(typeof(Part1GameFlowManager), "SceneSpecificInitialization"),
		};
		// Owners lists the Harmony IDs that patched a method. Harmony returns no patch info for an
		// unpatched method, so the test fails there as well.
		Assert.All(patched, method => Assert.Contains(Plugin.PluginGuid, Harmony.GetPatchInfo(method).Owners));
	}
}
