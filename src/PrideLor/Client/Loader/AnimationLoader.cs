/*
 * Keeps animation clips cached while anything needs them, with a hold count per clip name. Scene
 * loaders pass a name list per AniSet to LoadSet, which clears that set's previous list and then
 * holds each new clip. ClearSet and ReleaseSingleAnimation give holds back, and a clip leaves the
 * cache when its count reaches zero. The load methods return coroutines, so nothing changes until
 * the caller steps them. Holds are shared, so a clip two sets need survives clearing one of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads the animation clips ("Animation/&lt;name&gt;" through the engine's Resources) by scene
    /// set and one by one. A clip stays loaded while any set or single load holds it; the world and
    /// guide sets are resident and load on first use. Loads step one clip per frame.
    /// </summary>
    public class AnimationLoader
    {
        /// <summary>
        /// Resources path prefix: clip "boy_hello" loads from Animation/boy_hello, while the cache
        /// and counts use the bare name.
        /// </summary>
        private const string ANIMATION_DIR = "Animation/";

        #region clip names
        public const string StandWorldBoy = "boy_world_stand";
        public const string StandWorldGirl = "girl_world_stand";
        public const string DressBoy = "boy_dress";
        public const string DressGirl = "girl_dress";
        public const string DressBehind = "dress_behind";
        public const string StandRoomBoy_A = "boy_room_stand_a";
        public const string StandRoomGirl_A = "girl_room_stand_a";
        public const string HelloBoy = "boy_hello";
        public const string HelloGirl = "girl_hello";
        public const string MissBoy = "boy_miss";
        public const string MissGirl = "girl_miss";
        public const string StartDance = "guide_start_dance";
        public const string HandbookPreviewPoseBoy = "boy_handbook_pose";
        public const string HandbookPreviewPoseGirl = "girl_handbook_pose";
        public const string BIG_MAMA_NPC_DANCE = "bigmama_npc_dance";
        public const string StudioSingleBoy = "boy_studio_single_";
        public const string StudioSingleGirl = "girl_studio_single_";
        public const string StudioMultiBoy = "boy_studio_multi_";
        public const string StudioMultiGirl = "girl_studio_multi_";
        public const string StarShow_Male_1 = "boy_starshow_1";
        public const string StarShow_Male_2 = "boy_starshow_2";
        public const string StarShow_Male_3 = "boy_starshow_3";
        public const string StarShow_Female_1 = "girl_starshow_1";
        public const string StarShow_Female_2 = "girl_starshow_2";
        public const string StarShow_Female_3 = "girl_starshow_3";
        #endregion

        /// <summary>
        /// Keys of s_Sets; each value owns one list of held clips, and loading that value again
        /// replaces its list.
        /// </summary>
        private enum AniSet
        {
            World,
            Guide,
            Room,
            Stage,
            WeddingOut,
            CeremonyOut,
            BigMama,
            Studio,
            StudioSingle,
            StudioGroup,
            StarShow,
            Handbook,
            RoleCreate,
        }

        /// <summary>
        /// Dance states of the guide show, by state key; DanceAniSequence lists the keys in play
        /// order. No motion-machine data is shipped, so both stay empty.
        /// </summary>
        public static Dictionary<string, AniState> s_AniStates = new Dictionary<string, AniState>();

        public static List<string> DanceAniSequence { get; private set; }

        /// <summary>
        /// Clip name to loaded clip; an entry exists exactly while s_ClipRefs has a count for the
        /// name, and may hold null when the resource was not found.
        /// </summary>
        private static Dictionary<string, AnimationClip> s_Clips = new Dictionary<string, AnimationClip>();
        /// <summary>
        /// Holds per clip name, summed over every set list and every single load; a name is present
        /// only with a count of at least one.
        /// </summary>
        private static Dictionary<string, int> s_ClipRefs = new Dictionary<string, int>();
        /// <summary>
        /// Names each set currently holds, without duplicates, so clearing a set gives back exactly
        /// one hold per name.
        /// </summary>
        private static Dictionary<AniSet, List<string>> s_Sets = new Dictionary<AniSet, List<string>>();

        #region exist flags
        public static bool WorldAniExist
        {
            get
            {
                // The first read loads all five clips within this frame; later reads find the set
                // and return at once.
                LoadResidentSet(AniSet.World, new string[] { StandWorldBoy, StandWorldGirl, DressBoy, DressGirl, DressBehind });
                // True whether or not the clips were found, since a missing resource is cached as
                // null.
                return true;
            }
        }

        public static bool GuideAniExist
        {
            get
            {
                LoadResidentSet(AniSet.Guide, new string[] { StartDance, HelloBoy, HelloGirl, MissBoy, MissGirl });
                return true;
            }
        }

        /// <summary>
        /// These turn true on the first step of the matching load, before all its clips are held,
        /// and false once the set is cleared; they do not tell whether clips were found.
        /// </summary>
        public static bool WeddingAniExist { get { return s_Sets.ContainsKey(AniSet.WeddingOut); } }
        public static bool CeremonyAniExist { get { return s_Sets.ContainsKey(AniSet.CeremonyOut); } }
        public static bool BigMamaAniExist { get { return s_Sets.ContainsKey(AniSet.BigMama); } }
        public static bool StudioAniExist { get { return s_Sets.ContainsKey(AniSet.Studio); } }
        public static bool StarShowAniExist { get { return s_Sets.ContainsKey(AniSet.StarShow); } }
        public static bool HandbookAniExist { get { return s_Sets.ContainsKey(AniSet.Handbook); } }
        #endregion

        #region scene sets
        public static IEnumerator LoadRoomSceneAnimation()
        {
            // Room and studio share four clips, so with both loaded "boy_hello" has two holds and
            // clearing one scene leaves it cached.
            return LoadSet(AniSet.Room, new string[] { StandRoomBoy_A, StandRoomGirl_A, HelloBoy, HelloGirl });
        }

        public static IEnumerator LoadWeddingOutSceneAnimation()
        {
            return LoadSet(AniSet.WeddingOut, new string[] { StandRoomBoy_A, StandRoomGirl_A });
        }

        public static IEnumerator LoadCeremonyOutSceneAnimation()
        {
            return LoadSet(AniSet.CeremonyOut, new string[] { StandRoomBoy_A, StandRoomGirl_A });
        }

        public static IEnumerator LoadBigMamaSceneAnimation()
        {
            return LoadSet(AniSet.BigMama, new string[] { StandRoomBoy_A, StandRoomGirl_A, BIG_MAMA_NPC_DANCE });
        }

        public static IEnumerator LoadStudioSceneAnimation()
        {
            return LoadSet(AniSet.Studio, new string[] { StandRoomBoy_A, StandRoomGirl_A, HelloBoy, HelloGirl });
        }

        /// <summary>
        /// Replaces the solo studio clips with the given action ids for the sex, and for the other
        /// sex as well when bothSexes is set.
        /// </summary>
        public static IEnumerator LoadStudioSceneSingleAnimation(List<string> actionIds, bool isBoy, bool bothSexes)
        {
            List<string> names = new List<string>();
            if (actionIds != null)
            {
                string prefix = isBoy ? StudioSingleBoy : StudioSingleGirl;
                for (int i = 0; i < actionIds.Count; i++)
                {
                    names.Add(prefix + actionIds[i]);
                    if (bothSexes)
                    {
                        // Example: ids ["3"], isBoy false, bothSexes true give
                        // "girl_studio_single_3" then "boy_studio_single_3".
                        names.Add((isBoy ? StudioSingleGirl : StudioSingleBoy) + actionIds[i]);
                    }
                }
            }
            // This replaces the whole StudioSingle list, so clips of the previous actions lose
            // their hold.
            return LoadSet(AniSet.StudioSingle, names);
        }

        /// <summary>
        /// Replaces the group studio clips with the given full clip names.
        /// </summary>
        public static IEnumerator LoadStudioSceneGroupAnimation(List<string> clipNames)
        {
            // The caller's list is read only as the coroutine steps, so changing it before the
            // load ends changes what loads.
            return LoadSet(AniSet.StudioGroup, clipNames);
        }

        public static IEnumerator LoadStarShowSceneAnimation(List<string> agentAniList)
        {
            List<string> names = new List<string>(new string[] { StarShow_Male_1, StarShow_Male_2, StarShow_Male_3,
                StarShow_Female_1, StarShow_Female_2, StarShow_Female_3 });
            if (agentAniList != null)
            {
                names.AddRange(agentAniList);
            }
            return LoadSet(AniSet.StarShow, names);
        }

        public static IEnumerator LoadHandbookPoseAnimation(bool isBoy)
        {
            return LoadSet(AniSet.Handbook, new string[] { isBoy ? HandbookPreviewPoseBoy : HandbookPreviewPoseGirl });
        }

        public static IEnumerator LoadRoleCreateAnimation()
        {
            return LoadSet(AniSet.RoleCreate, new string[] { StandWorldBoy, StandWorldGirl, HelloBoy, HelloGirl });
        }

        public static void ClearRoomSceneAnimation() { ClearSet(AniSet.Room); }
        public static void ClearStageSceneAnimation() { ClearSet(AniSet.Stage); }
        public static void ClearGuideSceneAnimation() { ClearSet(AniSet.Guide); }
        public static void ClearWeddingOutSceneAnimation() { ClearSet(AniSet.WeddingOut); }
        public static void ClearCeremonyOutSceneAnimation() { ClearSet(AniSet.CeremonyOut); }
        public static void ClearBigMamaSceneAnimation() { ClearSet(AniSet.BigMama); }
        public static void ClearHandbookPoseAnimation() { ClearSet(AniSet.Handbook); }
        public static void ClearRoleCreateAnimation() { ClearSet(AniSet.RoleCreate); }

        public static void ClearStudioSceneAnimation()
        {
            ClearSet(AniSet.Studio);
            ClearSet(AniSet.StudioSingle);
            ClearSet(AniSet.StudioGroup);
        }
        #endregion

        #region single clips
        /// <summary>
        /// Each load holds the clip once; ReleaseSingleAnimation gives one hold back.
        /// </summary>
        public static IEnumerator LoadSingleAnimation(string clipName)
        {
            // Runs on the first step of the coroutine, not when the method is called; an empty
            // name still yields once.
            if (!string.IsNullOrEmpty(clipName))
            {
                HoldClip(clipName);
            }
            yield return null;
        }

        public static void ReleaseSingleAnimation(string clipName)
        {
            if (!string.IsNullOrEmpty(clipName))
            {
                // Call once per LoadSingleAnimation: holds carry no owner, so an extra release
                // takes away a hold a set placed, and the clip can leave the cache while that set
                // still lists it.
                DropClip(clipName);
            }
        }

        /// <summary>
        /// Null unless a set or single load holds the clip.
        /// </summary>
        public static AnimationClip GetAnimationClip(string clipName)
        {
            // Only reads the cache and never loads, so a clip nobody holds gives null even if the
            // resource exists.
            AnimationClip clip = null;
            if (!string.IsNullOrEmpty(clipName))
            {
                s_Clips.TryGetValue(clipName, out clip);
            }
            return clip;
        }
        #endregion

        #region internal
        /// <summary>
        /// The body runs only while stepped. The first step clears the old list and holds the first
        /// clip, and each further step holds one more, so five distinct names take five steps plus
        /// a sixth that ends it.
        /// </summary>
        private static IEnumerator LoadSet(AniSet set, IList<string> clipNames)
        {
            // Clearing first means a clip in both the old and the new list with no other hold
            // drops to zero and is loaded again.
            ClearSet(set);
            List<string> names = new List<string>();
            // Registered before any clip is held, so a coroutine stopped midway leaves a list of
            // exactly the clips held so far, which ClearSet can give back.
            s_Sets[set] = names;
            if (clipNames != null)
            {
                for (int i = 0; i < clipNames.Count; i++)
                {
                    // Null, empty and repeated names are skipped: ["a","a",""] holds "a" once and
                    // stores one name.
                    if (!string.IsNullOrEmpty(clipNames[i]) && !names.Contains(clipNames[i]))
                    {
                        names.Add(clipNames[i]);
                        HoldClip(clipNames[i]);
                        yield return null;
                    }
                }
            }
        }

        private static void LoadResidentSet(AniSet set, string[] clipNames)
        {
            if (!s_Sets.ContainsKey(set))
            {
                // Stepping the coroutine to its end in a loop holds every clip within the current
                // frame.
                IEnumerator itor = LoadSet(set, clipNames);
                while (itor.MoveNext())
                {
                }
            }
        }

        private static void ClearSet(AniSet set)
        {
            List<string> names;
            if (s_Sets.TryGetValue(set, out names))
            {
                s_Sets.Remove(set);
                for (int i = 0; i < names.Count; i++)
                {
                    DropClip(names[i]);
                }
            }
        }

        private static void HoldClip(string clipName)
        {
            int refs;
            s_ClipRefs.TryGetValue(clipName, out refs);
            s_ClipRefs[clipName] = refs + 1;
            // A name cached as null is not retried until its count reaches zero and it leaves the
            // cache.
            if (!s_Clips.ContainsKey(clipName))
            {
                // Resources.Load is synchronous, so the clip is ready when HoldClip returns; the
                // one-clip-per-frame pace comes only from LoadSet's yields.
                AnimationClip clip = Resources.Load<AnimationClip>(ANIMATION_DIR + clipName);
                if (clip != null)
                {
                    clip.name = clipName;
                }
                s_Clips[clipName] = clip;
            }
        }

        private static void DropClip(string clipName)
        {
            int refs;
            if (s_ClipRefs.TryGetValue(clipName, out refs))
            {
                // Example: with two holds a drop leaves one and the clip stays; with one hold the
                // name leaves both maps. A name without a count is ignored.
                if (refs > 1)
                {
                    s_ClipRefs[clipName] = refs - 1;
                }
                else
                {
                    s_ClipRefs.Remove(clipName);
                    s_Clips.Remove(clipName);
                }
            }
        }
        #endregion
    }
}
