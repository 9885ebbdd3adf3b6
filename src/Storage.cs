/*
 * Saves and loads a single GameModel as a binary-formatted file in the app's persistent data
 * folder. Loading goes through a binder that accepts only the game's own types and core-library
 * collection or public System types, judging arrays and generic arguments too. Any other type in
 * the file throws, and the load returns null. Failures in either direction are logged and
 * swallowed, so callers see null after a bad load and no error after a bad save.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Models;

public static class Storage
{
	public static GameModel LoadGame()
	{
		GameModel data = null;

		try
		{
			string path = Application.persistentDataPath + "/" + GameConfig.FileNameData;

			if (File.Exists(path))
			{
				BinaryFormatter bf    = new BinaryFormatter();
				bf.Binder             = new SaveDataBinder();
				// The file is closed whatever the read gives, so a refused file does not block the
				// next save.
				using (FileStream file = File.Open(path, FileMode.Open))
				{
					data = (GameModel)bf.Deserialize(file);
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}

		return data;
	}

	public static void SaveGame(GameModel value)
	{
		if(value != null)
		{
			BinaryFormatter bf = new BinaryFormatter();

			try
			{
				string path = Application.persistentDataPath + "/" + GameConfig.FileNameData;

				FileStream file = File.Open(path, FileMode.OpenOrCreate);

				bf.Serialize(file, value);
				file.Close();
			}
			catch (Exception e)
			{
				Debug.Log(e.Message);
			}
		}
	}

	// Only lets the save file name the game's own types and plain collections.
	private sealed class SaveDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName, false);

			if (type == null || !IsAllowed(type))
			{
				throw new SerializationException("Type not allowed in save data: " + typeName);
			}

			return type;
		}

		private static bool IsAllowed(Type type)
		{
			if (type.IsArray)
			{
				// An array is judged by its element type, so a GameModel array passes while an
				// array of a rejected type fails.
				return IsAllowed(type.GetElementType());
			}

			if (typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}

			// Core-library types pass only from the two collection namespaces or as public System
			// types. Their generic arguments are still checked below, so a List of a rejected type
			// fails.
			if (type.Assembly == typeof(object).Assembly)
			{
				string ns = type.Namespace;

				bool allowed = ns == "System.Collections.Generic"
				            || ns == "System.Collections"
				            || (ns == "System" && type.IsVisible);

				if (!allowed)
				{
					return false;
				}
			}
			else if (type.Assembly != typeof(GameModel).Assembly)
			{
				return false;
			}

			if (type.IsGenericType)
			{
				foreach (Type argument in type.GetGenericArguments())
				{
					if (!IsAllowed(argument))
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
