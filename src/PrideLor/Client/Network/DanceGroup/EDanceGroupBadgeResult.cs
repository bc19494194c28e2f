/*
 * Byte result codes for dance group badge and effect operations, where 0 is success.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    public enum EDanceGroupBadgeResult : byte
    {
	    EDanceGroupBadgeResult_Success = 0,			///成功
	    /// <summary>
	    /// Only Success is given a value and the rest count up implicitly, so NoInDG is 1 and
	    /// Notify is 9. Inserting a member here shifts every later code.
	    /// </summary>
	    EDanceGroupBadgeResult_NoInDG,				///没有舞团
	    EDanceGroupBadgeResult_DGNotExist,			///舞团不存在
        EDanceGroupBadgeResult_NoPrivilege,			///没有权限
	    EDanceGroupBadgeResult_NotExistBadgeOrEffect,	///没有勋章或者称号
	    EDanceGroupBadgeResult_NoEnoughRes,			///资源不足
        EDanceGroupBadgeResult_BadgeLock,			///是否锁，佩戴的勋章
	    EDanceGroupBadgeResult_EffectLock,			///是否锁，佩戴的称号
	    EDanceGroupBadgeResult_EffectHasUnlock,		///已经解锁
	    EDanceGroupBadgeResult_Notify,				///通知客户端，有标志发送变质 

    }
}
