/*
 * Request and reply messages for the costume handbook and the cloth effect suit handbook. Every
 * message class can both encode and decode its own body, so one class can serve either direction.
 * Costume list replies carry a ushort count followed by that many records, and they decode into
 * lists that are cleared first. The personal info and set state messages carry an id first, then
 * bytes and bools in a fixed order. In every class, encode and decode handle the fields in the
 * same order, so adding or moving a field means changing both methods. Only the server-to-client
 * classes offer a static CreateMsg factory.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Handbook
{
    #region 服装图鉴

    /// <summary>
    /// Collect, like and dislike counts of one costume in the handbook.
    /// </summary>
    public class HandbookCostumeAmount
    {
        /// <summary>
        /// Costume item type; it leads the record and tells which costume the three counts below
        /// belong to.
        /// </summary>
        public uint mItemType;
        public int mCollectAmount;
        public int mLikeAmount;
        public int mDislikeAmount;

        /// <summary>
        /// Writes the type, then the collect, like and dislike counts; doDecode reads them back in
        /// exactly this order, so a change here must be mirrored there.
        /// </summary>
        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mItemType);
            DataOut.PutInt(mCollectAmount);
            DataOut.PutInt(mLikeAmount);
            DataOut.PutInt(mDislikeAmount);
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            mItemType = DataIn.GetUInt();
            mCollectAmount = DataIn.GetInt();
            mLikeAmount = DataIn.GetInt();
            mDislikeAmount = DataIn.GetInt();
        }
    }

    /// <summary>
    /// Asks for the counts of every costume; the body is empty.
    /// </summary>
    public class GameMsg_C2S_RequestHandbookCostumeInfo : GameMsgBase
    {
        public GameMsg_C2S_RequestHandbookCostumeInfo()
            : base(GameMsgType.MSG_C2S_RequestHandbookCostumeInfo)
        {
        }

        /// <summary>
        /// Nothing is written; the message type by itself carries the request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        /// <summary>
        /// Reads nothing, matching the empty encode.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }

    /// <summary>
    /// A ushort count, then the counts of each costume.
    /// </summary>
    public class GameMsg_S2C_RequestHandbookCostumeInfo : GameMsgBase
    {
        /// <summary>
        /// One entry per costume; the entries are rebuilt on every decode.
        /// </summary>
        public List<HandbookCostumeAmount> mListCostumeAmount = new List<HandbookCostumeAmount>();

        public GameMsg_S2C_RequestHandbookCostumeInfo()
            : base(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count field holds 0 to 65535, so the list must stay within that range for the
            // reader to find every record that follows.
            DataOut.PutUShort((ushort)mListCostumeAmount.Count);
            for (int i = 0; i < mListCostumeAmount.Count; ++i)
            {
                mListCostumeAmount[i].doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first so that decoding into a reused message replaces the old entries
            // instead of appending to them.
            mListCostumeAmount.Clear();
            // The count decides how many four-field records follow; with 0 the list stays empty
            // and nothing more is read.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                // A new record is made for each entry because every decoded record is kept in the
                // list.
                HandbookCostumeAmount amount = new HandbookCostumeAmount();
                amount.doDecode(DataIn);
                mListCostumeAmount.Add(amount);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestHandbookCostumeInfo();
        }
    }

    /// <summary>
    /// Asks for the costumes the player has collected; the body is empty.
    /// </summary>
    public class GameMsg_C2S_RequestMyCollectHandbook : GameMsgBase
    {
        public GameMsg_C2S_RequestMyCollectHandbook()
            : base(GameMsgType.MSG_C2S_RequestMyCollectHandbook)
        {
        }

        /// <summary>
        /// Nothing is written; the message type by itself carries the request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }

    /// <summary>
    /// A ushort count, then the item types of the collected costumes in collecting order.
    /// </summary>
    public class GameMsg_S2C_RequestMyCollectHandbook : GameMsgBase
    {
        /// <summary>
        /// Item types, kept in the order they were received.
        /// </summary>
        public List<uint> mListCollectHandbook = new List<uint>();

        public GameMsg_S2C_RequestMyCollectHandbook()
            : base(GameMsgType.MSG_S2C_RequestMyCollectHandbook)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The same ushort range applies: at most 65535 item types can be counted.
            DataOut.PutUShort((ushort)mListCollectHandbook.Count);
            for (int i = 0; i < mListCollectHandbook.Count; ++i)
            {
                DataOut.PutUInt(mListCollectHandbook[i]);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first so that a reused message holds only the latest reply.
            mListCollectHandbook.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                // Each entry is a single uint item type, added in the order it was received.
                mListCollectHandbook.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestMyCollectHandbook();
        }
    }

    /// <summary>
    /// Asks whether the player has collected, liked or disliked one costume.
    /// </summary>
    public class GameMsg_C2S_RequestCostumePersonalInfo : GameMsgBase
    {
        /// <summary>
        /// The costume handbook id to ask about; it is the whole body.
        /// </summary>
        public uint mHandbookId;

        public GameMsg_C2S_RequestCostumePersonalInfo()
            : base(GameMsgType.MSG_C2S_RequestCostumePersonalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mHandbookId);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mHandbookId = DataIn.GetUInt();
            return true;
        }
    }

    /// <summary>
    /// Reply holding the player's collect, like and dislike flags for one costume.
    /// </summary>
    public class GameMsg_S2C_RequestCostumePersonalInfo : GameMsgBase
    {
        /// <summary>
        /// Tells which costume the three flags below describe.
        /// </summary>
        public uint mHandbookId;
        public bool mCollect;
        public bool mLike;
        public bool mDislike;

        public GameMsg_S2C_RequestCostumePersonalInfo()
            : base(GameMsgType.MSG_S2C_RequestCostumePersonalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Order on the wire: id, then the collect, like and dislike flags; doDecode reads them
            // in the same order.
            DataOut.PutUInt(mHandbookId);
            DataOut.PutBool(mCollect);
            DataOut.PutBool(mLike);
            DataOut.PutBool(mDislike);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mHandbookId = DataIn.GetUInt();
            mCollect = DataIn.GetBool();
            mLike = DataIn.GetBool();
            mDislike = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCostumePersonalInfo();
        }
    }

    /// <summary>
    /// Sets or clears one option of a costume; mType is 1 like, 2 dislike, 3 collect.
    /// </summary>
    public class GameMsg_C2S_RequestSetCostumeState : GameMsgBase
    {
        public uint mHandbookId;
        public byte mType;
        public bool mState;

        public GameMsg_C2S_RequestSetCostumeState()
            : base(GameMsgType.MSG_C2S_RequestSetCostumeState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Body: the id, then the option byte, then the state bool (true sets the option, false
            // clears it).
            DataOut.PutUInt(mHandbookId);
            DataOut.PutByte(mType);
            DataOut.PutBool(mState);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mHandbookId = DataIn.GetUInt();
            mType = DataIn.GetByte();
            mState = DataIn.GetBool();
            return true;
        }
    }

    /// <summary>
    /// Answer to a set request: an error code of 1 is success, any other names a
    /// "HandbookUI_CollectErrorN" tip.
    /// </summary>
    public class GameMsg_S2C_RequestSetCostumeState : GameMsgBase
    {
        public byte mErrorCode;

        public GameMsg_S2C_RequestSetCostumeState()
            : base(GameMsgType.MSG_S2C_RequestSetCostumeState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(mErrorCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is this one byte.
            mErrorCode = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSetCostumeState();
        }
    }

    #endregion

    #region 服饰特效图鉴

    /// <summary>
    /// Asks for the like counts of one effect suit and whether the player liked or disliked it.
    /// </summary>
    public class GameMsg_C2S_RequestClothEffectPersonalInfo : GameMsgBase
    {
        /// <summary>
        /// The effect suit to ask about; it is the whole body.
        /// </summary>
        public uint mClothEffectSuitId;

        public GameMsg_C2S_RequestClothEffectPersonalInfo()
            : base(GameMsgType.MSG_C2S_RequestClothEffectPersonalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mClothEffectSuitId);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mClothEffectSuitId = DataIn.GetUInt();
            return true;
        }
    }

    /// <summary>
    /// Reply with the like and dislike totals of one effect suit and the player's own flags for it.
    /// </summary>
    public class GameMsg_S2C_RequestClothEffectPersonalInfo : GameMsgBase
    {
        public uint mClothEffectSuitId;
        /// <summary>
        /// These counts are unsigned, unlike the int counts of HandbookCostumeAmount.
        /// </summary>
        public uint mLikeAmount;
        public uint mDislikeAmount;
        public bool mLike;
        public bool mDislike;

        public GameMsg_S2C_RequestClothEffectPersonalInfo()
            : base(GameMsgType.MSG_S2C_RequestClothEffectPersonalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Order on the wire: suit id, like count, dislike count, then the player's own like
            // and dislike flags; doDecode reads them in the same order.
            DataOut.PutUInt(mClothEffectSuitId);
            DataOut.PutUInt(mLikeAmount);
            DataOut.PutUInt(mDislikeAmount);
            DataOut.PutBool(mLike);
            DataOut.PutBool(mDislike);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mClothEffectSuitId = DataIn.GetUInt();
            mLikeAmount = DataIn.GetUInt();
            mDislikeAmount = DataIn.GetUInt();
            mLike = DataIn.GetBool();
            mDislike = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestClothEffectPersonalInfo();
        }
    }

    /// <summary>
    /// Sets or clears the like (1) or dislike (2) of an effect suit.
    /// </summary>
    public class GameMsg_C2S_RequestSetClothEffectState : GameMsgBase
    {
        public uint mClothEffectSuitId;
        public byte mType;
        public bool mState;

        public GameMsg_C2S_RequestSetClothEffectState()
            : base(GameMsgType.MSG_C2S_RequestSetClothEffectState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Body: the suit id, then the option byte, then the state bool.
            DataOut.PutUInt(mClothEffectSuitId);
            DataOut.PutByte(mType);
            DataOut.PutBool(mState);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mClothEffectSuitId = DataIn.GetUInt();
            mType = DataIn.GetByte();
            mState = DataIn.GetBool();
            return true;
        }
    }

    /// <summary>
    /// Reply to an effect suit set request: a single error code byte, with no meaning for its
    /// values given in this class.
    /// </summary>
    public class GameMsg_S2C_RequestSetClothEffectState : GameMsgBase
    {
        public byte mErrorCode;

        public GameMsg_S2C_RequestSetClothEffectState()
            : base(GameMsgType.MSG_S2C_RequestSetClothEffectState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(mErrorCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is this one byte, read the same way as the costume set reply's code.
            mErrorCode = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSetClothEffectState();
        }
    }

    #endregion
}
