/*
 * Serializable classes shaped for JsonUtility.FromJson. Each field name must match a JSON key, or
 * that field is left at its default. Root nests one Address and a list of ArrayBrowser entries.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa.Example
{
    [Serializable]
    public class Address
    {
        public string city;
        public string country;
    }
    [Serializable]
    public class ArrayBrowser
    {
        public string name;
        public string url;
    }
    [Serializable]
    public class Root
    {
        public string name;
        public string url;
        public Address address;
        public List<ArrayBrowser> arrayBrowser;
    }
}
