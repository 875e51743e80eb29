/*
 * Stores typed key-value entries with save times in a local dictionary, saves that dictionary to a
 * binary file, and syncs it with one cloud save named GameSaveData through ISN_GameSaves. Awake
 * loads the file and then starts a fetch; the fetched dictionary goes into remoteData and is
 * merged into localdata by newest save time. The Set methods change only memory. SaveData writes
 * the file and, once a fetch has finished, merges localdata into remoteData and uploads it. A save
 * requested before any fetch has finished sets loadAndSave, fetches first and uploads when the
 * result arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;

namespace WelbeVel.iCloud
{
    //游戏数据的本地文件存储和iCloud同步
    public class iCloudGameSaving : Singleton<iCloudGameSaving>
    {
        public const string saveFileName = "GameSaveData.sav";
        private const string _cloudSaveName = "GameSaveData";

        /// <summary>
        /// These static events are raised for every fetch result, whoever started the fetch. They
        /// are null until something subscribes, hence the null checks before each call.
        /// </summary>
        public static Action OnLoadedDataCompleted;
        public static Action OnFaildLoadedData;
        public static Action<bool> OnGameSaved;

        /// <summary>
        /// dataLoaded turns true after the first fetch result, even one that found no cloud save,
        /// and nothing here sets it back to false. loadAndSave marks an upload that is waiting for
        /// that result.
        /// </summary>
        protected bool dataLoaded;
        protected bool loadAndSave;

        protected Dictionary<string, DataInfo> localdata = new Dictionary<string, DataInfo>();
        protected Dictionary<string, DataInfo> remoteData = new Dictionary<string, DataInfo>();

        protected override void Awake()
        {
            base.Awake();
            LoadGameDataFromFile();
            LoadData();
        }

        //合并数据，保留保存时间较新的值
        protected static void MergeDictionary(Dictionary<string, DataInfo> from, ref Dictionary<string, DataInfo> to)
        {
            // The merge works on copies, so neither input changes while it is enumerated, and it
            // then replaces to with the new dictionary. For example, if to has gold saved at time
            // 5, and from has gold at time 9 and star at time 3, the result takes gold from from
            // and adds star. On a tie, or a null entry on either side, the entry from to is kept.
            var remaining = new Dictionary<string, DataInfo>(from);
            var merged = new Dictionary<string, DataInfo>(to);

            foreach (var pair in to)
            {
                if (from.ContainsKey(pair.Key))
                {
                    DataInfo fromInfo = remaining[pair.Key];
                    DataInfo toInfo = merged[pair.Key];
                    if (fromInfo != null && toInfo != null && fromInfo.saveTime > toInfo.saveTime)
                    {
                        merged[pair.Key] = fromInfo;
                    }
                    remaining.Remove(pair.Key);
                }
            }

            foreach (var pair in remaining)
            {
                merged.Add(pair.Key, pair.Value);
            }

            to = merged;
        }

        //从iCloud获取存档
        public static void LoadData()
        {
            // Removing the handler before adding it keeps a single handler on the plugin event,
            // however often LoadData is called.
            ISN_GameSaves.ActionSavesFetched -= instance.OnCloudDataReceivedAction;
            ISN_GameSaves.ActionSavesFetched += instance.OnCloudDataReceivedAction;
            ISN_Singleton<ISN_GameSaves>.Instance.FetchSavedGames();
        }

        protected void OnCloudDataReceivedAction(GK_FetchResult data)
        {
            // The handler removes itself so that each fetch is handled only once.
            ISN_GameSaves.ActionSavesFetched -= instance.OnCloudDataReceivedAction;

            // Having no cloud saves at all counts as a failure, but the data is still marked as
            // loaded, so a pending upload runs now and creates the cloud save.
            if (data.SavedGames.Count == 0)
            {
                if (OnFaildLoadedData != null)
                {
                    OnFaildLoadedData();
                }
                dataLoaded = true;
                if (loadAndSave)
                {
                    loadAndSave = false;
                    SaveData();
                }
                return;
            }

            // Only the save named GameSaveData is read, and any other saves are ignored.
            GK_SavedGame savedGame = data.SavedGames.Find(game => game.Name == _cloudSaveName);
            if (savedGame != null)
            {
                savedGame.ActionDataLoaded += SaveDataLoaded;
                savedGame.LoadData();
            }
            else
            {
                dataLoaded = true;
                if (loadAndSave)
                {
                    loadAndSave = false;
                    SaveData();
                }
                if (OnFaildLoadedData != null)
                {
                    OnFaildLoadedData();
                }
            }
        }

        protected void SaveDataLoaded(GK_SaveDataLoaded data)
        {
            // Bytes that cannot be read give null, so remoteData falls back to the localdata
            // dictionary itself.
            remoteData = ByteArrayToObject<Dictionary<string, DataInfo>>(data.SavedGame.Data) ?? localdata ?? new Dictionary<string, DataInfo>();
            dataLoaded = true;

            // With an upload pending, SaveData merges local into remote and uploads the result.
            // Otherwise the newer remote values replace local ones in memory only, and they reach
            // the file at the next SaveData.
            if (loadAndSave)
            {
                loadAndSave = false;
                SaveData();
            }
            else
            {
                MergeDictionary(remoteData, ref localdata);
            }

            if (OnLoadedDataCompleted != null)
            {
                OnLoadedDataCompleted();
            }
        }

        //保存到本地文件，数据已加载时同时保存到iCloud
        public static void SaveData()
        {
            // The file is written on every call, before any cloud step.
            instance.SaveGameDataToFile();
            if (instance.dataLoaded)
            {
                MergeDictionary(instance.localdata, ref instance.remoteData);
                // A handler is attached for each upload and removed again in
                // HandleActionGameSaved.
                ISN_GameSaves.ActionGameSaved += instance.HandleActionGameSaved;
                ISN_Singleton<ISN_GameSaves>.Instance.SaveGame(ObjectToByteArray(instance.remoteData), _cloudSaveName);
            }
            else
            {
                instance.loadAndSave = true;
                LoadData();
            }
        }

        public static void ClearSaveData()
        {
            // Only the cloud save is overwritten, with an empty dictionary. localdata and the file
            // are unchanged, so the next SaveData uploads the local entries again.
            ISN_Singleton<ISN_GameSaves>.Instance.SaveGame(ObjectToByteArray(new Dictionary<string, DataInfo>()), _cloudSaveName);
        }

        protected void HandleActionGameSaved(GK_SaveResult result)
        {
            ISN_GameSaves.ActionGameSaved -= instance.HandleActionGameSaved;

            if (OnGameSaved != null)
            {
                OnGameSaved(result.IsSucceeded);
            }

            if (result.IsSucceeded)
            {
                Debug.Log("================== Saved Succeeded ======================");
            }
            else
            {
                Debug.Log("================ Saved Not Succeeded ====================");
            }
        }

        //---写入---
        public static void SetFloat(string key, float Value)
        {
            SetData(key, BitConverter.GetBytes(Value), DataType.Float);
        }

        public static void SetInt(string key, int Value)
        {
            SetData(key, BitConverter.GetBytes(Value), DataType.Int);
        }

        public static void SetString(string key, string Value)
        {
            SetData(key, Encoding.UTF8.GetBytes(Value), DataType.String);
        }

        public static void SetObject(string key, object Value)
        {
            SetData(key, ObjectToByteArray(Value), DataType.Object);
        }

        protected static void SetData(string key, byte[] Value, DataType DataType)
        {
            // Nothing is written to disk or to the cloud here, so callers must follow with
            // SaveData to keep the change.
            if (instance.localdata.ContainsKey(key))
            {
                DataInfo info = instance.localdata[key];
                info.DataType = DataType;
                // ToFileTime gives UTC time in 100-nanosecond ticks, so save times from devices in
                // different time zones can be compared.
                info.saveTime = DateTime.Now.ToFileTime();
                info.value = Value;
            }
            else
            {
                DataInfo info = new DataInfo();
                info.value = Value;
                info.DataType = DataType;
                info.saveTime = DateTime.Now.ToFileTime();
                instance.localdata.Add(key, info);
            }
        }

        //---读取---
        public static float GetFloat(string key, float defaultValue)
        {
            if (instance.localdata.ContainsKey(key))
            {
                try
                {
                    DataInfo info = instance.localdata[key];
                    // An entry of another type gives the default value. So does a value too short
                    // to convert, which throws and is caught; for example, a key stored with
                    // SetFloat reads as the default from GetInt.
                    if (info.DataType == DataType.Float)
                    {
                        return BitConverter.ToSingle(info.value, 0);
                    }
                }
                catch
                {
                    return defaultValue;
                }
            }
            return defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            if (instance.localdata.ContainsKey(key))
            {
                try
                {
                    DataInfo info = instance.localdata[key];
                    if (info.DataType == DataType.Int)
                    {
                        // The four bytes written by SetInt convert back to the same int, because
                        // both sides use BitConverter's byte order.
                        return BitConverter.ToInt32(info.value, 0);
                    }
                }
                catch
                {
                    return defaultValue;
                }
            }
            return defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            if (instance.localdata.ContainsKey(key))
            {
                try
                {
                    DataInfo info = instance.localdata[key];
                    if (info.DataType == DataType.String)
                    {
                        return Encoding.UTF8.GetString(info.value);
                    }
                }
                catch
                {
                    return defaultValue;
                }
            }
            return defaultValue;
        }

        public static bool ContainsKey(string key)
        {
            if (instance.localdata != null)
            {
                // Returns true for any stored entry, whatever its type or value; PlayerPrefsHelper
                // treats that as a set flag.
                return instance.localdata.ContainsKey(key);
            }
            return false;
        }

        public static byte[] GetByteArray(string key)
        {
            if (instance.localdata.ContainsKey(key))
            {
                // Returns the raw bytes of an entry of any type, without checking DataType.
                return instance.localdata[key].value;
            }
            return null;
        }

        public static T GetObject<T>(string key) where T : class
        {
            // An object of the wrong type throws InvalidCastException here, while a missing or
            // unreadable entry gives null.
            return (T)GetObject(key);
        }

        public static object GetObject(string key)
        {
            if (instance.localdata.ContainsKey(key))
            {
                try
                {
                    DataInfo info = instance.localdata[key];
                    if (info.DataType == DataType.Object)
                    {
                        return ByteArrayToObject(info.value);
                    }
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        //---序列化---
        public static byte[] ObjectToByteArray(object obj)
        {
            // A null object gives null bytes, which SetObject stores; reading them back fails
            // inside ByteArrayToObject and returns null.
            if (obj == null)
            {
                return null;
            }

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            // BinaryFormatter needs the object's type to be marked Serializable, or Serialize
            // throws out of this method.
            formatter.Serialize(stream, obj);
            return stream.ToArray();
        }

        public static T ByteArrayToObject<T>(byte[] arrBytes) where T : class
        {
            return (T)ByteArrayToObject(arrBytes);
        }

        public static object ByteArrayToObject(byte[] arrBytes)
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                BinaryFormatter formatter = new BinaryFormatter();
                stream.Write(arrBytes, 0, arrBytes.Length);
                stream.Seek(0, SeekOrigin.Begin);
                return formatter.Deserialize(stream);
            }
            catch
            {
                // Any failure, including null input, returns null, and SaveDataLoaded and
                // GetObject rely on that.
                return null;
            }
        }

        //---本地文件---
        public void LoadGameDataFromFile()
        {
            string path = Application.persistentDataPath + "/" + saveFileName;
            // A missing or unreadable file leaves localdata as it was, which is an empty
            // dictionary on the first Awake.
            if (File.Exists(path))
            {
                try
                {
                    using (FileStream file = File.Open(path, FileMode.Open))
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        localdata = (Dictionary<string, DataInfo>)formatter.Deserialize(file) ?? localdata ?? new Dictionary<string, DataInfo>();
                        file.Close();
                    }
                }
                catch
                {
                }
            }
        }

        public void SaveGameDataToFile()
        {
            // File.Create truncates the file, so it always holds the whole current localdata.
            using (FileStream file = File.Create(Application.persistentDataPath + "/" + saveFileName))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(file, localdata);
                file.Close();
            }
        }

        /// <summary>
        /// One stored value: its type tag, the time it was last set, and its bytes. It is marked
        /// Serializable because BinaryFormatter writes it into both the file and the cloud save.
        /// </summary>
        [Serializable]
        protected class DataInfo
        {
            public DataType DataType;
            public long saveTime;
            public byte[] value;
        }

        /// <summary>
        /// These numbers are written into saved data, so changing them would make existing saves
        /// read back with the wrong types.
        /// </summary>
        protected enum DataType
        {
            ByteArray = 0,
            Object = 1,
            Float = 2,
            Int = 3,
            String = 4,
        }
    }
}
