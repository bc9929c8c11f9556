/*
 * Ability behaviour with no trigger logic that only binds a static ability id.
 */
using DiskCardGame;

namespace Terrariascryption;

public class ProtectIchor : AbilityBehaviour
{
    public static Ability ability;
    public override Ability Ability => ability;
}
