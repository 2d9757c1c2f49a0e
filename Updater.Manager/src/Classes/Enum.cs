/*
 * Generic helpers that list an enum's constants by reflecting over its literal fields, and that
 * map names or hash codes back to values. GetValues parses each field name through Parse.
 * FromHashCode scans those values for the first one whose GetHashCode matches, and returns the
 * caller's default when none does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Updater.Manager.Classes
{
    public static class Enum<T>
    {
        public static T FromHashCode(int hash, T defaultValue)
        {
            foreach (T value in GetValues())
            {
                if (value.GetHashCode() == hash)
                {
                    return value;
                }
            }

            return defaultValue;
        }

        public static T FromHashCode(string hash, T defaultValue)
        {

            // Convert.ToInt32 throws on non-numeric text and turns a null string into 0.
            return FromHashCode(Convert.ToInt32(hash), defaultValue);
        }

        public static IEnumerable<string> GetNames()
        {
            List<string> members = new List<string>();
            foreach (FieldInfo field in GetFields())
            {
                members.Add(field.Name);
            }

            return members;
        }

        public static IEnumerable<T> GetValues()
        {
            List<T> members = new List<T>();
            foreach (FieldInfo field in GetFields())
            {
                members.Add(Parse(field.Name));
            }

            return members;
        }

        public static T Parse(string value)
        {
            // The match ignores case; it throws if T is not an enum or the name is not one of its
            // members.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        private static IEnumerable<FieldInfo> GetFields()
        {
            // For an enum only the declared members are const fields, so the instance field that
            // holds the underlying value is left out.
            return typeof(T).GetFields().Where(field => field.IsLiteral);
        }
    }
}
