/*
 * Reads images embedded in the calling assembly's manifest resources and turns them into
 * point-filtered Texture2D objects. It can also wrap a texture as a sprite for the whole image.
 * LoadTex chains the byte extraction and the image decoding.
 */
using System.IO;
using System.Reflection;
using UnityEngine;

namespace TalkingCardUtility
{
    public static class TextureLoadUtility
    {
        public static Sprite ConvertTexToSprite(this Texture2D tex, Vector2? pivot = null)
        {
            // With no pivot given, the sprite pivots on its centre.
            Vector2 spritePivot = new Vector2(0.5f, 0.5f);
            if (pivot != null)
            {
                spritePivot = pivot.Value;
            }
            tex.filterMode = FilterMode.Point;
            // The sprite covers the whole texture at 100 pixels per unit, and point filtering
            // keeps pixel art sharp.
            return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), spritePivot, 100f);
        }

        public static Texture2D LoadTex(string path)
        {
            byte[] imageData = TextureLoadUtility.ExtractEmbeddedResource(path);
            // The 2x2 size is only a starting size; LoadImage resizes the texture to the decoded
            // image.
            Texture2D texture = new Texture2D(2, 2);
            ImageConversion.LoadImage(texture, imageData);
            texture.filterMode = FilterMode.Point;
            return texture;
        }

        public static byte[] ExtractEmbeddedResource(string filePath)
        {
            // Both kinds of separator become dots to match manifest resource names, so
            // "Art/Acid.png" turns into "Art.Acid.png".
            filePath = filePath.Replace("/", ".");
            filePath = filePath.Replace("\\", ".");
            // When called from LoadTex, the calling assembly is the one that contains LoadTex.
            Assembly callingAssembly = Assembly.GetCallingAssembly();
            byte[] resource;
            using (Stream manifestResourceStream = callingAssembly.GetManifestResourceStream(filePath))
            {
                if (manifestResourceStream == null)
                {
                    // A resource name that does not exist yields null instead of an exception.
                    resource = null;
                }
                else
                {
                    resource = new byte[manifestResourceStream.Length];
                    // The whole stream length is requested in a single Read call.
                    manifestResourceStream.Read(resource, 0, resource.Length);
                }
            }
            return resource;
        }
    }
}
