/*
 * Keeps every profile in a static list whose index equals its ID, and stores each active one as a
 * binary file Profile<ID>.pf under persistentDataPath. The list's length is kept in the
 * PlayerPrefs key AmountProfiles. LoadAll reads IDs 0 up to that count minus 1 and puts an
 * inactive placeholder wherever a file is missing. Save writes or deletes one profile's file and
 * updates its slot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public static class SaveLoadProfiles
{
    public static List<ProfileSerializable> listProfiles = new List<ProfileSerializable>();
    public static int amountProfiles
    {
        get
        {
            return SaveLoadProfiles.listProfiles.Count;
        }
    }

    private sealed class ProfileBinder : SerializationBinder
    {
        /// <summary>
        /// Only the ProfileSerializable type name is accepted; any other type name in a file throws
        /// SerializationException.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(ProfileSerializable).FullName)
            {
                return typeof(ProfileSerializable);
            }
            throw new SerializationException("Unexpected type in profile file: " + typeName);
        }
    }

    public static void Save(ProfileSerializable profile)
    {
        if (profile.Active)
        {
            BinaryFormatter bf = new BinaryFormatter();
            Debug.Log(Application.persistentDataPath + "/Profile" + profile.ID + ".pf");
            FileStream fs = File.Create(Application.persistentDataPath + "/Profile" + profile.ID + ".pf");
            bf.Serialize(fs, profile);
            // Appending keeps index and ID equal only when the ID equals the current count, as
            // when saving ID 2 with two profiles listed.
            if (profile.ID < SaveLoadProfiles.listProfiles.Count)
            {
                SaveLoadProfiles.listProfiles[profile.ID] = profile;
            }
            else
            {
                SaveLoadProfiles.listProfiles.Add(profile);
            }
            fs.Close();
        }
        else
        {
            // An inactive profile keeps its slot, so the count and the indexes of later IDs do not
            // change. File.Delete does not throw when the file is absent.
            SaveLoadProfiles.listProfiles[profile.ID] = profile;
            File.Delete(Application.persistentDataPath + "/Profile" + profile.ID + ".pf");
        }
        PlayerPrefs.SetInt("AmountProfiles", SaveLoadProfiles.listProfiles.Count);
    }

    private static void Load(int id)
    {
        if (File.Exists(Application.persistentDataPath + "/Profile" + id + ".pf"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ProfileBinder();
            using (FileStream fs = File.Open(Application.persistentDataPath + "/Profile" + id + ".pf", FileMode.Open))
            {
                // LoadAll calls this for IDs in ascending order on an emptied list, so inserting
                // at id appends. The avatar texture is not serialized and is rebuilt from its
                // bytes.
                SaveLoadProfiles.listProfiles.Insert(id, (ProfileSerializable)bf.Deserialize(fs));
                SaveLoadProfiles.listProfiles[id].LoadAvatar();
                fs.Close();
            }
        }
        else
        {
            ProfileSerializable newProfile = new ProfileSerializable();
            newProfile.ID = id;
            newProfile.Active = false;
            SaveLoadProfiles.listProfiles.Insert(id, newProfile);
        }
    }

    public static void LoadAll()
    {
        // The list outlives a reload of the scene, which loads every profile again.
        SaveLoadProfiles.listProfiles.Clear();
        int amount = PlayerPrefs.GetInt("AmountProfiles", 0);
        for (int i = 0; i < amount; i++)
        {
            SaveLoadProfiles.Load(i);
        }
    }
}
