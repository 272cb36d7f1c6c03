using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Plugins
{
	/// <summary>
	/// Plugin Scanner class that is used to scan a plug-in directory for DLL files and 
	/// determine which DLL's contains plug-ins and which version that plug-in is compiled against.
	/// This class is intended to be called in a separate appdomain since we're doing assembly loads that may prevent
	/// the plug-in later in the application to be loaded.
	/// It's very important to not call any methods in external assemblies, since this may lock them.
	/// </summary>
	[Serializable]
	public class PluginScanner : MarshalByRefObject
	{
		/// <summary>
		/// Scan the directory "directory" for valid DLLs containing servers
		/// </summary>
		/// <param name="directory">The directory to scan</param>
		/// <returns>A list of PluginInfo structures, help containing the file name and the list of Plugin information</returns>
		public IList<PluginInfo> Scan(string directory)
		{
			// Throws for a null or empty directory; a missing or invalid path throws from
			// DirectoryInfo or GetFiles.
			if(directory == null)
				throw new ArgumentNullException("directory");
			if(string.Empty == directory)
				throw new ArgumentException("directory cannot be empty");

			List<PluginInfo> pluginList = new List<PluginInfo>();

			DirectoryInfo info = new DirectoryInfo(directory); // This will throw an exception if the directory have an invalid name or path
			FileInfo[] files = info.GetFiles();

			foreach(FileInfo file in files)
			{
				// The extension is matched case-insensitively, so ".DLL" files match; the real path
				// is what gets stored in PluginInfo, as file names can be case-sensitive.
				string fileName = file.FullName;
				
				if (fileName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)) // IF IT"s a DLL, we continue the processing
				{
					// A null result means the file could not be loaded or inspected; it is
					// skipped, and the scan goes on.
					IList<PluginInfo> plugins = FindPlugins(fileName);
					if(plugins != null)
						pluginList.AddRange(plugins);
				}
			}
			return pluginList;
		}

		/// <summary>
		/// Scan an individual file for plug-ins
		/// </summary>
		/// <param name="fileName">The file to scan</param>
		/// <returns>A list of plugin structures, containing the file name and the interface version that is found in the file</returns>
		private IList<PluginInfo> FindPlugins(string fileName)
		{
			List<PluginInfo> list = new List<PluginInfo>();

			try
			{
				//Load the assembly and get a reference to it
				Assembly assembly = Assembly.LoadFile(fileName);
				
				// Validate assembly public key token to ensure assembly is signed
				byte[] key = assembly.GetName().GetPublicKeyToken();
				// Assemblies without a public key token, meaning unsigned ones, give an empty
				// list, not null.
				if (key != null && key.Length > 0)
				{
					//Get a list of all the types in the assembly
					Type[] types = assembly.GetTypes();
					
					//For each type in the assembly we list it.
					foreach(Type testType in types)
					{
						//Make sure that interface type is loaded before using typeof, otherwise typeof(IPlugin) will be null
						Type iface = typeof(IPlugin);
						// Only concrete classes that implement IPlugin count; interfaces and
						// abstract bases are left out.
						if (testType.IsClass && !testType.IsAbstract
							&& iface.IsAssignableFrom(testType))
						{
							// The version recorded is the assembly version, so every plug-in type
							// from one file shares it.
							PluginInfo info = new PluginInfo(fileName, testType.FullName, assembly.GetName().Version);
							list.Add(info);
						}					
					}
				}
			}
			catch(BadImageFormatException) // This is expected when loading a file that is not managed assembly
			{
				return null;
			}
			catch(FileLoadException)
			{
				return null;
			}
			catch(FileNotFoundException) // Should never happen since we just scanned the directory so the file should exist
			{
				return null;// Error return
			}
			catch(Exception)
			{
				// Any other failure, such as ReflectionTypeLoadException from GetTypes, drops the
				// whole file and keeps no partial results.
				return null; // Error return
			}
			return list;
		}
	}
}
