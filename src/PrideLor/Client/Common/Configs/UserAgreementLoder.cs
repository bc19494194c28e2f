/*
 * A coroutine that runs a TxtLoader for one file, given the storage, shipped and network folders,
 * and yields a frame per loader step. It then decodes the bytes as UTF-8 into the agreement
 * manager and releases the loader.
 */
using System.Collections;
using System.Text;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;

namespace PrideLor.Client.Common.Configs
{
    /// <summary>
    /// Reads the user agreement (a UTF-8 text file) into StaticData.AgreementMgr.
    /// </summary>
    public class UserAgreementLoder
    {
        public IEnumerator Load(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string fileName)
        {
            TxtLoader loader = new TxtLoader(assetDir, assetWWWDir, inAssetDir, inAssetWWWDir, netAssetDir, fileName);
            IEnumerator itor = loader.LoadTxtConfig();
            // Nested yields of the inner enumerator are not passed up, only one null per step.
            while (itor.MoveNext())
            {
                yield return null;
            }
            byte[] bytes = loader.TxtBytes;
            // When no bytes come back, the stored content is left untouched, but the loader is
            // still released.
            if (bytes != null)
            {
                StaticData.AgreementMgr.SetContent(Encoding.UTF8.GetString(bytes));
            }
            loader.ReleaseTxtLoader();
        }
    }
}
