/*
 * Runs as a coroutine: it steps the text loader, yielding one frame per step, then decodes the
 * bytes as UTF-8 into the catwalk manager and releases the loader.
 */
using System.Collections;
using System.Text;
using PrideLor.Client.Loader;

namespace PrideLor.Client.Data
{
    /// <summary>
    /// Reads the catwalk rule text (a UTF-8 text file) into StaticData.CatWalkMgr.StrRuleData.
    /// </summary>
    public class CatWalkRuleLoader
    {
        public IEnumerator Load(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string fileName)
        {
            TxtLoader loader = new TxtLoader(assetDir, assetWWWDir, inAssetDir, inAssetWWWDir, netAssetDir, fileName);
            IEnumerator itor = loader.LoadTxtConfig();
            while (itor.MoveNext())
            {
                yield return null;
            }
            byte[] bytes = loader.TxtBytes;
            // With no bytes or no manager, the previous rule text stays as it was. The loader is
            // released in either case.
            if (bytes != null && StaticData.CatWalkMgr != null)
            {
                StaticData.CatWalkMgr.StrRuleData = Encoding.UTF8.GetString(bytes);
            }
            loader.ReleaseTxtLoader();
        }
    }
}
