/*
 * Gives a variable attack stat that counts the Crimson-tribe cards on the card's own side of the
 * board, including the card itself if it is Crimson. AddSpecialStatIcons registers the icon and
 * stores the resulting id in HiveStatIconID, which IconType returns. It must therefore run before
 * any card shows this stat. Health is never changed.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;

namespace Terrariascryption
{
    public class Hivemind : DiskCardGame.VariableStatBehaviour
    {
        public override int[] GetStatValues()
        {
            // Only the side holding this card is scanned; the opposing side is ignored.
            List<CardSlot> sideSlots = this.PlayableCard.Slot.IsPlayerSlot ? Singleton<BoardManager>.Instance.PlayerSlotsCopy : Singleton<BoardManager>.Instance.OpponentSlotsCopy;
            int crimsonCount = 0;
            foreach (CardSlot cardSlot in sideSlots)
            {
                // Empty slots are skipped, and each occupied slot adds at most one to the count.
                if (cardSlot.Card != null && cardSlot.Card.Info.IsOfTribe(Plugin.Crimson_Tribe))
                {

                    crimsonCount++;
                }
            }
            // For example, three Crimson cards on this side give {3, 0}, which is +3 attack and no
            // change to health, matching the attack-only flags set when the icon is registered.
            return new int[] { crimsonCount, 0 };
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
            StatIconInfo statIconInfo = StatIconManager.New("Pelvenix_2006.Inscryption.Terrariascryption", "Hivemind", "The value represented with this sigil is equal to the number of Crimson tribes on the board.", typeof(Hivemind)).SetIcon(Tools.LoadTexture("HiveStat")).SetPixelIcon(Tools.LoadTexture("HiveStatPixel")).SetDefaultPart1Ability();
            // Together these two flags make the icon change attack but not health.
            statIconInfo.appliesToAttack = true;
            statIconInfo.appliesToHealth = false;
            // The id assigned by StatIconManager.Add is kept, because IconType returns it for
            // every Hivemind card.
            Hivemind.HiveStatIconID = StatIconManager.Add("Pelvenix_2006.Inscryption.Terrariascryption", statIconInfo, typeof(Hivemind)).Id;
        }

        public static SpecialStatIcon HiveStatIconID;
    }
}
