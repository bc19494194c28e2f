/*
 * Three byte values, 0 to 2, with None at 0 as the default.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;
namespace PrideLor.Client.Data.Title
{
	public enum TitleResFrom : byte
	{
		None = 0,
		FromAtlas = 1,
		FormParticle = 2,
	}
}
