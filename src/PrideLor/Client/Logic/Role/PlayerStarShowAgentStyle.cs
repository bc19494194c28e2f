/*
 * Gives a star show agent a set of standing poses and a greeting action. Once the body exists, the
 * stand clips named by the star show data are registered on the animation and one is played.
 * Update then cross-fades to a random pose every 5 seconds. PlayHello queues a greeting in a
 * single reused clip slot. BeRemoved destroys every clip this style added.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Role
{
    public class PlayerStarShowAgentStyle : PlayerStyle
    {
        #region ClipName
        /// <summary>
        /// Fixed slot the greeting plays in; each new action replaces the clip held there.
        /// </summary>
        private const string c_Hello = "Hello"; 
        #endregion

        /// <summary>
        /// 随机播放的站姿列表
        /// </summary>
        private List<string> mStandAniList;

        /// <summary>
        /// 动作切换时间的随机初始值
        /// </summary>
        private float m_UpdateTimer;

        /// <summary>
        /// Action currently loaded in the Hello slot, so repeating the same action skips reloading.
        /// </summary>
        private string m_HelloAni;

        /// <summary>
        /// 动作切换的间隔
        /// </summary>
        private float m_Interval = 5;

        public override PlayerStyleType StyleType
        {
            get { return PlayerStyleType.StarShowAgent; }
        }

        public override void OnBodyCreated()
        {
            base.OnBodyCreated();

            // Random.Range(0, 50000f) / 10000 gives a start of 0 to 5 seconds, so the first switch
            // comes after 5 minus that value; for example, 3.2 switches after 1.8 seconds.
            m_UpdateTimer = GetRandomInitTimer(50000f, 10000f);

            CStarShowDataMgr dataMgr = StaticData.StarShowDataMgr;
            if (dataMgr != null)
            {
                AddStandAni(dataMgr.AgentActionList);

                RandomStandAni();
            }
        }

        public override void OnAwake()
        {
            // Runs the body setup at once when star show animations are available and the body is
            // already created.
            if (AnimationLoader.StarShowAniExist && OwnerPlayer != null && OwnerPlayer.BodyCreated)
            {
                OnBodyCreated();
            }
        }

        public override void BeRemoved()
        {
            base.BeRemoved();

            if (OwnerAni != null)
            {
                if (mStandAniList != null)
                {
                    for (int i = 0; i < mStandAniList.Count; i++)
                    {
                        OwnerAni.DestroyClip(mStandAniList[i]);
                    }
                }
                // Clearing these means a later PlayHello reloads its clip instead of assuming the
                // slot is still filled.
                mStandAniList = null;

                OwnerAni.DestroyClip(c_Hello);
                m_HelloAni = null;
            }
        }

        public void PlayHello(string action)
        {
            if (OwnerAni != null)
            {
                // Reloads only when the action differs from the loaded one. CrossFadeQueued then
                // starts the greeting after what is playing now.
                if (m_HelloAni != action)
                {
                    OwnerAni.DestroyClip(c_Hello);
                    AnimationClip clip = AnimationLoader.GetAnimationClip(action);
                    if (clip != null)
                    {
                        OwnerAni.AddClip(clip, c_Hello, WrapMode.Once, 3);
                    }
                    m_HelloAni = action;
                }
                OwnerAni.CrossFadeQueued(c_Hello);
            }
            else
            {
                Debug.LogError("PlayerStarShowAgentStyle.PlayHello OwnerAni can not be null");
            }
        }

        private void Update()
        {
            if (OwnerPlayer != null && OwnerPlayer.BodyCreated)
            {
                m_UpdateTimer += Time.deltaTime;
                if (m_UpdateTimer >= m_Interval)
                {
                    // Subtracting the interval keeps the overshoot: 4.9 + 0.2 = 5.1 triggers a
                    // switch and leaves 0.1.
                    m_UpdateTimer -= m_Interval;
                    RandomStandAni();
                }
            }
        }

        /// <summary>
        /// 得到随机的初始动作切换时间
        /// </summary>
        /// <param name="rangeTo">随机的范围</param>
        /// <param name="scale">与秒之间的比率</param>
        /// <returns></returns>
        private float GetRandomInitTimer(float rangeTo, float scale)
        {
            return UnityEngine.Random.Range(0, rangeTo) / scale;
        }

        /// <summary>
        /// 随机播放站姿
        /// </summary>
        private void RandomStandAni()
        {
            if (OwnerAni != null && mStandAniList.Count > 0)
            {
                // The int overload excludes the upper bound, so index runs from 0 to Count - 1.
                int index = UnityEngine.Random.Range(0, mStandAniList.Count);
                OwnerAni.CrossFade(mStandAniList[index]);
            }
        }

        void AddStandAni(List<string> aniList)
        {
            mStandAniList = new List<string>();
            AnimationClip clip = null;
            string aniName = null;
            for (int i = 0; i < aniList.Count; i++)
            {
                aniName = aniList[i];
                clip = AnimationLoader.GetAnimationClip(aniName);
                // Only names whose clip loads are kept, so each list entry has a clip registered
                // under that same name.
                if (clip != null)
                {
                    mStandAniList.Add(aniName);
                    OwnerAni.AddClip(clip, aniName, WrapMode.Once, 2, 0);
                }
            }
        }
    }
}
