/*
 * Plays one of three headline star animations chosen by sex and index. Each call destroys the
 * previously registered clip before loading, registering and cross-fading to the new one, so at
 * most one such clip is held. Removing the style destroys the current clip.
 */
using PrideLor.Client.Loader;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// 头条明星
    /// </summary>
    public class PlayerStarShowHeadlineStyle : PlayerStyle
    {        
        /// <summary>
        /// Clip currently registered on the animation. ReleaseCurClip destroys it but leaves the
        /// name set, and the next PlayAnimation overwrites it.
        /// </summary>
        private string m_ClipName;

        public override PlayerStyleType StyleType
        {
            get { return PlayerStyleType.StarShowHeadline; }
        }

        public override void OnAwake()
        {
            if (AnimationLoader.StarShowAniExist && OwnerPlayer != null && OwnerPlayer.BodyCreated)
            {
                OnBodyCreated();
            }
        }

        public override void BeRemoved()
        {
            base.BeRemoved();

            ReleaseCurClip();
        }

        void ReleaseCurClip()
        {
            if (!string.IsNullOrEmpty(m_ClipName))
            {
                OwnerAni.DestroyClip(m_ClipName);
            }
        }

        public void PlayAnimation(Sex_Type sexType, int index)
        {
            if (OwnerAni != null)
            {
                ReleaseCurClip();
                // For example, Female with index 1 gives StarShow_Female_2. Index 3 gives null,
                // which logs a warning, and the old clip has already been destroyed.
                m_ClipName = GetAniName(sexType, index);
                if (!string.IsNullOrEmpty(m_ClipName))
                {
                    AnimationClip clip = AnimationLoader.GetAnimationClip(m_ClipName);
                    if (clip != null)
                    {
                        OwnerAni.AddClip(clip, m_ClipName, WrapMode.Once, 2, 0);
                        OwnerAni.CrossFade(m_ClipName);
                    }
                }
                else
                {
                    Debug.LogWarning("PlayerStarShowHeadlineStyle.PlayAnimation m_ClipName can not be null or empty");
                }
            }
        }

        string GetAniName(Sex_Type sexType, int index)
        {
            // Any sex other than Male takes the female clip.
            bool isMale = sexType == Sex_Type.Male;
            switch (index)
            {
                case 0:
                    return isMale ? AnimationLoader.StarShow_Male_1 : AnimationLoader.StarShow_Female_1;
                case 1:
                    return isMale ? AnimationLoader.StarShow_Male_2 : AnimationLoader.StarShow_Female_2;
                case 2:
                    return isMale ? AnimationLoader.StarShow_Male_3 : AnimationLoader.StarShow_Female_3;
                default:
                    return null;
            }
        }
    }
}
