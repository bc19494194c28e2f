using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Logic.Amusement
{
    /// <summary>
    /// Requests from the scene, vehicle and item code to the amusement room window, sent as the
    /// Messenger events the window listens to while it is enabled (no window: nothing happens).
    /// </summary>
    public static class AmusementMgr
    {
        public static void RequestStopPose()
        {
            Messenger.Broadcast("AMUSEMENT_REQUEST_STOP_POST");
        }

        public static void ChangeToDeviceUI(BehaviourUIType behaviourUIType)
        {
            Messenger<BehaviourUIType>.Broadcast("AMUSEMENT_CHANGE_TO_DEVICE_UI", behaviourUIType);
        }

        public static void ChangeToRoomUI()
        {
            Messenger.Broadcast("AMUSEMENT_CHANGE_TO_ROOM_UI");
        }

        public static void ChangeOnDeviceUI(bool show)
        {
            Messenger<bool>.Broadcast("AMUSEMENT_CHANGE_ON_DEVICE_UI", show);
        }

        public static void ChangeDeviceInviteBtn(List<int> sceneItem, bool forbidden)
        {
            Messenger<List<int>, bool>.Broadcast("AMUSEMENT_CHANGE_DEVICE_INVITE_BUTTON", sceneItem, forbidden);
        }

        public static void ShowPhotoMode(bool isShow)
        {
            Messenger<bool>.Broadcast("AMUSEMENT_SHOW_PHOTO_MODE", isShow);
        }

        /// <summary>
        /// The room windows' vehicle control follows the main player getting on or off.
        /// </summary>
        public static void ChangeVehicleUI(bool onVehicle)
        {
            Messenger<bool>.Broadcast("VEHICLE_CHANGE_UI", onVehicle);
        }
    }
}
