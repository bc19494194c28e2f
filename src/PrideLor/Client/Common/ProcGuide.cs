/*
 * Steps count up from None 0; FINISH aliases Finish (1), so the next step continues at 2 and
 * World_ToCompleteQuest ends at 15.
 */
namespace PrideLor.Client.Common
{
	public enum ProcGuide : byte
	{
		None,
		Finish,
		FINISH = Finish,
		World_ToEnterLobby,
		Lobby_ToCreateRoom,
		Lobby_ToConfirmRoom,
		Room_ToEnterMall,
		Mall_ToUseFilter,
		Mall_ToFilterCoat,
		Mall_ToBuyCoat,
		Mall_ToSaveRole,
		Cart_ToPayGoods,
		Cart_ToReturnRoom,
		Room_ToStartDance,
		World_ToPressBoard,
		World_ToPressQuest,
		World_ToCompleteQuest,
	}
}
