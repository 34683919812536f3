/*
 * Stand-in for the NCMB (mobile backend) SDK's NCMBQuery<T>: a search of one backend class with
 * conditions (all must hold), a descending order and a limit, answered by a callback on the main
 * thread in a later frame. Not the SDK: it searches the JSON files of stubs/NCMB/NCMBStore.cs.
 * Numbers compare numerically, strings ordinally; a condition on values of different kinds (or on
 * an absent field, except equality with null) does not hold.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace NCMB
{
    public class NCMBQuery<T> where T : NCMBObject
    {
        private enum Op
        {
            Equal,
            Greater
        }

        private struct Condition
        {
            public string Key;
            public Op Op;
            public object Value;
        }

        private readonly List<Condition> _conditions = new List<Condition>();
        private string _descendingKey;

        public NCMBQuery(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                throw new ArgumentException("a query needs a class name");
            }
            ClassName = className;
            Limit = 100;
        }

        public string ClassName { get; private set; }

        /// <summary>How many records FindAsync returns at most, after sorting; the service allows 1 to 1000 (default 100).</summary>
        public int Limit { get; set; }

        public NCMBQuery<T> WhereEqualTo(string key, object value)
        {
            return Where(key, Op.Equal, value);
        }

        public NCMBQuery<T> WhereGreaterThan(string key, object value)
        {
            return Where(key, Op.Greater, value);
        }

        /// <summary>Sorts the results by this field, greatest first (replaces an earlier order).</summary>
        public NCMBQuery<T> OrderByDescending(string key)
        {
            _descendingKey = key;
            return this;
        }

        /// <summary>Finds the matching records, sorted and cut to Limit; the callback runs on the main thread in a later frame.</summary>
        public void FindAsync(NCMBQueryCallback<T> callback)
        {
            List<Condition> conditions = new List<Condition>(_conditions);
            string order = _descendingKey;
            int limit = Limit;
            string what = Describe(conditions, order, limit);
            Engine.Later(() =>
            {
                List<T> found = null;
                NCMBException error = null;
                try
                {
                    if (limit < 1 || limit > 1000)
                    {
                        throw new NCMBException(NCMBErrorCodes.InvalidQuery, "limit must be 1 to 1000, not " + limit);
                    }
                    IEnumerable<JsonObject> records = Match(conditions);
                    if (order != null)
                    {
                        records = records.OrderByDescending(r => NCMBStore.FromNode(r[order]), OrderComparer.Instance);
                    }
                    found = records.Take(limit).Select(r => NCMBObject.FromRecord<T>(ClassName, r)).ToList();
                    Engine.Log("[NCMB] find " + ClassName + what + ": " + found.Count + " found");
                }
                catch (NCMBException e)
                {
                    error = e;
                    Engine.Log("[NCMB] find " + ClassName + what + " failed: " + e.ErrorCode + " " + e.Message);
                }
                if (callback != null)
                {
                    callback(found, error);
                }
            });
        }

        /// <summary>Counts the matching records (Limit does not apply); the callback runs on the main thread in a later frame.</summary>
        public void CountAsync(NCMBCountCallback callback)
        {
            List<Condition> conditions = new List<Condition>(_conditions);
            string what = Describe(conditions, null, 0);
            Engine.Later(() =>
            {
                int count = 0;
                NCMBException error = null;
                try
                {
                    count = Match(conditions).Count();
                    Engine.Log("[NCMB] count " + ClassName + what + ": " + count);
                }
                catch (NCMBException e)
                {
                    error = e;
                    Engine.Log("[NCMB] count " + ClassName + what + " failed: " + e.ErrorCode + " " + e.Message);
                }
                if (callback != null)
                {
                    callback(count, error);
                }
            });
        }

        private NCMBQuery<T> Where(string key, Op op, object value)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("a condition needs a field name");
            }
            // Kept as the store would give it back, so 12.3f meets the 12.3 that saving it wrote.
            _conditions.Add(new Condition { Key = key, Op = op, Value = NCMBStore.Normalize(value) });
            return this;
        }

        private List<JsonObject> Match(List<Condition> conditions)
        {
            return NCMBStore.Read(ClassName).Where(r => conditions.All(c => Holds(c, r))).ToList();
        }

        private static bool Holds(Condition condition, JsonObject record)
        {
            JsonNode node;
            bool present = record.TryGetPropertyValue(condition.Key, out node);
            object value = NCMBStore.FromNode(node);
            if (condition.Op == Op.Equal)
            {
                return NCMBStore.ValuesEqual(value, condition.Value);
            }
            if (!present || value == null || condition.Value == null)
            {
                return false;
            }
            int? order = NCMBStore.Compare(value, condition.Value);
            if (!order.HasValue)
            {
                return false;
            }
            return order.Value > 0;
        }

        private static string Describe(List<Condition> conditions, string order, int limit)
        {
            var parts = new List<string>();
            foreach (Condition c in conditions)
            {
                string op = c.Op == Op.Equal ? "=" : ">";
                string value = c.Value == null ? "null"
                    : c.Value is string ? "\"" + c.Value + "\""
                    : Convert.ToString(c.Value, CultureInfo.InvariantCulture);
                parts.Add(c.Key + " " + op + " " + value);
            }
            if (order != null)
            {
                parts.Add("order -" + order);
            }
            if (limit > 0)
            {
                parts.Add("limit " + limit);
            }
            return parts.Count == 0 ? "" : " (" + string.Join(", ", parts) + ")";
        }

        // Orders field values of any kind: absent/null, then numbers, strings, maps, lists, bools;
        // within a kind as NCMBStore.Compare does.
        private sealed class OrderComparer : IComparer<object>
        {
            public static readonly OrderComparer Instance = new OrderComparer();

            public int Compare(object a, object b)
            {
                int kinds = Kind(a).CompareTo(Kind(b));
                if (kinds != 0)
                {
                    return kinds;
                }
                return NCMBStore.Compare(a, b) ?? 0;
            }

            private static int Kind(object value)
            {
                if (value == null)
                {
                    return 0;
                }
                if (value is double)
                {
                    return 1;
                }
                if (value is string)
                {
                    return 2;
                }
                if (value is Dictionary<string, object>)
                {
                    return 3;
                }
                if (value is List<object>)
                {
                    return 4;
                }
                return 5;
            }
        }
    }
}
