/*
 * Plain holder of three public strings: group, element and tag names.
 */
using System;

namespace ObraTra.Client.Framework
{
    public class ElementTagMap
    {
        public String GroupName;
        public String ElementName;
        public String TagName;
    }
}
