/*
 * CreateEgg amusement action with no payload: encode writes nothing and decode reads nothing, so
 * only ActionType identifies it.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Amusement
{
    public class AmusementActionParam_CreateEgg : AmusementActionParam
    {
        public override byte ActionType
        {
            get { return (byte)AmusementActionType.CreateEgg; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {

        }

        public override void DoEncode(NetWriteBuffer DataOut)
        {
        }
    }
}
