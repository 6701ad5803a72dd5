/*
 * Maps a list of plain objects to and from XML by reflection. On reading, each element under the
 * root becomes a new T, and each child element sets the public field or writable property of the
 * same name. Values convert with the invariant culture both ways, so a float is written and read
 * with a dot. Write puts the fields first and then the writable properties, under a root named
 * after the type plus Collection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;

// reads and writes a list as XML: the root holds an element an item, and an item an element a member
public static class XmlParser {
	
	const BindingFlags members = BindingFlags.Instance | BindingFlags.Public;
	
	// file is a file path, or else the name of a text file in Resources
	public static List<T> Read<T> (string file, bool ignoreCase, bool log) where T : new() {
		XmlDocument doc = new XmlDocument();
		// A path that exists on disk wins; any other string is loaded as a TextAsset name from
		// Resources.
		doc.LoadXml(File.Exists(file) ? File.ReadAllText(file) : Resources.Load<TextAsset>(file).text);
		StringComparison compare = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
		
		List<T> list = new List<T>();
		foreach (XmlNode node in doc.DocumentElement.ChildNodes) {
			// Comments, whitespace and text between items are skipped, so only elements become
			// items.
			if (!(node is XmlElement)) continue;
			T item = new T();
			foreach (XmlNode element in node.ChildNodes) {
				if (element is XmlElement) Set(item, element.Name, element.InnerText, compare);
			}
			list.Add(item);
		}
		if (log) Debug.Log("[XmlParser] read " + list.Count + " from " + file);
		return list;
	}
	
	// a public field, or a property whose setter may be private
	static void Set (object item, string name, string text, StringComparison compare) {
		foreach (FieldInfo field in item.GetType().GetFields(members)) {
			// Every member whose name matches is set, and an element that matches no member is
			// ignored.
			if (string.Equals(field.Name, name, compare)) field.SetValue(item, Parse(text, field.FieldType));
		}
		foreach (PropertyInfo property in item.GetType().GetProperties(members)) {
			if (string.Equals(property.Name, name, compare) && property.CanWrite) property.SetValue(item, Parse(text, property.PropertyType));
		}
	}
	
	static object Parse (string text, Type type) {
		// Text that does not parse as the type, such as "abc" for a float, makes
		// Convert.ChangeType throw, and the whole Read stops with it.
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
	
	public static void Write<T> (List<T> list, string file, bool indent, bool declaration, bool log) {
		XmlWriterSettings settings = new XmlWriterSettings { Indent = indent, OmitXmlDeclaration = !declaration };
		using (XmlWriter writer = XmlWriter.Create(file, settings)) {
			// For Setting, this gives a root SettingCollection holding one Setting element per
			// item, with the children id, value and orig.
			writer.WriteStartElement(typeof(T).Name + "Collection");
			foreach (T item in list) {
				writer.WriteStartElement(typeof(T).Name);
				foreach (FieldInfo field in typeof(T).GetFields(members)) {
					// Members are written in reflection order, and a null value becomes an empty
					// element.
					writer.WriteElementString(field.Name, Convert.ToString(field.GetValue(item), CultureInfo.InvariantCulture));
				}
				foreach (PropertyInfo property in typeof(T).GetProperties(members)) {
					if (property.CanWrite) writer.WriteElementString(property.Name, Convert.ToString(property.GetValue(item), CultureInfo.InvariantCulture));
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		if (log) Debug.Log("[XmlParser] wrote " + list.Count + " to " + file);
	}
}
