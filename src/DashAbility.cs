/*
 * Moves the card like Strafe and then leaves a trail. After each successful move, it creates a
 * fresh Terra_EyeServant card in the slot the card just left. The movement itself is inherited
 * unchanged from Strafe.
 */
using System.Collections;
using DiskCardGame;

namespace Terrariascryption
{
    public class DashAbility : DiskCardGame.Strafe
    {
        public override IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
        {
            yield return BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_EyeServant"), oldSlot, 0.1f, true);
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
}
