/*
 * Read-only unsigned prices of an item in three currencies, exposed by any payable type.
 */
namespace PrideLor.Client.Network.Mall
{
    public interface IPayInfo
    {
        uint PriceM { get; }
        uint PriceG { get; }
        uint PriceMbind { get;}
    }
}
