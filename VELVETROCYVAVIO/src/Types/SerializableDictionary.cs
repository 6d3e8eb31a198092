using System;
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.Types
{
    /// <summary>
    /// A dictionary that protobuf-net stores as a map of key and value pairs.
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
