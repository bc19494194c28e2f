/*
 * Static data records loadable from an XQFileStream, looked up either by a uint ID or a typed Key.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data
{
    public interface IStaticDataBase : IXQFileLoadable
    {
        uint ID { get; }
    }

    public interface IStaticDataBase<TKey> : IXQFileLoadable
    {
        TKey Key { get; }
        bool IsDataValid { get; }
    }
}
