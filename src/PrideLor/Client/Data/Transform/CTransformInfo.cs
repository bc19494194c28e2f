/*
 * A single appearance record: a uint ID, a name, then 21 uint slot values (16 body and clothing
 * parts, plus full outfit, special suit and three tattoo slots) read in a fixed order.
 * CTransfomrInfoMgr stores these records by ID and indexes them by AllCloth.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Transform
{
    public class CTransformInfo : IStaticDataBase, IXQFileLoadable
    {
        /// <summary>
        /// Read directly as a uint here, unlike the effect records, which read a signed int and
        /// cast it.
        /// </summary>
        public uint ID { get; set; }
        public string Name { get; set; }
        public uint Hair { get; set; }//发型
        public uint Face { get; set; }//脸型
        public uint Body { get; set; }//上衣
        public uint Gloves { get; set; }//手套
        public uint Leg { get; set; }//下装
        public uint Cap { get; set; }//帽子
        public uint Facial_Content { get; set; }//脸部纹理
        public uint Shoulders { get; set; }//肩膀
        public uint Wing { get; set; }//翅膀
        public uint LeftHand { get; set; }//左手
        public uint RightHand { get; set; }//右手
        public uint Wrist { get; set; }//手腕
        public uint Hip { get; set; }//胯部
        public uint Socks { get; set; }//袜子
        public uint Feet { get; set; }//脚饰
        public uint Skin { get; set; }//肤色

        public uint AllCloth { set; get; }//全身服装
        public uint Suit { set; get; }//特殊服装
        public uint TwoHandTatto { set; get; }//双手纹身
        public uint TwoLegTatto { set; get; }//双腿纹身
        public uint BodyTatto { set; get; }//身体纹身

        /// <summary>
        /// The 21 reads after the name must match the file's column order exactly. One missing read
        /// would shift every later field and each record after it.
        /// </summary>
        public bool Load(XQFileStream xFs)
        {
            ID = xFs.ReadUInt();
            Name = xFs.ReadString();
            Hair = xFs.ReadUInt();
            Face = xFs.ReadUInt();
            Body = xFs.ReadUInt();
            Gloves = xFs.ReadUInt();
            Leg = xFs.ReadUInt();
            Cap = xFs.ReadUInt();
            Facial_Content = xFs.ReadUInt();
            Shoulders = xFs.ReadUInt();
            Wing = xFs.ReadUInt();
            LeftHand = xFs.ReadUInt();
            RightHand = xFs.ReadUInt();
            Wrist = xFs.ReadUInt();
            Hip = xFs.ReadUInt();
            Socks = xFs.ReadUInt();
            Feet = xFs.ReadUInt();
            Skin = xFs.ReadUInt();
            // The manager's cloth link map is keyed by this value, so the last record with a given
            // AllCloth decides which transform an item maps to.
            AllCloth = xFs.ReadUInt();
            Suit = xFs.ReadUInt();
            TwoHandTatto = xFs.ReadUInt();
            TwoLegTatto = xFs.ReadUInt();
            BodyTatto = xFs.ReadUInt();
            return true;
        }
    }
}
