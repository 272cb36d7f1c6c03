/*
 * Computes the differences between two configuration node trees and renders one change as log
 * text. DiffRecursive walks old against new, then new against old, appending a change for each
 * valued node that was added, removed or modified; a node with a value is never descended into.
 * MatchChange formats one change with the first registered regex that matches its NodePath, and
 * shares the static cache and lock with RegisterLogDescriptor.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Configuration
{
	class ConfigurationChange : IConfigurationChange10
	{
		internal static Dictionary<IConfigurationChangedLogDescription10, Regex> RegExCache = new Dictionary<IConfigurationChangedLogDescription10, Regex>();
		/// <summary>
		/// Guards RegExCache so that registration cannot alter the dictionary while MatchChange
		/// enumerates it.
		/// </summary>
		private static object LockObject = new object();
		
		#region IConfigurationChange Members

		private ChangeTypes _changeType;

		public ChangeTypes ChangeType
		{
			get { return _changeType; }
			set { _changeType = value; }
		}

		private string _nodePath;

		public string NodePath
		{
			get { return _nodePath; }
			set { _nodePath = value; }
		}

		private IConfigurationNode10 _oldNode;

		public IConfigurationNode10 OldNode
		{
			get { return _oldNode; }
			set { _oldNode = value; }
		}

        private IConfigurationNode10 _newNode;

		public IConfigurationNode10 NewNode
		{
			get { return _newNode; }
			set { _newNode = value; }
		}

		#endregion

		#region Local methods
		/// <summary>
		/// Expands a subtree that exists only in the new tree: each valued node reached becomes one
		/// Added change.
		/// </summary>
		private void logRecursive(IConfigurationNode10 Node1, List<IConfigurationChange10> Changes)
		{
			if (Node1.HasValue)
			{
				ConfigurationChange Change = new ConfigurationChange()
					{
						ChangeType = ChangeTypes.Added,
						NodePath = Node1.NodePath,
						OldNode = null,
						NewNode = Node1
					};
				Changes.Add(Change);
			}
			else
			{
				foreach (IConfigurationNode10 child in Node1.Children)
				{
					logRecursive(child, Changes);
				}
			}
		}

		/// <summary>
		/// With ReverseMatch false, Node1 is the old tree: differing values give Modified, and a
		/// child absent from Node2 gives one Removed change for its whole subtree. With
		/// ReverseMatch true, an absent child is an added subtree.
		/// </summary>
		private void diffRecursive(IConfigurationNode10 Node1, IConfigurationNode10 Node2, bool ReverseMatch, List<IConfigurationChange10> Changes)
		{
			if (Node1.HasValue)
			{
				if (!ReverseMatch && Node1.Value != Node2.Value)
				{
					ConfigurationChange Change = new ConfigurationChange()
					{
						ChangeType = ChangeTypes.Modified,
						NodePath = Node1.NodePath,
						OldNode = Node1,
						NewNode = Node2
					};
					Changes.Add(Change);
				}
				else if (!Node2.HasValue)
				{
					ConfigurationChange Change = new ConfigurationChange()
					{
						ChangeType = ChangeTypes.Modified,
						NodePath = Node1.NodePath,
						OldNode = Node2,
						NewNode = Node1
					};
					Changes.Add(Change);
				}
			}
			else
			{
				foreach (IConfigurationNode10 child in Node1.Children)
				{
					if (Node2.HasNode(child.NodeName.Replace("/", "")))
					{
						diffRecursive(child, Node2[child.NodeName], ReverseMatch, Changes);
					}
					else
					{
						if (ReverseMatch)
						{
							logRecursive(child, Changes);
						}
						else
						{
							ConfigurationChange Change = new ConfigurationChange()
							{
								ChangeType = ChangeTypes.Removed,
								NodePath = child.NodePath,
								OldNode = child,
								NewNode = null
							};
							Changes.Add(Change);
						}
					}
				}
			}
		}

		/// <summary>
		/// Node1 must be the old tree and Node2 the new one; the first pass finds modifications and
		/// removals, and the second finds additions.
		/// </summary>
		public void DiffRecursive(IConfigurationNode10 Node1, IConfigurationNode10 Node2, List<IConfigurationChange10> Changes)
		{
			this.diffRecursive(Node1, Node2, false, Changes);
			this.diffRecursive(Node2, Node1, true, Changes);
		}

		/// <summary>
		/// Returns null when no regex matches. The lock is held throughout, including during
		/// descriptor callbacks and string formatting.
		/// </summary>
		public string MatchChange(CultureInfo Culture)
		{
			lock (LockObject)
			{
				foreach (KeyValuePair<IConfigurationChangedLogDescription10, Regex> rekv in RegExCache)
				{
					Match m = rekv.Value.Match(_nodePath);
					if (m.Success)
					{
						// Argument layout: {0} is the old node and {1} the new node, then each
						// regex group adds three entries (group 0 is the whole match): its text,
						// and the old and new sub-nodes at that text when it starts with "/". One
						// capture group gives 8 arguments, with its text at {5}.
						List<object> args = new List<object>();
						args.Add(_oldNode);
						args.Add(_newNode);

						foreach (Group g in m.Groups)
						{
							args.Add(g.Value);
							if (_oldNode != null && g.Value.StartsWith("/"))
								args.Add(_oldNode[g.Value]);
							else
								args.Add(null);
							if (_newNode != null && g.Value.StartsWith("/"))
								args.Add(_newNode[g.Value]);
							else
								args.Add(null);
						}

						string format = "";
                        if (rekv.Key.DoFormatString != null)
                            return rekv.Key.DoFormatString(rekv.Key, _changeType, Culture, args);

						// Any other change type leaves format empty, so an empty string is
						// returned.
						switch (_changeType)
						{ 
							case ChangeTypes.Added:
								format = rekv.Key.GetAddedFormatString(Culture); break;
							case ChangeTypes.Modified:
								format = rekv.Key.GetModifiedFormatString(Culture); break;
							case ChangeTypes.Removed:
                                format = rekv.Key.GetDeletedFormatString(Culture); break;
						}

                        try
                        {
                            return string.Format(format, args.ToArray());
                        }
                        catch (System.FormatException fe)
                        {
                            throw new System.FormatException("FormatString: '" + format + "' Argument count: " + args.Count.ToString(), fe);
                        }
                        
                    }
				}
			}
			return null;
		}


		/// <summary>
		/// Register a log descriptor on a singelton basis.
		/// </summary>
		/// <param name="LogDescriptor">The log descriptor to register</param>
		internal static void RegisterLogDescriptor(IConfigurationChangedLogDescription10 LogDescriptor)
		{
			// Dictionary.Add throws when the same descriptor is registered twice; an invalid
			// pattern throws before anything is added.
			lock (LockObject)
			{
				RegExCache.Add(LogDescriptor, new Regex(LogDescriptor.Regex));
			}
		}

		#endregion
	}
}
