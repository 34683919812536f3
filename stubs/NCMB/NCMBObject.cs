/*
 * Stand-in for the NCMB (mobile backend) SDK's NCMBObject: a record of a backend class, with its
 * fields, its objectId once saved, and saving (asynchronous with a callback on the main thread in a
 * later frame, or synchronous). Not the SDK: records live in the JSON files of
 * stubs/NCMB/NCMBStore.cs instead of on the service.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

namespace NCMB
{
    public class NCMBObject
    {
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();
        // Keys set since the object was made, found or last saved: what the next save sends.
        private readonly HashSet<string> _changed = new HashSet<string>();

        public NCMBObject(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                throw new ArgumentException("an NCMBObject needs a class name");
            }
            ClassName = className;
        }

        public string ClassName { get; private set; }

        /// <summary>The record's id, given by the backend at the first save; null before.</summary>
        public string ObjectId { get; set; }

        /// <summary>A field's value; numbers read from the backend are doubles. Reading an absent key throws KeyNotFoundException.</summary>
        public object this[string key]
        {
            get
            {
                object value;
                if (!_fields.TryGetValue(key, out value))
                {
                    throw new KeyNotFoundException("no field " + key + " in this " + ClassName + " object");
                }
                return value;
            }
            set
            {
                CheckKey(key);
                _fields[key] = value;
                _changed.Add(key);
            }
        }

        /// <summary>Sets a field that the object does not have yet (ArgumentException if it has).</summary>
        public void Add(string key, object value)
        {
            CheckKey(key);
            if (_fields.ContainsKey(key))
            {
                throw new ArgumentException("field " + key + " is already set");
            }
            _fields[key] = value;
            _changed.Add(key);
        }

        /// <summary>
        /// Saves in the background: what has been set up to now is sent; the backend answers, and
        /// the callback (if any) runs, on the main thread in a later frame, with null on success.
        /// </summary>
        public void SaveAsync(NCMBCallback callback = null)
        {
            Dictionary<string, JsonNode> changes = Changes();
            Engine.Later(() =>
            {
                NCMBException error = null;
                try
                {
                    Store(changes);
                }
                catch (NCMBException e)
                {
                    error = e;
                }
                if (callback != null)
                {
                    callback(error);
                }
            });
        }

        /// <summary>Saves now; throws NCMBException when the backend refuses.</summary>
        public void Save()
        {
            Store(Changes());
        }

        internal static T FromRecord<T>(string className, JsonObject record) where T : NCMBObject
        {
            NCMBObject obj = typeof(T) == typeof(NCMBObject)
                ? new NCMBObject(className)
                : (NCMBObject)Activator.CreateInstance(typeof(T), className);
            obj.ObjectId = NCMBStore.FromNode(record[NCMBStore.ObjectIdKey]) as string;
            foreach (KeyValuePair<string, JsonNode> pair in record)
            {
                if (!NCMBStore.IsReserved(pair.Key))
                {
                    obj._fields[pair.Key] = NCMBStore.FromNode(pair.Value);
                }
            }
            return (T)obj;
        }

        private static void CheckKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("a field needs a name");
            }
            if (NCMBStore.IsReserved(key))
            {
                throw new ArgumentException(key + " is set by the backend");
            }
        }

        private Dictionary<string, JsonNode> Changes()
        {
            var changes = new Dictionary<string, JsonNode>();
            foreach (string key in _changed)
            {
                changes[key] = NCMBStore.ToNode(_fields[key]);
            }
            return changes;
        }

        private void Store(Dictionary<string, JsonNode> changes)
        {
            try
            {
                List<JsonObject> records = NCMBStore.Read(ClassName);
                string now = NCMBStore.Now();
                JsonObject record;
                string verb;
                if (ObjectId == null)
                {
                    record = new JsonObject();
                    record[NCMBStore.ObjectIdKey] = NCMBStore.NewObjectId(records);
                    record[NCMBStore.CreateDateKey] = now;
                    records.Add(record);
                    verb = "save";
                }
                else
                {
                    record = NCMBStore.Find(records, ObjectId);
                    if (record == null)
                    {
                        throw new NCMBException(NCMBErrorCodes.DataNotFound, "no " + ClassName + " record " + ObjectId);
                    }
                    verb = "update";
                }
                foreach (KeyValuePair<string, JsonNode> change in changes)
                {
                    record[change.Key] = change.Value?.DeepClone();
                }
                record[NCMBStore.UpdateDateKey] = now;
                NCMBStore.Write(ClassName, records);
                ObjectId = (string)record[NCMBStore.ObjectIdKey];
                foreach (string key in changes.Keys)
                {
                    _changed.Remove(key);
                }
                Engine.Log("[NCMB] " + verb + " " + ClassName + " " + ObjectId);
            }
            catch (NCMBException e)
            {
                Engine.Log("[NCMB] save " + ClassName + " failed: " + e.ErrorCode + " " + e.Message);
                throw;
            }
        }
    }
}
