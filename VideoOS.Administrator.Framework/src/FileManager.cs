using System;
using System.IO;

using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Framework.QuestionDialogs;

namespace VideoOS.Administrator.Framework
{
	/// <summary>
	/// Every operation loops while the user answers "Retry". It returns true only when the
	/// operation succeeds; any other answer returns false.
	/// </summary>
	public class FileManager : IFileServer10
	{
		public FileManager()
		{
		}			
		/// <summary>
		/// Try to load the file. If Exception, retry?
		/// </summary>
		/// <param name="file">IFile10 object that will be filled with data from file if successful</param>
		/// <param name="path">Path to XML file</param>
		/// <returns>True if the file could be loaded</returns>
		public bool TryLoad(IFile10 file, string path)
		{
			return TryLoad(file, path, false);
		}
		/// <summary>
		/// When ignore is true, a failure returns false at once and no dialog is shown.
		/// </summary>
		public bool TryLoad(IFile10 file, string path, bool ignore)
		{
			string answer;
			do
			{
				answer = null;
				try
				{
					file.DoLoad(path);
				}
				catch(Exception ex)
				{
					if (ignore)
						answer = "Ignore";
					else
					{
						answer = FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("LoadFileError", path, string.Format(FrameworkManagers.LocalizedStrings.GetString("ErrorDescription", FrameworkManagers.Culture), ex.Message));
				}
			}
			} while (answer == "Retry");
			return (answer == null);
		}
		/// <summary>
		/// Try to save the file. If Exception, retry?
		/// </summary>
		/// <param name="file">IFile10 object that will be saved as file!</param>
		/// <param name="path">Path to file</param>
		/// <returns>True if the file could be saved</returns>
		public bool TrySave(IFile10 file, string path)
		{
			string answer;
			do
			{
				answer = null;
				try
				{
					file.DoSave(path);
				}
				catch(Exception ex)
				{
					answer = FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("SaveFileError", path, string.Format(FrameworkManagers.LocalizedStrings.GetString("ErrorDescription", FrameworkManagers.Culture), ex.Message));
				}
			} while (answer == "Retry");
			return (answer == null);
		}
		/// <summary>
		/// Try to delete the file. If Exception, retry?
		/// </summary>
		/// <param name="path">Path to file</param>
		/// <returns>True if the file could be deleted</returns>
		public bool TryDeleteFile(string path)
		{
			string answer;
			do
			{
				answer = null;
				try
				{
					// A file that does not exist counts as deleted and returns true.
					if (File.Exists(path))
						File.Delete(path);
				}
				catch(Exception ex)
				{
					answer = FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("DeleteFileError", path, string.Format(FrameworkManagers.LocalizedStrings.GetString("ErrorDescription", FrameworkManagers.Culture), ex.Message));
				}
			} while (answer == "Retry");
			return (answer == null);
		}

		/// <summary>
		/// Try to create a directory
		/// </summary>
		/// <param name="path">Path to the folder to be created</param>
		/// <returns>True if the directory could be created</returns>
		public bool TryCreateDirectory(string path)
		{
			string answer;
			do
			{
				answer = null;
				try
				{
					// A directory that already exists counts as success.
					if (!Directory.Exists(path))
					Directory.CreateDirectory(path);
				}
				catch(Exception ex)
				{
					answer = FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("CreateDirectoryError", path, string.Format(FrameworkManagers.LocalizedStrings.GetString("ErrorDescription", FrameworkManagers.Culture), ex.Message));
				}
			} while (answer == "Retry");
			return (answer == null);
		}

		/// <summary>
		/// Try to delete a directory. If Exception, retry?
		/// </summary>
		/// <param name="path">Path to the folder to be deleted</param>
		/// <returns>True if the directory could be deleted</returns>
		public bool TryDeleteDirectory(string path)
		{
			string answer;
			do
			{
				answer = null;
				try
				{
					if (Directory.Exists(path))
						Directory.Delete(path, true);
				}
				catch(Exception ex)
				{
					answer = FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("DeleteDirectoryError", path, string.Format(FrameworkManagers.LocalizedStrings.GetString("ErrorDescription", FrameworkManagers.Culture), ex.Message));
				}
			} while (answer == "Retry");
			return (answer == null);
		}
	}	
}
