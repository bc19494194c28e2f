using System;
using System.Collections;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Hashtable keyed by ids; the static tables and mall goods maps are kept in it.
    /// </summary>
    public class XQHashtable : Hashtable
    {
    }
}
