// Stand-in for the maker's VideoOS.Common.Tools.Inifile library: the two exceptions that a
// settings tree throws when it is navigated past its top or given children under a value.
using System;

namespace VideoOS.Common.Tools.Inifile.Exceptions
{
    /// <summary>
    /// Thrown when a path climbs ("..") above the top node.
    /// </summary>
    public class NavigatePastRootException : Exception
    {
        public NavigatePastRootException()
            : base("Cannot navigate past the top node.")
        {
        }
    }

    /// <summary>
    /// Thrown when a node that holds a value is asked for a child.
    /// </summary>
    public class CannotCreateSubNodesOnValueNodes : Exception
    {
        public CannotCreateSubNodesOnValueNodes(string path)
            : base("Cannot create sub nodes on a value node: " + path)
        {
        }
    }
}
