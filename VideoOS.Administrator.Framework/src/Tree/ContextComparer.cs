/*
 * Compares contexts by content: equal when both hold the same key/value pairs in any order; two
 * nulls are equal, null and non-null are not. Hashes only the values, so equal contexts always
 * hash alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VideoOS.Administrator.Framework.Tree
{
	class ContextComparer : IEqualityComparer<VideoOS.Administrator.PluginInterfaces.IContextIdentifier>
	{
		#region IComparer Members

		bool IEqualityComparer<PluginInterfaces.IContextIdentifier>.Equals(PluginInterfaces.IContextIdentifier x, PluginInterfaces.IContextIdentifier y)
		{
			if (x != null && y != null)
			{
				if (x.Values.Count != y.Values.Count)
					return false;
				foreach (KeyValuePair<string, string> pair in x.Values)
				{
					if (!y.Values.Contains(pair))
						return false;
				}
				return true;
			}
			return (x == y);
		}

		int IEqualityComparer<PluginInterfaces.IContextIdentifier>.GetHashCode(PluginInterfaces.IContextIdentifier obj)
		{
			if (obj != null)
			{
				int sum = 0;
				foreach (string s in obj.Values.Values)
				{
					// XOR lets equal values cancel: two keys both holding "A" hash to 0, like an
					// empty context.
					sum = sum^s.GetHashCode();
				}
				return sum;
			}
			else
				return 0;
		}

		#endregion
	}
	}
