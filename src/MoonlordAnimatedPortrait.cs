/*
 * Empty behaviour that the Moonlord attack patch uses only as a marker to find the portrait's
 * animator.
 */
using DiskCardGame;

namespace Terrariascryption;

public class MoonlordAnimatedPortrait : ManagedBehaviour
{
    
}
