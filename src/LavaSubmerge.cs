/*
 * Lets a card dive under lava. At the end of its owner's turn, the card gets a lava cardback and
 * flips face-down. At its owner's next upkeep it flips face-up again and calls the virtual
 * OnResurface hook. Whenever a living card damages it, it deals 1 damage back to that card. The
 * shared triggerPriority field is set to int.MaxValue after each dive and back to int.MinValue
 * after each resurfacing. Priority reports that field.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace Terrariascryption
{
    public class LavaSubmerge : AbilityBehaviour
    {
        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            // Retaliation needs an attacking card that is still alive after its own attack has
            // resolved.
            return source != null && source.Health > 0;
        }

        public override IEnumerator OnTakeDamage(PlayableCard source)
        {
            yield return base.PreSuccessfulTriggerSequence();
            base.Card.Anim.StrongNegationEffect();
            // The card hits back for exactly 1 damage and names itself as the source.
            yield return new WaitForSeconds(0.55f); yield return source.TakeDamage(1, base.Card);
            yield return base.LearnAbility(0.4f);
            yield break;
        }

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            // The card resurfaces only on its owner's upkeep, and only if it is face-down.
            return !base.Card.OpponentCard.Equals(playerUpkeep) && base.Card.FaceDown;
        }

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, true);
            yield return new WaitForSeconds(0.15f);
            yield return base.PreSuccessfulTriggerSequence();
            base.Card.SetFaceDown(false, false);
            base.Card.UpdateFaceUpOnBoardEffects();
            // Subclasses can hook in here; the call comes after the card is face-up and its
            // on-board effects have been refreshed.
            this.OnResurface();
            yield return new WaitForSeconds(0.3f);
            this.triggerPriority = int.MinValue;
            yield break;
        }

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            // The card dives only at the end of its owner's turn, and only if it is face-up, so it
            // never dives twice in a row.
            return !base.Card.OpponentCard.Equals(playerTurnEnd) && !base.Card.FaceDown;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, true);
            yield return new WaitForSeconds(0.15f);
            // Act 1 and act 2 each get their own cardback texture. Any other act value flips the
            // card with its cardback unchanged.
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
            // The priority stays at int.MaxValue for as long as the card is submerged, until the
            // upkeep handler lowers it again.
            this.triggerPriority = int.MaxValue;
            yield break;
        }

        protected virtual void OnResurface()
        {
        }

        public static Ability ability;

        /// <summary>
        /// Every new instance starts at the lowest priority.
        /// </summary>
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
