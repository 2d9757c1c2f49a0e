/*
 * Reads provider settings from an XML file when constructed, loads a provider assembly on the
 * first query, and runs queries through the first type in it assignable to IDataProvider. Each row
 * the provider hands back becomes a new T by writing column i into the property at fieldMap[i],
 * which BuildFieldMap builds from property names in column order. GetSerializedData turns the
 * resulting list into XML text. The loaded assembly is kept in a field, so later calls reuse it
 * even when they name a different provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Updater.Data
{
    /// <summary>
    /// Thrown by GetData when no usable IDataProvider type is found in the loaded assembly.
    /// </summary>
    public class UpdaterDataException : Exception
    {
        public UpdaterDataException (string message) : base (message) { }
    }

    public class UpdaterData
    {
        /// <summary>
        /// Null until the first GetData call, which loads it from the assembly file of the provider
        /// requested at that time.
        /// </summary>
        private Assembly assembly = null;
        private readonly List<ProviderInfo> providerList = new List<ProviderInfo> ();

        /// <summary>
        /// Reads the configuration at once, so exceptions from XElement.Load on a missing or
        /// malformed file escape the constructor.
        /// </summary>
        public UpdaterData()
        {
            LoadAssemblyConfig ();
        }

        /// <summary>
        /// Entry i matches column i of each row, so names must follow the query's column order; a
        /// name with no public instance property on T gives a null entry.
        /// </summary>
        public PropertyInfo[] BuildFieldMap<T> (string[] propertyNames)
        {
            var map = new PropertyInfo[propertyNames.Length];
            var i = 0;
            foreach (string name in propertyNames)
            {
                map[i++] = typeof (T).GetProperty (name);
            }
            return map;
        }

        public List<T> GetData<T> (ProviderName providerName, string query, PropertyInfo[] fieldMap)
            where T : new()
        {
            // Loads only when no assembly is loaded yet; a later call with another provider name
            // still uses the first assembly.
            CheckLoadAssembly (providerName);

            var types = assembly.GetTypes ();
            foreach (var type in types)
            {
                if (typeof (IDataProvider).IsAssignableFrom (type))
                {
                    var provider = Activator.CreateInstance (type) as IDataProvider;
                    if (provider != null)
                    {
                        // Look up the settings of the desired provider.
                        var providerInfo = GetProvider (providerName);
                        // Run the query and map the output to specified options.
                        var list = new List<T> ();
                        firstRun = true;
                        // Each call of the lambda builds one T from the reader's current row; if
                        // the provider never calls it, an empty list comes back and no column
                        // count check runs.
                        provider.GetData (query, providerInfo, (reader) =>
                        {
                            CheckFieldCount (reader, fieldMap);
                            var item = new T ();
                            for (var idx = 0; idx < reader.FieldCount; idx++)
                            {
                                // No conversion is done, so each column value's runtime type must
                                // be assignable to its property's type.
                                fieldMap[idx].SetValue (item, reader[idx], null);
                            }
                            list.Add (item);
                        });
                        // Returns after the first matching provider; other IDataProvider types in
                        // the assembly are never tried.
                        return list;
                    }
                }
            }
            throw new UpdaterDataException ("Data provider not found");
        }

        /// <summary>
        /// T and its properties must suit XmlSerializer, which needs a public type with a
        /// parameterless constructor.
        /// </summary>
        public string GetSerializedData<T> (ProviderName providerName, string query, PropertyInfo[] fieldMap)
            where T : new()
        {
            var list = GetData<T> (providerName, query, fieldMap);
            using (var sw = new StringWriter ())
            {
                // Serialize the list as an xml document.
                var serializer = new System.Xml.Serialization.XmlSerializer (typeof (List<T>));
                serializer.Serialize (sw, list);
                return sw.ToString ();
            }
        }

        /// <summary>
        /// Base folder for the Assembly values in the configuration.
        /// </summary>
        private static string AppPath()
        {
            return Path.GetDirectoryName (Assembly.GetExecutingAssembly ().Location);
        }

        /// <summary>
        /// Set again by each GetData call, so the column count is checked on the first row of each
        /// query.
        /// </summary>
        bool firstRun = true;
        /// <summary>
        /// Checks only the first row of each query; for example the Firebird query returns 2
        /// columns, so fieldMap needs exactly 2 entries.
        /// </summary>
        private void CheckFieldCount (System.Data.Common.DbDataReader reader, PropertyInfo[] fieldMap)
        {
            //Field count check, throw an exception if the count doesn't match.
            if (firstRun)
            {
                if (reader.FieldCount != fieldMap.Length)
                {
                    throw new Exception ("reader.FieldCount must equal fieldMap.Length");
                }
                firstRun = false;
            }
        }

        private void CheckLoadAssembly (ProviderName providerName)
        {
            if (assembly == null)
            {
                LoadAssembly (providerName);
            }
        }

        /// <summary>
        /// Gives an empty string when no provider matches; an absolute Assembly value is kept as is
        /// by Path.Combine.
        /// </summary>
        private string GetAssemblyPath (ProviderName providerName)
        {
            var providerInfo = GetProvider (providerName);
            if (providerInfo == null)
            {
                return String.Empty;
            }
            return Path.Combine (AppPath (), providerInfo.Assembly);
        }

        /// <summary>
        /// Matches the configured Name against the enum member's name exactly and case-sensitively,
        /// so Firebird matches "Firebird" but not "firebird"; the first match wins, null if none.
        /// </summary>
        private ProviderInfo GetProvider (ProviderName providerName)
        {
            foreach (var item in providerList)
            {
                if (item.Name == providerName.ToString ())
                {
                    return item;
                }
            }
            return null;
        }

        private void LoadAssembly (ProviderName providerName)
        {
            var assemblyPath = GetAssemblyPath (providerName);
            assembly = Assembly.LoadFile (assemblyPath);
        }

        private string DataProvidersPath()
        {
            return @"C:\Data\Updater\Settings\DataProviders.xml";
        }

        private void InitializeDataProviders()
        {
            if (!File.Exists (DataProvidersPath ()))
            {
                var path = Path.GetDirectoryName (DataProvidersPath ());
                if (!String.IsNullOrEmpty (path))
                {
                    Directory.Exists (path);
                }
            }
        }

        /// <summary>
        /// Takes Provider elements at any depth and keeps only those with Name, Assembly and
        /// DataPath attributes; others are skipped without error.
        /// </summary>
        private void LoadAssemblyConfig()
        {
            providerList.Clear ();
            var element = XElement.Load (DataProvidersPath ());
            foreach (var item in element.Descendants ("Provider"))
            {
                if (item.HasAttributes)
                {
                    var name = item.Attribute ("Name");
                    var assembly = item.Attribute ("Assembly");
                    var dataPath = item.Attribute ("DataPath");
                    if (name != null && assembly != null && dataPath != null)
                    {
                        providerList.Add (new ProviderInfo (name.Value, assembly.Value, dataPath.Value));
                    }
                }
            }
        }
    }
}
