using System;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Prefab;
using UnityEngine;

namespace PrideLor.Client.Logic.MediaPlayer
{
    /// <summary>
    /// Drives the world's music player (MediaPlayerControl, which plays through an AudioSource):
    /// screens hang it on their dock, and scenes with their own music stop and restart it.
    /// </summary>
    public class MediaPlayerMgr
    {
        private class MediaPlayerPrefab : DynamicPrefabMgrBase
        {
            protected override string PrefabName
            {
                get { return "UI/MediaPlayer"; }
            }

            protected override Type ControlType
            {
                get { return typeof(MediaPlayerControl); }
            }

            public bool Load()
            {
                return LoadPrefab();
            }
        }

        private static MediaPlayerPrefab s_Player = new MediaPlayerPrefab();

        /// <summary>
        /// Loads the player the first time, moves it to the dock and starts the music if none plays.
        /// </summary>
        public static void AttachMedia(Transform dock)
        {
            if (s_Player.Load())
            {
                Messenger<Transform>.Broadcast("MEDIA_PLAYER_ATTACH", dock);
            }
        }

        /// <summary>
        /// Moves the player back home; the music goes on.
        /// </summary>
        public static void DettachMedia()
        {
            Messenger.Broadcast("MEDIA_PLAYER_DEATTACH");
        }

        public static void StartMusic()
        {
            Messenger.Broadcast("MEDIA_PLAYER_START");
        }

        public static void StopMusic()
        {
            Messenger.Broadcast("MEDIA_PLAYER_STOP");
        }

        public static void Pause()
        {
            Messenger.Broadcast("MEDIA_PLAYER_PAUSE");
        }

        public static void Resume()
        {
            Messenger.Broadcast("MEDIA_PLAYER_RESUME");
        }
    }
}
