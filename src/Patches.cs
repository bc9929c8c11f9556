/*
 * Harmony patches that change game methods for this mod. The audio controller's lists gain the
 * plugin's clips whenever a clip is looked up, and the map region is swapped on the last tier
 * while the expert challenge is on. The Moonlord giant's attack animation is replaced by a laser
 * line whose width a coroutine animates, firing the impact keyframes itself. Against the expert
 * Moon Lord boss, the damage prefix clamps damage and sets Plugin.DidReduceDamage, which the
 * postfix wrapping the same damage sequence reads to show a taunt once. Other patches override
 * targeting for the strike sigils, double damage on Ichor cards and kill Hook cards with no Hooked
 * neighbour.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;
using UnityEngine;

namespace Terrariascryption;

[HarmonyPatch]
public class Patches {
    public static GameObject NebulaPi;
    public static GameObject SolarPi;
    public static GameObject StarPi;
    public static GameObject VortexPi;
    public static GameObject MoonPa;
    
    [HarmonyPatch(typeof(AudioController), nameof(AudioController.GetAudioClip))]
    [HarmonyPrefix]
    public static void AddAudios(AudioController __instance, string soundId) {
        // Runs before every clip lookup; the Contains filter stops the same plugin clip from being
        // appended again on each later call.
        __instance.SFX.AddRange(Plugin.addedSfx.Where(x => !__instance.SFX.Contains(x)));
    }

    [HarmonyPatch(typeof(AudioController), nameof(AudioController.GetLoopClip))]
    [HarmonyPrefix]
    public static void AddLoops(AudioController __instance, string loopId) {
        // Same merge for loop clips, again skipping any already present so repeated lookups add no
        // duplicates.
        __instance.Loops.AddRange(Plugin.addedLoops.Where(x => !__instance.Loops.Contains(x)));
    }

    [HarmonyPatch(typeof(RunState), nameof(RunState.CurrentMapRegion), MethodType.Getter)]
    [HarmonyPostfix]
    public static void ReplaceRegion(ref RegionData __result) {
        // regionTier is zero-based, so with 4 regions the swap happens only at tier 3, and only
        // when the expert final challenge is active.
        if (AscensionSaveData.Data.ChallengeIsActive(Plugin.ExpertFinalChallenge) && RunState.Run.regionTier == RegionProgression.Instance.regions.Count - 1)
            __result = Plugin.ExpertFinalRegion;
    }

    [HarmonyPatch(typeof(GiantCardAnimationController), nameof(GiantCardAnimationController.PlayAttackAnimation))]
    [HarmonyPrefix]
    public static bool AddBeastAnimation(GiantCardAnimationController __instance, bool attackPlayer, CardSlot targetSlot) {
        // Only the Moonlord card takes this path; returning false below skips the game's own giant
        // attack animation entirely.
        if (__instance.PlayableCard.Info.name == "Terra_Moonlord") {
            AudioController.Instance.PlaySound2D("MoonLordIdle1", MixerGroup.TableObjectsSFX);
            TableVisualEffectsManager.Instance.ThumpTable(0.2f);
            // Each step is null-conditional, so a card without the marker portrait still attacks,
            // just without hiding the body.
            var portrait = Singleton<CardRenderCamera>.Instance.GetLiveRenderCamera(__instance.Card.StatsLayer)
                ?.GetComponentInChildren<MoonlordAnimatedPortrait>();
            var animator = portrait?.GetComponentInChildren<Animator>();
            var body = animator?.transform?.Find("Body")?.gameObject;
            // The body stays hidden while the beam is drawn and is shown again by the callback
            // below once the line object is destroyed.
            body?.SetActive(false);
            var obj = new GameObject("Line");
            
            var line = obj.AddComponent<LineRenderer>();
            line.material = Plugin.MoonlordLaser;
            line.startColor = Color.white;
            line.endColor = Color.white;
            line.startWidth = 0f;
            line.endWidth = 0.65f;
            
            // The curve sets the width along the beam from 0 at the source to 3 from a quarter of
            // the way on, and widthMultiplier scales the whole curve over time.
            line.widthCurve = new AnimationCurve {
                keys = new[] { new Keyframe(0f, 0f), new Keyframe(0.125f, 1.7f), new Keyframe(0.25f, 3f), new Keyframe(1f, 3f) }
            };
            // Starts at zero width so the beam is invisible until the coroutine grows it.
            line.widthMultiplier = 0f;
            
            var lineStart = __instance.Card.transform.position + new Vector3(2f, 0.5f, 1f);
            // When attacking the player the end is pushed one unit back past the slot; when
            // hitting a card it is lowered slightly instead.
            var lineEnd = targetSlot.transform.position + (attackPlayer ? Vector3.back : Vector3.zero) + (attackPlayer ? Vector3.zero : Vector3.down * 0.05f);
            var dotEnd = lineStart + Vector3.back;

            line.SetPositions(new[] { lineStart, lineEnd });
            line.alignment = LineAlignment.TransformZ;
            
            // Because the original animation is skipped, this coroutine is what calls the impact
            // keyframes that let the attack resolve.
            CustomCoroutine.Instance.StartCoroutine(TweenLineWidth(line, attackPlayer, __instance, 0.2f));
            // Unity's overloaded equality makes the destroyed line compare equal to null, which is
            // what triggers re-showing the body.
            CustomCoroutine.WaitOnConditionThenExecute(() => line == null, () => {
                body?.SetActive(true);
            });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Grows the beam over time seconds, fires the impact keyframe at full width, shrinks it over
    /// the same time, then destroys it. DoingAttackAnimation is held true from the impact until 0.1
    /// seconds after the beam ends.
    /// </summary>
    public static IEnumerator TweenLineWidth(LineRenderer line, bool attackPlayer, CardAnimationController controller, float time = 0.25f) {
        // Even with no line to animate, the impact keyframe is still fired so the attack is not
        // left unresolved; a table thump accompanies hits on cards.
        if (line == null) {
            if (attackPlayer) {
                controller.OnImpactAttackPlayerKeyframe();
                yield break;
            }
            TableVisualEffectsManager.Instance.ThumpTable(0.2f);
            controller.OnImpactKeyframe();
            yield break;
        }
        
        float ela = 0f;
        line.widthMultiplier = 0f;
            
        while (ela < time) {
            // If the line is destroyed mid-grow, the impact fires at once in the same way as the
            // early exit above.
            if (line == null) {
                if (attackPlayer) {
                    controller.OnImpactAttackPlayerKeyframe();
                    yield break;
                }
                TableVisualEffectsManager.Instance.ThumpTable(0.2f);
                controller.OnImpactKeyframe();
                yield break;
            }
            ela += Time.deltaTime;
            // With time 0.2 and frames of about 0.05 seconds, the multiplier steps 0.25, 0.5,
            // 0.75, 1.
            line.widthMultiplier = Mathf.Lerp(0f, 1f, ela / time);

            yield return new WaitForEndOfFrame();
        }

        if (attackPlayer) {
            // The impact lands when the beam reaches full width, matching the peak of the grow
            // phase.
            controller.OnImpactAttackPlayerKeyframe();
            controller.DoingAttackAnimation = true;
        } else {
            controller.OnImpactKeyframe();
            controller.DoingAttackAnimation = true;
        }
        
        // If the line vanished at the moment of impact, the shrink phase is skipped but the
        // animation flag is still cleared after the usual delay.
        if (line == null) {
            yield return new WaitForSeconds(0.1f);
            controller.DoingAttackAnimation = false;
            yield break;
        }
            
        // Snaps to exactly 1 because the last Lerp step can stop short of or pass the target.
        line.widthMultiplier = 1f;
            
        ela = 0f;
        while (ela < time) {
            if (line == null) {
                controller.DoingAttackAnimation = false;
                yield return new WaitForSeconds(0.1f);
                yield break;
            }
            ela += Time.deltaTime;
            line.widthMultiplier = Mathf.Lerp(1f, 0f, ela / time);

            yield return new WaitForEndOfFrame();
        }
            
        // Destroying the line's object is what ends the wait that re-enables the Moonlord's body.
        if (line != null)
            Object.Destroy(line.gameObject);
        yield return new WaitForSeconds(0.1f);
        controller.DoingAttackAnimation = false;
    }
        
    [HarmonyPatch(typeof(LifeManager), nameof(LifeManager.ShowDamageSequence))]
    [HarmonyPostfix]
    public static IEnumerator PreventDirectDamage(IEnumerator res, int damage, bool toPlayer) {
        // A non-positive damage value here comes from the prefix below clamping damage to the
        // opponent against the boss; the original sequence is then skipped entirely.
        if (!toPlayer && Singleton<TurnManager>.Instance?.Opponent != null 
                      && Singleton<TurnManager>.Instance.Opponent is Plugin.ExpertMoonLordBossOpponent 
                      && (Singleton<TurnManager>.Instance.Opponent as Plugin.ExpertMoonLordBossOpponent).DamageShouldBeReduced() && damage <= 0) {
            // playedReducedDamageDialogue keeps the taunt to one showing per boss opponent.
            if (!(Singleton<TurnManager>.Instance.Opponent as Plugin.ExpertMoonLordBossOpponent).playedReducedDamageDialogue) {
                yield return Singleton<TextDisplayer>.Instance.ShowUntilInput("You dare think that you can skip this fight?");
                (Singleton<TurnManager>.Instance.Opponent as Plugin.ExpertMoonLordBossOpponent).playedReducedDamageDialogue = true;
            }

            yield break;
        }
        // Every other case plays the game's own damage sequence first.
        yield return res;
        // Plugin.DidReduceDamage was set by the prefix for this same call, so the longer taunt
        // appears only when some damage was actually cut off.
        if (Plugin.DidReduceDamage && Singleton<TurnManager>.Instance?.Opponent != null 
                      && Singleton<TurnManager>.Instance.Opponent is Plugin.ExpertMoonLordBossOpponent
                      && (Singleton<TurnManager>.Instance.Opponent as Plugin.ExpertMoonLordBossOpponent).DamageShouldBeReduced()
                      && !(Singleton<TurnManager>.Instance.Opponent as Plugin.ExpertMoonLordBossOpponent).playedReducedDamageDialogue) {
            yield return Singleton<TextDisplayer>.Instance.ShowUntilInput("You dare think that you can skip this fight? Face Moonlord, you coward!");
            (Singleton<TurnManager>.Instance.Opponent as Plugin.ExpertMoonLordBossOpponent).playedReducedDamageDialogue = true;
        }
    }

    [HarmonyPatch(typeof(LifeManager), nameof(LifeManager.ShowDamageSequence))]
    [HarmonyPrefix]
    public static void ReduceDamage(LifeManager __instance, ref int damage, ref int numWeights, bool toPlayer) {
        // Cleared on every call so the flag describes only the current damage sequence.
        Plugin.DidReduceDamage = false;
        if (!toPlayer && Singleton<TurnManager>.Instance?.Opponent != null 
                      && Singleton<TurnManager>.Instance.Opponent is Plugin.ExpertMoonLordBossOpponent 
                      && (Singleton<TurnManager>.Instance.Opponent as Plugin.ExpertMoonLordBossOpponent).DamageShouldBeReduced()) {
            var oldDamage = damage;
            // Caps damage so the scale cannot go past 4 minus the current balance, never below 0.
            // Example: balance 2 and damage 5 give min(5, 2) = 2; balance 5 gives max(-1, 0) = 0.
            damage = Mathf.Max(Mathf.Min(damage, 4 - __instance.Balance), 0);
            // The weights shown cannot exceed the damage left after the cap.
            numWeights = Mathf.Min(damage, numWeights);
            if (damage < oldDamage)
                Plugin.DidReduceDamage = true;
        }
    }
    
    [HarmonyPatch(typeof(CardDrawPiles), nameof(CardDrawPiles.ExhaustedSequence))]
    [HarmonyPostfix]
    public static IEnumerator OverrideExhausted(IEnumerator res, CardDrawPiles __instance) {
        // While any opponent slot holds a Giant card, the message replaces the original exhausted
        // sequence, which is never run.
        if (Singleton<BoardManager>.Instance.OpponentSlotsCopy.Exists(x => x?.Card?.Info != null && x.Card.Info.HasTrait(Trait.Giant))) {
            yield return Singleton<TextDisplayer>.Instance.ShowUntilInput("[c:bR]Starvation won't interrupt this fight!");
            yield break;
        }
        yield return res;
    }
    
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.GetOpposingSlots))]
    [HarmonyPrefix]
    public static bool AddMiddleStrike(PlayableCard __instance, ref List<CardSlot> __result)
    {
        // Targets the two middle opposing slots, indices 1 and 2, so the opposing side must have
        // at least three slots.
        if (__instance.HasAbility(Plugin.middleStrikeAbility))
        {
            __result = new();
            // Chooses the side opposite the card, so the sigil works for both player and opponent
            // cards.
            List<CardSlot> opposings = __instance.OpponentCard ? 
                Singleton<BoardManager>.Instance.PlayerSlotsCopy :
                Singleton<BoardManager>.Instance.OpponentSlotsCopy;
            __result.Add(opposings[1]);
            __result.Add(opposings[2]);
            if (__instance.HasAbility(Ability.SplitStrike))
            {
                ProgressionData.SetAbilityLearned(Ability.SplitStrike);
                // Split Strike removes the slot straight across and adds the ones beside it.
                __result.Remove(__instance.Slot.opposingSlot);
                __result.AddRange(Singleton<BoardManager>.Instance.GetAdjacentSlots(__instance.Slot.opposingSlot));
            }
            if (__instance.HasTriStrike())
            {
                ProgressionData.SetAbilityLearned(Ability.TriStrike);
                // Tri Strike adds the neighbouring slots and makes sure the slot straight across
                // is included once.
                __result.AddRange(Singleton<BoardManager>.Instance.GetAdjacentSlots(__instance.Slot.opposingSlot));
                if (!__result.Contains(__instance.Slot.opposingSlot))
                {
                    __result.Add(__instance.Slot.opposingSlot);
                }
            }
            if (__instance.HasAbility(Ability.DoubleStrike))
            {
                ProgressionData.SetAbilityLearned(Ability.DoubleStrike);
                // Double Strike appends the slot across again, so that slot appears twice and is
                // attacked twice.
                __result.Add(__instance.slot.opposingSlot);
            }
            // Sorting by index puts the attacks in left-to-right order; for a Double Strike card
            // in slot 1 the list becomes 1, 1, 2.
            __result.Sort((CardSlot a, CardSlot b) => a.Index - b.Index);
            return false;
        }
        return true;
    }
    
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.GetOpposingSlots))]
    [HarmonyPrefix]
    public static bool AddRightStrike(PlayableCard __instance, ref List<CardSlot> __result)
    {
        if (__instance.HasAbility(Plugin.rightStrikeAbility))
        {
            __result = new List<CardSlot>();
            // Always uses the player's side, so this targets player slot 1 whichever side the card
            // is on.
            List<CardSlot> opponents = Singleton<BoardManager>.Instance.PlayerSlotsCopy;
            __result.Add(opponents[1]);
            __result.Sort((CardSlot a, CardSlot b) => a.Index - b.Index);
            return false;
        }
        return true;
    }
    
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.GetOpposingSlots))]
    [HarmonyPrefix]
    public static bool AddLeftStrike(PlayableCard __instance, ref List<CardSlot> __result)
    {
        if (__instance.HasAbility(Plugin.leftStrikeAbility))
        {
            __result = new List<CardSlot>();
            List<CardSlot> opponents = Singleton<BoardManager>.Instance.PlayerSlotsCopy;
            // Same as above but targets player slot 2.
            __result.Add(opponents[2]);
            __result.Sort((CardSlot a, CardSlot b) => a.Index - b.Index);
            return false;
        }
        return true;
    }


	[HarmonyPatch(typeof(Part1GameFlowManager), "SceneSpecificInitialization")]
	[HarmonyPrefix]
	public static void Prefix() {
	}


	[HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.TakeDamage))]
	public class TakeDamagePatch
	{
		[HarmonyPrefix]
		public static void Prefix(out int __state, PlayableCard __instance, ref int damage, ref PlayableCard attacker)
		{
			// The incoming damage is stored in Harmony's per-call state before any change.
			__state = damage;

			if (__instance)
			{
				if (__instance.HasAbility(IchorSigil.ability))
				{
					if (damage > 0)
					{
						// Cards with the Ichor sigil take double any positive damage; zero or
						// negative damage passes through unchanged.
						damage = damage * 2;
					}
				}
			}
		}
	}

	[HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.GetPassiveHealthBuffs))]
	public class PassiveAttackBuffs
	{
		[HarmonyPostfix]
		public static void Postfix(ref int __result, ref PlayableCard __instance)
		{
			
			// Postfix on the passive health buff query, so it is checked each time the card's
			// health buffs are computed.
			if (__instance.OnBoard && __instance.slot)
			{
				if(__instance.HasAbility(Hook.ability)){
					if(__instance.OnBoard){
						bool isClose = false;
						CardSlot Left = Singleton<BoardManager>.Instance.GetAdjacent(__instance.Slot, true);
						CardSlot Right = Singleton<BoardManager>.Instance.GetAdjacent(__instance.Slot, false);
	
	
						if (Left && Left.Card && Left.Card.HasAbility(Hooked.ability))
						{
							isClose = true;
						}
						if (Right && Right.Card && Right.Card.HasAbility(Hooked.ability))
						{
							isClose = true;
						}
						// Only a Hooked card immediately to the left or right keeps a Hook card
						// alive.
						if (!isClose)
						{
							// The buff cancels the card's printed health, and the death coroutine
							// starts separately because a getter cannot wait on it.
							__result = __instance.Info.Health * -1;
							CustomCoroutine.Instance.StartCoroutine(__instance.Die(false, null, true));
						}
					}
				}
			}
		}
	}	
}
