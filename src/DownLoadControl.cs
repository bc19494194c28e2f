/*
 * Persistent singleton that runs the config download chain. StartDownloadConfig steps through
 * LoadConfigVersion, which copies missing bundled version and config files into the local client
 * directory, parses them, then queues an immediate download of the config version file. That
 * download's callback parses the server version data and starts LoadResVersionAsync. For each
 * config it either queues a download or reads the local server copy, and both routes end in
 * ParseServerResourcesConfig, which removes the name from a pending list. Once the list is empty,
 * it checks versions and sets HasParseServerConfig. InitDownLoadControl must create the instance
 * before StartDownloadConfig, which otherwise only logs.
 */
using UnityEngine;

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Setting;

public class DownLoadControl : MonoBehaviour
{
    private static DownLoadControl mInstance = null;
    /// <summary>
    /// Null until an instance has run Awake, and null again after it is destroyed.
    /// </summary>
    public static DownLoadControl downLoadControl
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    /// <summary>
    /// Awake on the added component sets the singleton and keeps the new object across scene loads.
    /// </summary>
    public static void InitDownLoadControl()
    {
        GameObject goNew = new GameObject();
        if (goNew != null)
        {
            goNew.name = "DownLoadControl";
            goNew.AddComponent<DownLoadControl>();
        }
        else
        {
            Debug.LogError("InitDownLoadControl faild. GameObjet can not be null.");
        }
    }

    /// <summary>
    /// The type arrives as a numeric string, is parsed with Convert.ToInt32 and narrowed to byte,
    /// so non-numeric text throws. The tips box is enabled only when the auto-download setting is 0
    /// and the network is not Wifi. Any other setting value turns it off, and every call clears
    /// IgnoreDownLoad.
    /// </summary>
    public void CallBack_NetowrkType(string strType)
    {
		CommonValue.NetWorkType = (NetworkType)(byte)System.Convert.ToInt32(strType);
		WWWDownLoader.IgnoreDownLoad = false;
		if(PlayerSetting.AutoDownLoadNetWorkSetting == 0)
		{
			if(CommonValue.NetWorkType != NetworkType._Wifi)
				WWWDownLoader.IsShowTipsBox = true;
			else
				WWWDownLoader.IsShowTipsBox = false;
		}
		else
			WWWDownLoader.IsShowTipsBox =false;
    }
    /// <summary>
    /// Drains LoadConfigVersion inside the caller's coroutine, yielding null once per inner step,
    /// so the caller resumes only after the local copy and parse stage ends.
    /// </summary>
    public static IEnumerator StartDownloadConfig()
    {
        if (mInstance != null)
        {
            IEnumerator itor = mInstance.LoadConfigVersion();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.Log("DownLoadControl StartDownloadConfig,mInstance can not be null.");
        }
    }


    //1.最开始，加载版本文件
    IEnumerator LoadConfigVersion()
    {
        // With WWW download off, nothing is copied, parsed or queued, so neither download callback
        // ever runs.
        if (!SystemSetting.IsWWWDownLoadOpen)
        {
            yield break;
        }
        if (!Directory.Exists(CommonValue.ClientVerDir))
        {
            Directory.CreateDirectory(CommonValue.ClientVerDir);
        }

        if (!Directory.Exists(CommonValue.ServerVerDir))
        {
            Directory.CreateDirectory(CommonValue.ServerVerDir);
        }

        IEnumerator itor = null;
        string strFileInDir = CommonValue.InClientVerDir + CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION;
        string strFileDir = CommonValue.ClientVerDir + CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION;
        // Copies the bundled file only when no local copy exists, so a copy already on disk is
        // kept instead of the packaged one.
        if (!File.Exists(strFileDir) &&
            GlobalFunc.ExistInFile(CommonValue.InClientVerDir, CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION))
        {
            itor = LoadData(strFileInDir, strFileDir);
            while (itor.MoveNext()) { yield return null; }
        }

        // Parses whenever a local copy exists, whether it was just copied or left by an earlier
        // run.
        if (File.Exists(strFileDir))
        { 
            WWWDownLoaderConfig.ParseClientResourcesConfig(CommonValue.ClientVerDir ,CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION);
        }

        // Applies the same copy-then-parse step to each name in SD_ASSETBUNDLE_CONFIGS.
        for (int i = 0; i < CommonDef.SD_ASSETBUNDLE_CONFIGS.Length; i++)
        {
            string strConfigName = CommonDef.SD_ASSETBUNDLE_CONFIGS[i];
            strFileInDir =  CommonValue.InClientVerDir + strConfigName;
            strFileDir = CommonValue.ClientVerDir + strConfigName;
            if (!File.Exists(strFileDir) &&
                GlobalFunc.ExistInFile(CommonValue.InClientVerDir, strConfigName))
            {
                itor = LoadData(strFileInDir, strFileDir);
                while (itor.MoveNext()) { yield return null; }
            }

            if (File.Exists(strFileDir))
            { 
                WWWDownLoaderConfig.ParseClientResourcesConfig(CommonValue.ClientVerDir , strConfigName);
            }
        }

        //至此，版本文件加载完毕,所有的asset config url都设置完毕
        WWWDownLoaderConfig.HasParseClientConfig = true;
        //准备开始下载资源
        //先Down CONFIG_VERSION， 下载完毕后检查是否所有res资源一致， 一致的话就使用本地的。 然后在本地下载
        //如果有不一致的配资源的话，就全部下载。
        //下载完后，本地的相应config就用下载的替换
        //而且下次直接就去下了，所以要一个config_version记录
        WWWDownLoader.InsertDownLoadImmediate(CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION,
        CommonValue.NetVerDir + CommonDef.SD_ASSETBUNDLE_CONFIGS_VERSION,
        DownLoadAssetType.ConfigVersion, DownloadConfigVersionFinish, null);
    }

