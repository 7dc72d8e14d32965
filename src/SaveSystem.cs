/*
 * Writes and reads a custom level as a binary-serialized list of ObjectData. The file is named
 * after the LVLname PlayerPrefs key inside the app's persistent data folder. Saving also refreshes
 * the file list on audiomanage, which the menu uses to reject duplicate names. Loading restricts
 * which types the stream may create through a nested binder.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public static class SaveSystem
{
    public static void SaveLevel(List<ObjectData> objects)
    {

        BinaryFormatter formatter = new BinaryFormatter();
        string path =Application.persistentDataPath + "/" + PlayerPrefs.GetString("LVLname")+".data";
        // FileMode.Create overwrites an existing file with the same name.
        FileStream fs = new FileStream(path, FileMode.Create);
        formatter.Serialize(fs, objects);
        fs.Close();

        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);

        // The list is rebuilt right after writing, so a new level counts as taken at once for the
        // menu's duplicate-name check.
        audiomanage.instance.fl = dir.GetFiles("*.data*");


    }
    public static List<ObjectData> LoadLevel()
    {
        string path = Application.persistentDataPath + "/" + PlayerPrefs.GetString("LVLname") + ".data";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new LevelDataBinder();
            using FileStream fs = new FileStream(path, FileMode.Open);
            List<ObjectData> objects = formatter.Deserialize(fs) as List<ObjectData>;
            fs.Close();
            return objects;

        }
        else
        {
            Debug.LogError("Save File not found");
            // Callers get null when the file is missing and must handle it.
            return null;

        }
    }

    /// <summary>
    /// Deserialization may only produce the level list, ObjectData, ObjectData arrays and float
    /// arrays; any other type in the stream throws and aborts the load.
    /// </summary>
    sealed class LevelDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == typeof(List<ObjectData>) || type == typeof(ObjectData) || type == typeof(ObjectData[]) || type == typeof(float[]))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in level data");
        }
    }
}
