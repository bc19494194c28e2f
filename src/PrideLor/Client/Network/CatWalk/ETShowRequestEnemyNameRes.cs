/*
 * Byte-backed results of requesting the opposing team's name, running from Success at 0 through
 * NoEnemy at 5.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowRequestEnemyNameRes : byte
	{
		ETShowRequestEnemyNameRes_Success,
		ETShowRequestEnemyNameRes_NoGroup,
		ETShowRequestEnemyNameRes_NotSignedUp,
		ETShowRequestEnemyNameRes_NotPreparingStage,
		ETShowRequestEnemyNameRes_NewMember,
		ETShowRequestEnemyNameRes_NoEnemy
	}
}