    //2.版本文件下载完毕，检查是否要更新 （检查的历史逻辑就是用前两位来进行主版本的检查）主要是res版本
    private List<string> m_listDownLoadConfig = new List<string>();
    /// <summary>
    /// Starts the async part as a coroutine because its caller, the download callback, is a plain
    /// method that cannot yield.
    /// </summary>
    void LoadResVersion()
    {
        StartCoroutine(LoadResVersionAsync());
    }

    IEnumerator LoadResVersionAsync()
    {
        // Names are appended without clearing, and each Remove takes out a single occurrence, so
        // every added name needs its own parse before Count reaches zero.
        for (int i = 0; i < CommonDef.SD_ASSETBUNDLE_CONFIGS.Length; i++)
        {
            m_listDownLoadConfig.Add(CommonDef.SD_ASSETBUNDLE_CONFIGS[i]);
        }

        string strFileInDir = null;
        string strFileDir = null;
        IEnumerator itor = null;
        //是否有更新？有就下，没有就读取本地的，所以所有的config读取都在这个地方处理
        for (int i = 0; i < CommonDef.SD_ASSETBUNDLE_CONFIGS.Length; i++)
        {
            string strResVer = CommonDef.SD_ASSETBUNDLE_CONFIGS[i];
            // Configs needing an update are queued with AfterRunning order and finish in
            // DownloadConfigFinish. All other configs are read at once from the local server copy.
            if (WWWDownLoaderConfig.CheckResNeedUpdate(strResVer))
            {
                WWWDownLoader.InsertDownLoad(strResVer,
                                            CommonValue.NetVerDir + strResVer,
                                            DownLoadAssetType.AssetConfig,
                                            DownloadConfigFinish,
                                            null,
                                            DownLoadOrderType.AfterRunning);
            }
            else
            {
                strFileInDir = CommonValue.InServerVerDir + strResVer;
                strFileDir = CommonValue.ServerVerDir + strResVer;
                // The bundled server copy is copied only when no local file exists yet.
                if(GlobalFunc.ExistInFile(CommonValue.InServerVerDir, strResVer) && !File.Exists(strFileDir))
                {
                    itor = LoadData(strFileInDir, strFileDir);
                    while (itor.MoveNext()) { yield return null; }
                }

                // When no local file exists the name stays pending, so this run cannot bring the
                // count to zero or set HasParseServerConfig.
                if (File.Exists(strFileDir))
                {
                    using (StreamReader sr = new StreamReader(strFileDir, CommonFunc.GetCharsetEncoding()))
                    {
                        string strData = sr.ReadToEnd();
                        ParseServerResourcesConfig(strResVer, strData);
                        sr.Close();
                    }
                }
                else
                {
                    Debug.Log("DownLoadControl LoadResVersion, Config is null. " + strFileDir);
                }
            }
        }
    }
    //3.然后读取每个下载版本书记录的文件
    private void DownloadConfigVersionFinish(System.Object assetPack)
    {
        // A payload that is not a DownLoadPack only logs an error and stops the chain.
        DownLoadPack dlPack = assetPack as DownLoadPack;
        if (dlPack != null)
        {
            string strData = dlPack.AssetText;
            WWWDownLoader.RemoveDownLoad(dlPack.AssetInfo.m_strName, DownloadConfigVersionFinish);
            //下载后的ResVersion文件，存储的就是所有的CONFIG文件（包括res）的VERSION信息，对比CONFIG文件里的版本，不同的就会进行下载
            if (!string.IsNullOrEmpty(strData))
            {
                WWWDownLoaderConfig.ParseServerResourcesConfig(dlPack.AssetInfo.m_strName, strData);
                // The version check needs client data as well. LoadConfigVersion sets that flag
                // before queuing this download.
                if (WWWDownLoaderConfig.HasParseClientConfig)
                {
                    WWWDownLoaderConfig.CheckResVersion();
                }
                bool bResUpdate = false;
                for (int i = 0; i < CommonDef.SD_ASSETBUNDLE_CONFIGS.Length; i++)
                {
                    string strResName = CommonDef.SD_ASSETBUNDLE_CONFIGS[i];
                    if (WWWDownLoaderConfig.CheckResNeedUpdate(strResName))
                    {
                        bResUpdate = true;
                        break;
                    }
                }
                if (bResUpdate)
                {
                    LoadResVersion();
                }
                else
                {
                    LoadResVersion();
                }
            }
            else
            {
                // Empty version data ends the chain here: LoadResVersion is not started, so no
                // server config is parsed.
                Debug.Log("DownLoadControl DownloadConfigVersionFinish, Config is null. " + dlPack.AssetInfo.m_strName);
            }
        }
        else
        {
            Debug.LogError("DownloadConfigVersionFinish error, nothing to do.");
        }
    }

