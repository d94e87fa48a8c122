/*
 * Converts JSON text into MoonSharp Lua tables by deserializing with JsonFx and recursively
 * rebuilding the result: objects become keyed tables, arrays become 1-based sequences, and scalars
 * become Lua-friendly values.
 */
using MoonSharp.Interpreter;
using JsonFx.Json;
using System;
using System.Collections.Generic;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding
{
    public static class JsonHelper
    {
        public static Table JsonToLua(string json)
        {
            // Null or empty input yields null instead of a table.
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            var result = JsonReader.Deserialize(json);
            // The cast needs the JSON root to be an object or array; a bare scalar root fails
            // here.
            return (Table)PrepareLuaObject(result);
        }

        public static Table CreateLuaTable()
        {
            var result = new Table(null);
            return result;
        }

        private static object PrepareLuaObject(object node)
        {
            if (node == null) return null;
            var collection = node as Dictionary<string, object>[];
            if (collection != null)
            {
                var list = CreateLuaTable();
                // Lua sequences start at 1, so the first element goes to index 1.
                int i = 1;
                foreach (var element in collection)
                {
                    list[i++] = PrepareLuaObject(element);
                }

                return list;
            }

            var obj = node as Dictionary<string, object>;

            if (obj != null)
            {
                var table = CreateLuaTable();

                foreach (var element in obj)
                {
                    table[element.Key] = PrepareLuaObject(element.Value);
                }

                return table;
            }

            var ar = node as Array;

            if (ar != null)
            {
                var table = CreateLuaTable();
                int i = 1;
                foreach (var element in ar)
                {
                    table[i++] = PrepareLuaObject(element);
                }

                return table;

            }

            // The literal string null is treated as a missing value.
            if ("null".Equals(node))
            {
                return null;
            }

            if (node is bool)
            {
                // Booleans become the strings true or false, not Lua booleans.
                return ((bool)node).ToString().ToLower();
            }

            if (node is double)
            {
                return (double)node;
            }

            // Any other value, including non-double numbers, is passed on as its text.
            return node.ToString();
        }
    }
}
