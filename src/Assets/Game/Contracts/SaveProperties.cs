/*
 * Holds a tree of named string values, with named lists of child nodes, and converts it to and
 * from a line-based text form. Each node is written between bd_ and ed_ marker lines, each value
 * as bp_, key, value, ep_, and each child list as bc_, its name, the nested node documents, then
 * ec_. Reading is recursive: a nested call returns one node per nested document and null when it
 * meets ec_, which ends that list. Typed SetValue and GetValue convert the supported types to
 * strings and back, and missing numbers default to zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Assets.Game.Contracts
{
    public class SaveProperties
    {
        /// <summary>
        /// The wrapper lets SetAsString replace a value in place.
        /// </summary>
        private class SavePropertyItem
        {
            public string Value;
        }

        private const string BeginDocument = "bd_";
        private const string BeginProperty = "bp_";
        private const string EndProperty = "ep_";
        private const string BeginChildProperty = "bc_";
        private const string EndChildProperty = "ec_";
        private const string EndDocument = "ed_";

        private readonly Dictionary<string, SavePropertyItem> _properties = new Dictionary<string, SavePropertyItem>();
        private readonly Dictionary<string, List<SaveProperties>> _childObjects = new Dictionary<string, List<SaveProperties>>();

        /// <summary>
        /// Lines that match no marker are skipped. Input that runs out before ed_ raises
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static SaveProperties ReadValuesFromString(TextReader reader)
        {
            SaveProperties props = null;
            while (reader.Peek() != -1)
            {
                string line = reader.ReadLine();
                switch (line)
                {
                    case BeginDocument:
                        props = new SaveProperties();
                        break;
                    case BeginProperty:
                        {
                            var key = reader.ReadLine();
                            string value = String.Empty;
                            // Value lines are joined without line breaks until ep_ or the end of
                            // input.
                            for (var valueLine = reader.ReadLine(); valueLine != null && valueLine != EndProperty; valueLine = reader.ReadLine())
                            {
                                value += valueLine;
                            }
                            // A repeated key within one node makes Dictionary.Add throw.
                            props._properties.Add(key, new SavePropertyItem { Value = value });
                        }
                        break;
                    case BeginChildProperty:
                        {
                            string name = reader.ReadLine();
                            // Each nested call consumes one bd_ to ed_ document and returns null
                            // at ec_, which stops this loop.
                            for (var child = ReadValuesFromString(reader); child != null; child = ReadValuesFromString(reader))
                            {
                                List<SaveProperties> list;
                                if (!props._childObjects.TryGetValue(name, out list))
                                {
                                    list = new List<SaveProperties>();
                                    props._childObjects.Add(name, list);
                                }
                                list.Add(child);
                            }
                        }
                        break;
                    case EndChildProperty:
                        return null;
                    case EndDocument:
                        return props;
                }
            }
            throw new ArgumentOutOfRangeException();
        }

        public void WriteValuesToString(StringBuilder builder)
        {
            builder.AppendLine(BeginDocument);

            foreach (var item in _properties)
            {
                builder.AppendLine(BeginProperty);
                builder.AppendLine(item.Key);
                builder.AppendLine(item.Value.Value);
                builder.AppendLine(EndProperty);
            }

            foreach (var item in _childObjects)
            {
                builder.AppendLine(BeginChildProperty);
                builder.AppendLine(item.Key);
                foreach (var prop in item.Value)
                {
                    prop.WriteValuesToString(builder);
                }
                builder.AppendLine(EndChildProperty);

            }

            builder.AppendLine(EndDocument);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException from index 0 when no child of that name exists.
        /// </summary>
        public SaveProperties GetChild(string propertyName)
        {
            return GetChilds(propertyName)[0];
        }


        public List<SaveProperties> GetChilds(string propertyName)
        {
            if (!_childObjects.ContainsKey(propertyName))
            {
                // A fresh empty list is returned but not stored, so adding to it does not change
                // this node.
                return new List<SaveProperties>();
            }
            return _childObjects[propertyName];
        }

        /// <summary>
        /// Creates the list on first use and returns the new empty node for the caller to fill.
        /// </summary>
        public SaveProperties AppendChild(string propertyName)
        {
            if (!_childObjects.ContainsKey(propertyName))
                _childObjects.Add(propertyName, new List<SaveProperties>());

            var prop = new SaveProperties();
            _childObjects[propertyName].Add(prop);
            return prop;
        }

        public void SetValue<T>(string propertyName, T value)
        {
            if (typeof(T) == typeof(bool))
            {
                // Booleans are stored as "1" or "0".
                SetAsString(propertyName, Convert.ToBoolean(value) ? "1" : "0");
            }
            else if (typeof(T) == typeof(byte) || typeof(T) == typeof(int) || typeof(T) == typeof(ushort))
            {
                // byte, int and ushort all go through Int32 and are stored as decimal text.
                SetAsString(propertyName, Convert.ToInt32(value).ToString());
            }
            else if (typeof(T) == typeof(DateTime))
            {
                // A DateTime is kept as its tick count.
                SetAsString(propertyName, Convert.ToDateTime(value).Ticks.ToString());
            }
            else if (typeof(T) == typeof(long))
            {
                SetAsString(propertyName, Convert.ToInt64(value).ToString());
            }
            else if (typeof(T) == typeof(string))
            {
                SetAsString(propertyName, Convert.ToString(value));
            }
            else if (typeof(T) == typeof(byte[]))
            {
                var array = (byte[])(object)value;
                if (array == null)
                {

                    // A null array is stored as an empty string, which GetValue turns back into
                    // null.
                    SetAsString(propertyName, String.Empty);
                }
                else
                {
                    SetAsString(propertyName, Convert.ToBase64String(array));
                }
            }
            else
                throw new NotSupportedException("type of " + typeof(T).Name + " not supported");
        }

        /// <summary>
        /// Missing numeric values read as 0, missing bools as false, and missing strings as empty.
        /// A stored number too big for the requested type makes Convert throw OverflowException.
        /// </summary>
        public T GetValue<T>(string propertyName)
        {
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)(GetAsString(propertyName, "0") == "1");
            }
            if (typeof(T) == typeof(byte))
            {
                return (T)(object)Convert.ToByte(GetAsString(propertyName, "0"));
            }
            if (typeof(T) == typeof(int))
            {
                return (T)(object)Convert.ToInt32(GetAsString(propertyName, "0"));
            }
            if (typeof(T) == typeof(ushort))
            {
                return (T)(object)Convert.ToUInt16(GetAsString(propertyName, "0"));
            }
            if (typeof(T) == typeof(DateTime))
            {
                return (T)(object)(new DateTime(Convert.ToInt64(GetAsString(propertyName, "0"))));
            }
            if (typeof(T) == typeof(long))
            {
                return (T)(object)(Convert.ToInt64(GetAsString(propertyName, "0")));
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)GetAsString(propertyName);
            }
            if (typeof(T) == typeof(byte[]))
            {
                var item = GetAsString(propertyName);
                if (item == String.Empty)
                    return default(T);
                return (T)(object)(Convert.FromBase64String(item));
            }
            throw new NotSupportedException("type of " + typeof(T).Name + " not supported");
        }

        private string GetAsString(string propertyName, string defaultValue = "")
        {
            if (!_properties.ContainsKey(propertyName))
                return defaultValue;

            return _properties[propertyName].Value;
        }

        private void SetAsString(string propertyName, string value)
        {
            if (!_properties.ContainsKey(propertyName))
                _properties.Add(propertyName, new SavePropertyItem());
            // Overwrites any existing value stored under the same key.
            _properties[propertyName].Value = value;
        }
    }
}