    /// <summary>
    /// Callback for configs queued in LoadResVersionAsync. It hands the text to
    /// ParseServerResourcesConfig, which counts the config done even when the text is empty.
    /// </summary>
    private void DownloadConfigFinish(System.Object assetPack)
    {
        DownLoadPack dlPack = assetPack as DownLoadPack;
        if (dlPack != null)
        {
            string strData = dlPack.AssetText;
            WWWDownLoader.RemoveDownLoad(dlPack.AssetInfo.m_strName, DownloadConfigFinish);
            ParseServerResourcesConfig(dlPack.AssetInfo.m_strName, strData);
        }
        else
        {
            Debug.LogError("DownloadConfigFinish error, nothing to do.");
        }
    }

    private void ParseServerResourcesConfig(string strKey, string strData)
    {
        // An unlisted name is logged but its data is still parsed, and the pending count does not
        // change.
        if (m_listDownLoadConfig.Contains(strKey))
        {
            m_listDownLoadConfig.Remove(strKey);
        }
        else
        {
            Debug.Log("There is no config");
        }

        // Empty data is skipped, but the name was already removed above, so it still counts as
        // handled.
        if (!string.IsNullOrEmpty(strData))
        {
            WWWDownLoaderConfig.ParseServerResourcesConfig(strKey, strData);
        }
        else
        {
            Debug.Log("DownLoadControl DownloadConfigFinish, Config is null: " + strKey);
        }

        //config下载完成检查就行了，在检查的过程中再下载就可以了
        if (m_listDownLoadConfig.Count == 0)
        {
            // Runs only after the last pending name is removed. It checks versions when client
            // data is parsed, then marks server config done.
            if (WWWDownLoaderConfig.HasParseClientConfig)
            {
                WWWDownLoaderConfig.CheckResVersion();
            }
            WWWDownLoaderConfig.HasParseServerConfig = true;
        }
    }

    /// <summary>
    /// Copies one file from a WWW path to a local path, overwriting any existing file. On a request
    /// error it only logs and writes nothing, so the callers' File.Exists checks then skip parsing.
    /// </summary>
    IEnumerator LoadData(string inFile, string outFile)
    {
        WWW www = null;
        string wwwPath = CommonFunc.GetCorrectWWWDir(null, inFile);
        using (www = new WWW(wwwPath))
        {
            // Polls once per frame until the request completes.
            while (!www.isDone)
            {
                yield return null;
            }
            if (www.error != null)
            {
                Debug.LogError(www.error);
                Debug.LogError("VersionConfig Load Error! AssetPath : " + wwwPath);
            }
            else
            {
                using (FileStream fs = new FileStream(outFile, FileMode.Create))
                {
                    byte[] data = www.bytes;
                    fs.Write(data, 0, data.Length);
                    fs.Close();
                }
            }
            www.Dispose();
            www = null;
        }
    }
}
