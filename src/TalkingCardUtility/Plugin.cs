using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace TalkingCardUtility
{
    public static class TextureLoadUtility
    {
        public static Sprite ConvertTexToSprite(this Texture2D tex, Vector2? pivot = null)
        {
            // The pivot defaults to the sprite's centre, and at 100 pixels per unit a
            // 100-pixel-wide texture is one world unit wide.
            Vector2 vector = new Vector2(0.5f, 0.5f);
            if (pivot != null)
            {
                vector = new Vector2(pivot.Value.x, pivot.Value.y);
            }
            // Point filtering keeps pixel art sharp when scaled, and it changes the texture passed
            // in.
            tex.filterMode = FilterMode.Point;
            return Sprite.Create(tex, new Rect(0f, 0f, (float)tex.width, (float)tex.height), vector, 100f);
        }

        public static Texture2D LoadTex(string path)
        {
            byte[] array = TextureLoadUtility.ExtractEmbeddedResource(path);
            // The 2x2 size is only a placeholder because LoadImage resizes the texture to the
            // decoded image.
            Texture2D texture2D = new Texture2D(2, 2);
            ImageConversion.LoadImage(texture2D, array);
            texture2D.filterMode = FilterMode.Point;
            return texture2D;
        }

        public static byte[] ExtractEmbeddedResource(string filePath)
        {
            // Manifest resource names use dots where folders would be, so "Art/Acid.png" is looked
            // up as "Art.Acid.png".
            filePath = filePath.Replace("/", ".");
            filePath = filePath.Replace("\\", ".");
            // Resources are looked up in the assembly that called this method, which for calls
            // through LoadTex is this assembly.
            Assembly callingAssembly = Assembly.GetCallingAssembly();
            byte[] array;
            using (Stream manifestResourceStream = callingAssembly.GetManifestResourceStream(filePath))
            {
                // A missing resource gives null rather than an exception.
                if (manifestResourceStream == null)
                {
                    array = null;
                }
                else
                {
                    byte[] array2 = new byte[manifestResourceStream.Length];
                    manifestResourceStream.Read(array2, 0, array2.Length);
                    array = array2;
                }
            }
            return array;
        }
    }

    public static class DialogueEventGenerator
    {
        public static DialogueEvent GenerateEvent(string name, List<CustomLine> mainLines, List<List<CustomLine>> repeatLines, DialogueEvent.MaxRepeatsBehaviour afterMaxRepeats = DialogueEvent.MaxRepeatsBehaviour.Loop)
        {
            DialogueEvent dialogueEvent = new DialogueEvent();
            // Every line in the event uses the same single speaker.
            List<DialogueEvent.Speaker> speakers = new List<DialogueEvent.Speaker> { DialogueEvent.Speaker.Single };
            dialogueEvent.id = name;
            dialogueEvent.mainLines = new DialogueEvent.LineSet(mainLines.ConvertAll<DialogueEvent.Line>((CustomLine x) => x.ToLine(speakers)));
            dialogueEvent.repeatLines = repeatLines.ConvertAll<DialogueEvent.LineSet>((List<CustomLine> x) => new DialogueEvent.LineSet(x.ConvertAll<DialogueEvent.Line>((CustomLine x2) => x2.ToLine(speakers))));
            dialogueEvent.maxRepeatsBehaviour = afterMaxRepeats;
            dialogueEvent.speakers = new List<DialogueEvent.Speaker>(speakers);
            // If dialogue data is not loaded, the event is still built and returned but is not
            // registered.
            DialogueDataUtil.Data?.events?.Add(dialogueEvent);
            return dialogueEvent;
        }
    }
}
namespace Terrariascryption
{
    public class AcidAbility : AbilityBehaviour
    {
        private float timer = 0.1f;

        public static Texture2D acidTex;

        public static Ability ability;

        public static void Init()
        {
            acidTex = Tools.LoadTexture("AcidParticle");
        }

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            // This responds on the owner's own upkeep. A player card has OpponentCard false, so it
            // matches when playerUpkeep is false negated, which is the player's upkeep.
            return !base.Card.OpponentCard.Equals(playerUpkeep);
        }

