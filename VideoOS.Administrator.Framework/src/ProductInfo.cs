/*
 * Supplies product strings and bitmaps from resources embedded in the executing assembly, under
 * names built from that assembly's simple name plus an OEM prefix. Strings come through one
 * ResourceManager created on first use and looked up in Language. Bitmaps are read from manifest
 * resource streams and cached by name, so each one is decoded once and the same instance is handed
 * out after that.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

namespace VideoOS.Administrator.Framework
{
	/// <summary>
	/// Handling of product information, such as product name and version.
	/// </summary>
	public class ProductInfo
	{
		/// <summary>
		/// While null, ResourceManager.GetString falls back to the current UI culture.
		/// </summary>
		public static CultureInfo Language;
		private static ResourceManager OEMResources = null;
		static Dictionary<string, Bitmap> ResourceDictionary = new Dictionary<string, Bitmap>();

		public static string ApplicationName
		{
			get
			{
				// The ProductName_1 resource is a format string whose {0} is filled with the
				// ProductSeries string.
				return string.Format(GetResourceString("ProductName_1"), GetResourceString("ProductSeries"));
			}
		}

		public static string GetResourceString(string key)
		{
			// Created lazily on the first lookup and reused for every later key.
			if (OEMResources == null)
			{
				Assembly OEMResourceAssembly;
				String OEMResourceAssemblyName;
				// Fetch the resource name
				OEMResourceAssembly = Assembly.GetExecutingAssembly();
				OEMResourceAssemblyName = OEMResourceAssembly.GetName().Name;
				OEMResources = new ResourceManager(OEMResourceAssemblyName + ".OEM.Localized.strings", OEMResourceAssembly);
			}
			return OEMResources.GetString(key, Language);
		}

		public static Bitmap LoadResource(string resourcename)
		{
			// A cache hit returns the shared Bitmap, so disposing it would break every later
			// caller that asks for the same name.
			if (ResourceDictionary.ContainsKey(resourcename))
				return ResourceDictionary[resourcename];
			Assembly OEMResourceAssembly;
			String OEMResourceAssemblyName;
			// Fetch the resource name
			OEMResourceAssembly = Assembly.GetExecutingAssembly();
			OEMResourceAssemblyName = OEMResourceAssembly.GetName().Name;
			// Load the corresponding resource file from disk
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(OEMResourceAssemblyName + ".OEM.Bitmaps." + resourcename);
			Bitmap returnvalue = new Bitmap(stream);
			// Stored only after the Bitmap was built, so a failed load is not cached and is tried
			// again next time.
			ResourceDictionary.Add(resourcename, returnvalue);
			return returnvalue;
		}
	}
}
