/*
 * Supplies handbook entries through one method returning a list of CHandbookInfo.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;

namespace PrideLor.Client.Logic.Handbook
{
    public interface IHandbookSeed
    {
        List<CHandbookInfo> GetHandbookInfoList();
    }
}
