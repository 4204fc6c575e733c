/*
 * Keeps one PlayerData in memory and persists it to data.dat in a platform-dependent folder. Awake
 * builds defaults, works out the path and loads, so a saved file replaces the defaults. Save
 * writes the whole object, and Load reads it back through a binder that resolves only the
 * PlayerData type.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveLoadManager : MonoBehaviour
{

    public PlayerData playerData;
    string dataPath;

    public void Awake()
    {
        playerData = new PlayerData();
        dataPath = PerfectPath("data.dat");

        // Load our data
        Load();
    }

    //Metodo muy importante para  saber la ruta
    public string PerfectPath(string _nombrearchivo)
    {
        // Each branch drops the last path segment and then appends the file name. Starting from
        // /a/b/c, the iPhone branch gives /a/b/Documents/data.dat and the others give
        // /a/b/data.dat. A path with no slash makes LastIndexOf return -1, and Substring then
        // throws.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string aux = Application.persistentDataPath;
            aux = aux.Substring(0, aux.LastIndexOf('/'));
            return Path.Combine(Path.Combine(aux, "Documents"), _nombrearchivo);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string aux = Application.persistentDataPath;
            aux = aux.Substring(0, aux.LastIndexOf('/'));
            return Path.Combine(aux, _nombrearchivo);
        }
        else
        {
            string aux = Application.dataPath;
            aux = aux.Substring(0, aux.LastIndexOf('/'));
            return Path.Combine(aux, _nombrearchivo);
        }
    }

    public void Save()
    {
        //Creamos un objecto para serializar
        BinaryFormatter bf = new BinaryFormatter();
        //creamos un archivo
        using FileStream file = File.Create(dataPath);
        // File.Create truncates any existing file, so each save fully replaces the last; the using
        // declaration closes the stream at method end.
        bf.Serialize(file, playerData);
    }

    public bool Load()
    {
        // se comprueba si el archivo no path con lo anterior podemos comprar el archivo

        bool exists = File.Exists(dataPath);
        // When there is no file, playerData keeps what it held (the constructor defaults when
        // called from Awake) and false is returned.
        if (exists)
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PlayerDataBinder();
            using FileStream file = File.Open(dataPath, FileMode.Open, FileAccess.Read);
            PlayerData data = (PlayerData)bf.Deserialize(file);

            playerData = data;
            return exists;
        }
        else
        {
            return exists;
        }
    }

    sealed class PlayerDataBinder : SerializationBinder
    {
        /// <summary>
        /// Any type name other than PlayerData's full name makes Deserialize throw
        /// SerializationException, which Load does not catch.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(PlayerData).FullName)
            {
                return typeof(PlayerData);
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }
}
