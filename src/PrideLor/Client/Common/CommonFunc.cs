/*
 * Stateless helpers shared across screens; the only field is a fixed 1970 UTC epoch. The time
 * methods turn seconds counted from that epoch into local DateTime values and back. The layer
 * methods walk a GameObject hierarchy recursively, and the text methods scan a string char by char
 * for wide characters, CJK ideographs or ASCII letters and digits. The remaining methods map enum
 * values to tip keys, sprite names, colours and bonus levels. Only the SetLayer overloads call one
 * another, and both shorter ones end in the four-argument form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Helpers shared across screens: time conversion, layers, scales, text checks and names.
    /// </summary>
    public class CommonFunc
    {
        /// <summary>
        /// Marked Utc so that adding seconds gives a UTC instant, which the converters then shift
        /// to local time.
        /// </summary>
        private static readonly DateTime s_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Passing false leaves out the byte order mark, so GetPreamble is empty. Each call builds
        /// a new instance.
        /// </summary>
        public static Encoding GetCharsetEncoding()
        {
            return new UTF8Encoding(false);
        }

        /// <summary>
        /// A negative value gives a time before 1970, for example -60 gives one minute before the
        /// epoch, shown in local time.
        /// </summary>
        public static DateTime GetDateTimeByInt32From1970(int seconds)
        {
            return s_Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static DateTime GetDateTimeByUnsignedInt32From1970(uint seconds)
        {
            return s_Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static DateTime GetDateTimeByInt64From1970(long seconds)
        {
            return s_Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static DateTime ConvertSecondToDateTime(long seconds)
        {
            return s_Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static long ConvertDateTimeToSecond(DateTime time)
        {
            // ToUniversalTime treats a DateTime of Unspecified kind as local. The cast drops the
            // fraction, so 59.9 seconds past the epoch gives 59.
            return (long)(time.ToUniversalTime() - s_Epoch).TotalSeconds;
        }

        public static uint Int2UInt(int value)
        {
            // Negative input clamps to zero instead of wrapping, so -5 gives 0 and 7 gives 7.
            return value < 0 ? 0u : (uint)value;
        }

        public static void SetLayer(GameObject go, GameLayer layer)
        {
            // Keeping NONE means no layer is spared.
            SetLayer(go, layer, false, GameLayer.NONE);
        }

        public static void SetLayer(GameObject go, GameLayer layer, bool recursive)
        {
            SetLayer(go, layer, recursive, GameLayer.NONE);
        }

        /// <summary>
        /// Puts the object (and its children when recursive) on the layer; objects on the kept
        /// layer stay where they are.
        /// </summary>
        public static void SetLayer(GameObject go, GameLayer layer, bool recursive, GameLayer keepLayer)
        {
            // A NONE target leaves the whole hierarchy unchanged, children included.
            if (go == null || layer == GameLayer.NONE)
            {
                return;
            }
            // Only the object on the kept layer is spared. When recursive, its children are still
            // visited and moved.
            if (keepLayer == GameLayer.NONE || go.layer != (int)keepLayer)
            {
                go.layer = (int)layer;
            }
            if (recursive)
            {
                Transform trans = go.transform;
                for (int i = 0; i < trans.childCount; ++i)
                {
                    // Children always recurse with recursive set to true, so the whole subtree is
                    // walked.
                    SetLayer(trans.GetChild(i).gameObject, layer, true, keepLayer);
                }
            }
        }

        /// <summary>
        /// The scale that shows a texture at its own pixel size.
        /// </summary>
        public static Vector3 GetTextureScale(Texture tex)
        {
            if (tex == null)
            {
                return Vector3.one;
            }
            // A 256×128 texture gives (256, 128, 1).
            return new Vector3(tex.width, tex.height, 1f);
        }

        /// <summary>
        /// The product of the local scales from the object up to its root.
        /// </summary>
        public static Vector3 GetRootScale(GameObject go)
        {
            // A null object gives (1, 1, 1). A child with scale 2 under a parent with scale 0.5
            // gives 1 on that axis.
            Vector3 scale = Vector3.one;
            Transform trans = go != null ? go.transform : null;
            while (trans != null)
            {
                scale = Vector3.Scale(scale, trans.localScale);
                trans = trans.parent;
            }
            return scale;
        }

        public static void SetTransOffset(Transform trans, Transform parent, Vector3 localPos)
        {
            if (trans == null)
            {
                return;
            }
            // Setting parent keeps the world position, so the next line overwrites it to make
            // localPos the final offset inside the parent.
            trans.parent = parent;
            trans.localPosition = localPos;
        }

        public static float GetMeshFilterWidth(MeshFilter filter)
        {
            if (filter == null || filter.sharedMesh == null)
            {
                return 0f;
            }
            // The mesh bounds are in mesh space, so the object's scale is not applied to this
            // width.
            return filter.sharedMesh.bounds.size.x;
        }

        public static bool HasChinese(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            foreach (char c in text)
            {
                // Only the basic CJK Unified Ideographs block counts; CJK punctuation and
                // full-width characters return false.
                if (c >= 0x4e00 && c <= 0x9fa5)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsAlphabetOrNumStr(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            foreach (char c in text)
            {
                // Accented letters and full-width digits fail, because only the ASCII ranges pass.
                // Empty input also returns false.
                if (!((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Display length: a wide (non-ASCII) character counts two.
        /// </summary>
        public static int GetLength(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            int len = 0;
            foreach (char c in text)
            {
                // Counts UTF-16 units, so "ab中" gives 1 + 1 + 2 = 4, and a surrogate pair counts
                // 4.
                len += c > 0x7f ? 2 : 1;
            }
            return len;
        }

        /// <summary>
        /// Combo bonus level reached by a count of consecutive perfects.
        /// </summary>
        public static ContinuousBeatBonus CalcuPerfectBonus(int count)
        {
            // Thresholds are tested from the highest down, so 35 gives Lv3, 80 gives Lv5 and 4
            // gives None.
            if (count >= 80) return ContinuousBeatBonus.Lv5;
            if (count >= 50) return ContinuousBeatBonus.Lv4;
            if (count >= 30) return ContinuousBeatBonus.Lv3;
            if (count >= 10) return ContinuousBeatBonus.Lv2;
            if (count >= 5) return ContinuousBeatBonus.Lv1;
            return ContinuousBeatBonus.None;
        }

        /// <summary>
        /// Tip key of a currency's name.
        /// </summary>
        public static string GetMoneyName(Money_Type type)
        {
            switch (type)
            {
                // Returns tip keys, not display text. Any other type gives an empty key.
                case Money_Type.MB: return "All_MCoin";
                case Money_Type.MBbind: return "All_BindMCoin";
                case Money_Type.GoldCoin: return "All_GoldCoin";
                default: return string.Empty;
            }
        }

        public static string GetMallCoinSpriteName(Money_Type type)
        {
            switch (type)
            {
                case Money_Type.MB: return "icon_mb";
                case Money_Type.MBbind: return "icon_mbbind";
                case Money_Type.GoldCoin: return "icon_gold";
                default: return string.Empty;
            }
        }

        public static string GetGradeSpriteName(RoomDanceGrade grade)
        {
            // Builds "grade_" plus the member's name in lower case, and an empty string for None.
            return grade == RoomDanceGrade.None ? string.Empty : "grade_" + grade.ToString().ToLower();
        }

        /// <summary>
        /// Cloth parts that may be taken off and left empty (the body parts must always be worn).
        /// </summary>
        public static bool InUnequipType(ItemCloth_Type type)
        {
            // True for every part except head, face, body and leg.
            return type != ItemCloth_Type.ItemCloth_Type_Head && type != ItemCloth_Type.ItemCloth_Type_Face
                && type != ItemCloth_Type.ItemCloth_Type_Body && type != ItemCloth_Type.ItemCloth_Type_Leg;
        }

        public static bool IsExpGene(ushort geneId)
        {
            // Ids 1 to 100 are exp genes and anything above is special, so 0 is neither.
            return geneId >= 1 && geneId <= 100;
        }

        public static bool IsSpecialGene(ushort geneId)
        {
            return geneId > 100;
        }

        public static Color GetColor(eChatTextColor color)
        {
            switch (color)
            {
                case eChatTextColor.ChatColor_Purple: return new Color(0.8f, 0.4f, 1f);
                case eChatTextColor.ChatColor_SkyBlue: return new Color(0.5f, 0.85f, 1f);
                case eChatTextColor.ChatColor_Blue: return new Color(0.2f, 0.4f, 1f);
                case eChatTextColor.ChatColor_Yellow: return new Color(1f, 0.85f, 0.2f);
                case eChatTextColor.ChatColor_DarkYellow: return new Color(0.8f, 0.65f, 0.1f);
                case eChatTextColor.ChatColor_LightColor: return new Color(1f, 0.7f, 0.3f);
                case eChatTextColor.ChatColor_Green: return new Color(0.4f, 0.9f, 0.6f);
                case eChatTextColor.ChatColor_BrightGreen: return new Color(0.6f, 1f, 0.3f);
                // Any unlisted colour falls back to white.
                default: return Color.white;
            }
        }

        public static string GetCorrectWWWDir(string dir, string file)
        {
            string path = (dir ?? string.Empty) + file;
            if (path.Contains("://"))
            {
                return path;
            }
            return "file://" + path;
        }

        public static List<Transform> GetChildren(Transform parent, bool includeInactive)
        {
            List<Transform> list = new List<Transform>();
            if (parent == null)
            {
                return list;
            }
            for (int i = 0; i < parent.childCount; ++i)
            {
                Transform child = parent.GetChild(i);
                // activeSelf is the child's own flag, so an active child under an inactive parent
                // is still listed.
                if (includeInactive || child.gameObject.activeSelf)
                {
                    list.Add(child);
                }
            }
            return list;
        }

        public static bool IsCollectionNullOrEmpty(ICollection collection)
        {
            // A null collection counts as empty.
            return collection == null || collection.Count == 0;
        }

        public static int SortTransformByName(Transform a, Transform b)
        {
            // The comparison is ordinal, so upper-case names sort before lower-case ones and
            // "item10" sorts before "item2".
            return string.CompareOrdinal(a.name, b.name);
        }

        /// <summary>
        /// No official iPhone build here.
        /// </summary>
        public static bool IsiPhoneOfficial()
        {
            return false;
        }
    }
}
