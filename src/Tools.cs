/*
 * Shared helpers for the mod. The executing assembly is cached lazily and used to load embedded
 * textures by name. The current save mode is mapped to an act number, and an extension method
 * copies a paper card's death particle effect, gives it a custom texture and removes it after six
 * seconds.
 */
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace Terrariascryption;

public static class Tools
{
    public static Assembly _assembly;

    /// <summary>
    /// Resolved on first use and cached in _assembly, so later calls reuse the same assembly.
    /// </summary>
    public static Assembly CurrentAssembly => _assembly ??= Assembly.GetExecutingAssembly();

    public static GameObject Particle;

    /// <summary>
    /// Appends .png only when missing, so both moon and moon.png load moon.png; a null name returns
    /// null without loading anything.
    /// </summary>
    public static Texture2D LoadTexture(string name) => name == null ? null : TextureHelper.GetImageAsTexture(name + (name.EndsWith(".png") ? "" : ".png"), CurrentAssembly);

    /// <summary>
    /// The checks run in order and the first true flag wins: 1 to 3 for the main acts, 4 for
    /// Grimora, 5 for Magnificus, and 0 when none match.
    /// </summary>
    public static int GetActAsInt()
    {
        if (SaveManager.SaveFile.IsPart1)
            return 1;
        if (SaveManager.SaveFile.IsPart2)
            return 2;
        if (SaveManager.SaveFile.IsPart3)
            return 3;
        if (SaveManager.SaveFile.IsGrimora)
            return 4;
        if (SaveManager.SaveFile.IsMagnificus)
            return 5;
        return 0;
    }

    /// <summary>
    /// Does nothing unless the card uses a paper-card animation controller that has a death
    /// particle prefab.
    /// </summary>
    public static void SpawnParticlesOnCard(this PlayableCard target, Texture2D tex, float yOffset = 0)
    {
        if (target.Anim && target.Anim is PaperCardAnimationController)
        {
            var paperCardAnimationController = target.Anim as PaperCardAnimationController;
            if (paperCardAnimationController.deathParticles)
            {
                // A fresh copy is spawned, so the card's own death effect is left as it was.
                var gameObject = Object.Instantiate(paperCardAnimationController.deathParticles);
                var component = gameObject.GetComponent<ParticleSystem>();
                if (component)
                {
                    var main = component.main;

                    component.startColor = Color.white;
                    // The material is copied before its texture is changed, so other users of the
                    // shared material keep their texture.
                    component.GetComponent<ParticleSystemRenderer>().material = new Material(component.GetComponent<ParticleSystemRenderer>().material)
                    {
                        mainTexture = tex
                    };
                    main.startColor = new ParticleSystem.MinMaxGradient(Color.white);
                    gameObject.SetActive(true);
                    gameObject.transform.SetParent(paperCardAnimationController.transform);
                    gameObject.transform.position = paperCardAnimationController.deathParticles.transform.position;
                    gameObject.transform.localScale = paperCardAnimationController.deathParticles.transform.localScale;
                    gameObject.transform.rotation = paperCardAnimationController.deathParticles.transform.rotation;
                    // yOffset raises or lowers the effect from the death particles' usual spot.
                    component.transform.position = new Vector3(component.transform.position.x, component.transform.position.y + yOffset, component.transform.position.z);
                    // The copy is removed after 6 seconds, which gives the particles time to play
                    // out.
                    Object.Destroy(gameObject,6);
                }
            }
        }
    }
}
