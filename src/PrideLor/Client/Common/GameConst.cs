/*
 * Shared animation constants. The idle-state hash is computed once, at type initialization, from a
 * fixed string.
 */
namespace PrideLor.Client.Common
{
    public class GameConst
    {
        /// <summary>
        /// Hash of the first idle animation state, "wait_0".
        /// </summary>
        public static readonly int WAIT_ANIMATION_HASH_0 = NameHash("wait_0");
        public const float CROSS_FADE_FASTER_ANIMATION_TIME = 0.1f;

        private static int NameHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                {
                    // For each char, XOR its 16-bit value into the hash, then multiply; unchecked
                    // lets the product wrap instead of throwing.
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }
    }
}