        public override void ManagedFixedUpdate()
        {
            // Unity's bool conversion also treats a destroyed card as false, so particles stop
            // once the card is gone.
            bool flag = base.Card && base.Card.OnBoard && !base.Card.Dead;
            if (flag)
            {
                // The timer counts down by the step time. At 0.02 s steps the first 0.1 s runs out
                // after about five steps, and each later burst waits a random 0.1 to 0.5 s.
                bool flag2 = this.timer > 0f;
                if (flag2)
                {
                    this.timer -= UnityEngine.Time.deltaTime;
                }
                else
                {
                    this.timer = UnityEngine.Random.Range(0.1f, 0.5f);
                    Tools.SpawnParticlesOnCard(base.Card, AcidAbility.acidTex, (float)-0.1);
                }
            }
            base.ManagedFixedUpdate();
        }

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            yield return base.PreSuccessfulTriggerSequence();
            yield return new WaitForSeconds(0.55f);
            base.Card.Anim.LightNegationEffect();
            // The damage has no attacking card, so abilities that only answer a living source,
            // such as LavaSubmerge, ignore it.
            yield return new WaitForSeconds(0.1f); yield return base.Card.TakeDamage(1,null);
            yield return base.LearnAbility(0f);
            yield break;
        }
    }

    public class AcidShooterAbility : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            // A target killed by this hit is not given the effect.
            if (target.Dead)
            {
                return false;
            }
            return base.Card.HasAbility(ability);
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            // Evolving cards are excluded, and so are cards that already have Acid or carry
            // ProtectAcid, so the ability is never stacked twice.
            bool flag = target != null && target.LacksTrait(Trait.Evolve) &&
                        target.LacksAbility(AcidAbility.ability) &&
                        target.LacksAbility(ProtectAcid.ability);
            if (flag)
            {
                Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, true);
                yield return new WaitForSeconds(0.1f);
                base.Card.Anim.LightNegationEffect();
                yield return base.PreSuccessfulTriggerSequence();
                CardModificationInfo cardModificationInfo = new CardModificationInfo(AcidAbility.ability);
                // A temporary mod changes only this card instance, not the deck's card.
                target.AddTemporaryMod(cardModificationInfo);
                target.Anim.PlayTransformAnimation();
                yield return new WaitForSeconds(0.1f);
                yield return base.LearnAbility(0.1f);
                // SwitchToView locks the camera, so it is unlocked here once the sequence ends.
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            }
            yield break;
        }

    }

    public class RandomRare : AbilityBehaviour
    {
        public List<CardInfo> rares = new List<CardInfo>();

        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override IEnumerator OnDrawn()
        {
            // Chest and Mimic cards draw from the pack pool plus the three mimic variants, and the
            // chest itself is taken out of that pool.
            if (base.Card.Info.name == "Terra_Chest" || base.Card.Info.name == "Terra_Mimic")
            {
                // The pool is chosen when the card is drawn; OnResolveOnBoard chooses it for a card
                // that was never drawn.
                this.rares = CardLoader.GetUnlockedCards(CardMetaCategory.GBCPack, CardTemple.Nature);
                this.rares.Add(CardLoader.GetCardByName("Terra_Mimic"));
                this.rares.Add(CardLoader.GetCardByName("Terra_CoMimic"));
                this.rares.Add(CardLoader.GetCardByName("Terra_CrMimic"));
                this.rares.RemoveAll(x => x.name == "Terra_Chest");
            }
            else
            {
                this.rares = CardLoader.GetUnlockedCards(CardMetaCategory.ChoiceNode, CardTemple.Nature);
            }
            yield break;
        }

        public override bool RespondsToDrawn()
        {
            return true;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            if (this.rares.Count == 0)
                yield return this.OnDrawn();
            System.Random random = new System.Random();
            // Next(Count) picks an index from 0 to Count minus 1, which needs Count above zero.
            CardInfo randomcard = rares[random.Next(this.rares.Count)];
            yield return base.PreSuccessfulTriggerSequence();
            yield return new WaitForSeconds(0.3f);
            Singleton<ViewManager>.Instance.SwitchToView(View.Default, false);
            yield return CardSpawner.Instance.SpawnCardToHand(randomcard, 0.25f);
            yield return base.LearnAbility(0.5f);
            yield break;
        }

        public override bool RespondsToResolveOnBoard()
        {
            return true;
        }
    }

    public class DashAbility : DiskCardGame.Strafe
    {
        public override IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
        {
            // This runs after a successful strafe and fills the slot the card just left with a
            // servant.
            IEnumerator enumerator = BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_EyeServant"), oldSlot, 0.1f, true);
            yield return enumerator;
            yield break;
        }

        public override Ability Ability
        {
            get
            {
                return DashAbility.ability;
            }
        }

        public static Ability ability;
    }

    public class Hivemind : DiskCardGame.VariableStatBehaviour
    {
        public override int[] GetStatValues()
        {
            // Only the side the card sits on is counted, and a Crimson card counts itself.
            List<CardSlot> list = this.PlayableCard.Slot.IsPlayerSlot ? Singleton<BoardManager>.Instance.PlayerSlotsCopy : Singleton<BoardManager>.Instance.OpponentSlotsCopy;
            int num = 0;
            foreach (CardSlot cardSlot in list)
            {
                bool flag = cardSlot.Card != null && cardSlot.Card.Info.IsOfTribe(Plugin.Crimson_Tribe);
                if (flag)
                {

                    num++;
                }
            }
            // The values are {attack, health}. Three Crimson cards on the player's side give
            // attack 3, and the health entry is unused because appliesToHealth is false.
            return new int[] { num, 0 };
        }

        public override SpecialStatIcon IconType
        {
            get
            {
                return Hivemind.HiveStatIconID;
            }
        }

        public static void AddSpecialStatIcons()
        {
            StatIconInfo statIconInfo = AbilityExtensions.SetDefaultPart1Ability(AbilityExtensions.SetPixelIcon(AbilityExtensions.SetIcon(StatIconManager.New("Pelvenix_2006.Inscryption.Terrariascryption", "Hivemind", "The value represented with this sigil is equal to the number of Crimson tribes on the board.", typeof(Hivemind)), Tools.LoadTexture("HiveStat"), null), Tools.LoadTexture("HiveStatPixel"), null));
            statIconInfo.appliesToAttack = true;
            statIconInfo.appliesToHealth = false;
            // The same plugin id must be given to both New and Add for the icon to be registered
            // under it.
            Hivemind.HiveStatIconID = StatIconManager.Add("Pelvenix_2006.Inscryption.Terrariascryption", statIconInfo, typeof(Hivemind)).Id;
        }

        public static SpecialStatIcon HiveStatIconID;
    }

    public class IchorSigil : AbilityBehaviour
    {
        public static Texture2D ichorTex;

        public static Ability ability;
        private float timer = 0.1f;

        public static void Init()
        {
            ichorTex = Tools.LoadTexture("IchorParticle");
        }

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            // This matches on the owner's upkeep in the same way as AcidAbility.
            return !base.Card.OpponentCard.Equals(playerUpkeep);
        }

        public override void ManagedFixedUpdate()
        {
            bool flag = base.Card && base.Card.OnBoard && !base.Card.Dead;
            if (flag)
            {
                bool flag2 = this.timer > 0f;
                if (flag2)
                {
                    this.timer -= UnityEngine.Time.deltaTime;
                }
                else
                {
                    this.timer = UnityEngine.Random.Range(0.1f, 0.5f);
                    Tools.SpawnParticlesOnCard(base.Card, IchorSigil.ichorTex, (float)-0.1);
                }
            }
            base.ManagedFixedUpdate();
        }
    }

    public class IchorShooterAbility : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            if (target.Dead)
            {
                return false;
            }
            return base.Card.HasAbility(ability);
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            // Evolving cards are excluded, and so are cards that already have Ichor or carry
            // ProtectIchor.
            bool flag = target != null && target.LacksTrait(Trait.Evolve) &&
                        target.LacksAbility(IchorSigil.ability) &&
                        target.LacksAbility(ProtectIchor.ability);
            if (flag)
            {
                Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, true);
                yield return new WaitForSeconds(0.1f);
                base.Card.Anim.LightNegationEffect();
                yield return base.PreSuccessfulTriggerSequence();
                CardModificationInfo cardModificationInfo = new CardModificationInfo(IchorSigil.ability);
                target.AddTemporaryMod(cardModificationInfo);
                target.Anim.PlayTransformAnimation();
                yield return new WaitForSeconds(0.1f);
                yield return base.LearnAbility(0.1f);
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            }
            yield break;
        }
    }

    public class LavaSubmerge : AbilityBehaviour
    {
        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            // This answers only a source that is still alive. Damage with no source card, such as
            // Acid's, gets no retaliation.
            return source != null && source.Health > 0;
        }

        public override IEnumerator OnTakeDamage(PlayableCard source)
        {
            yield return base.PreSuccessfulTriggerSequence();
            base.Card.Anim.StrongNegationEffect();
            // One point of damage goes back to the attacker, credited to this card.
            yield return new WaitForSeconds(0.55f); yield return source.TakeDamage(1, base.Card);
            yield return base.LearnAbility(0.4f);
            yield break;
        }

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            // At the end of its own turn a face-up card submerges, and at its owner's next upkeep
            // a face-down card resurfaces.
            return !base.Card.OpponentCard.Equals(playerUpkeep) && base.Card.FaceDown;
        }

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, true);
            yield return new WaitForSeconds(0.15f);
            yield return base.PreSuccessfulTriggerSequence();
            base.Card.SetFaceDown(false, false);
            base.Card.UpdateFaceUpOnBoardEffects();
            this.OnResurface();
            yield return new WaitForSeconds(0.3f);
            // After resurfacing the card takes the lowest priority value again, and while
            // submerged it holds the highest.
            this.triggerPriority = int.MinValue;
            yield break;
        }

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            return !base.Card.OpponentCard.Equals(playerTurnEnd) && !base.Card.FaceDown;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, true);
            yield return new WaitForSeconds(0.15f);
            // Only acts 1 and 2 get a new cardback, so in other acts the card flips over with its
            // current back.
            if (Tools.GetActAsInt() == 1)
            {
                base.Card.SetCardback(Tools.LoadTexture("LavaborneCardback"));
            }
            if (Tools.GetActAsInt() == 2)
            {
                base.Card.SetCardback(Tools.LoadTexture("LavaborneCardbackPixel"));
            }
            base.Card.SetFaceDown(true, false);
            yield return new WaitForSeconds(0.3f);
            yield return base.LearnAbility(0f);
            this.triggerPriority = int.MaxValue;
            yield break;
        }

        /// <summary>
        /// Subclasses can add behaviour here. It runs after the card is face up and its face-up
        /// effects are refreshed.
        /// </summary>
        protected virtual void OnResurface()
        {
        }

        public static Ability ability;

        private int triggerPriority = int.MinValue;

        public override int Priority
        {
            get
            {
                return this.triggerPriority;
            }
        }

        public override Ability Ability
        {
            get
            {
                return LavaSubmerge.ability;
            }
        }
    }
}
