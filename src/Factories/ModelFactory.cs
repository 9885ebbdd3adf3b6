/*
 * Deep-copies a value by a Json.NET serialize and deserialize round trip; on any exception or a
 * null result, it returns a new default instance of T instead.
 */
using System;
using Models;
using Newtonsoft.Json;
using Controllers;
using UnityEngine;

namespace Factories
{
    public class ModelFactory : BaseFactory
    {
        public static T Clone<T>(T value)
        {
            try
            {
                var json = JsonConvert.SerializeObject(value);
                var copy = JsonConvert.DeserializeObject<T>(json);

                if (copy != null)
                    return copy;
            }
            catch { }
            return (T)Activator.CreateInstance(typeof(T));
        }
    }
}
