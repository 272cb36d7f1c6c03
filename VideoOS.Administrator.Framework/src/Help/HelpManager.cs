/*
 * Opens help for a Windows Forms control by turning its chain of parent controls into a slash path
 * and matching that path against the help node tree under RootNode. ShowHelp counts the request
 * and builds the path, FindHelpNode walks the tree, and DoShowHelp opens the location registered
 * for the reached node's location id. Locations must therefore be registered before help is
 * requested for nodes that name them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Help
{
    public class HelpManager : IHelpServer10
    {
        private Dictionary<string, string> HelpLocationDictionary = new Dictionary<string, string>();

        public HelpManager()
        {
            RootNode = new HelpNode("Root", null);
        }

        public IHelpNode10 RootNode
        { get; private set; }

        public void RegisterHelpLocation(string id, string location)
        {
            // Dictionary.Add throws ArgumentException when the id is already present, so each id
            // can be registered only once.
            HelpLocationDictionary.Add(id, location);
        }

        public void ShowHelp(Control control, string prefix)
        {
            ShowHelp(control, prefix, "");
        }

        public void ShowHelp(Control control, string prefix, string subpath)
        {
            ShowHelp(control, prefix, subpath, CallerType.F1);
        }

        public void ShowHelp(Control control, string prefix, string subpath, CallerType callertype)
        {
            // Usage is counted only when the plugin manager supplies this service; without it,
            // help is still shown.
            var statistics = FrameworkManagers.PluginManager.QueryInterface("IApplicationStatistics10") as IApplicationStatistics10;
            if (statistics != null)
            {
                switch (callertype)
                {
                    case CallerType.F1:
                        statistics.CountFeatureUsage("Help", "F1");
                        break;
                    case CallerType.Menu:
                        statistics.CountFeatureUsage("Help", "menu");
                        break;
                    case CallerType.Button:
                        statistics.CountFeatureUsage("Help", "button");
                        break;
                }
            }

            // Each step prepends the parent's name, so a control "grid" inside "panel" inside form
            // "Main" yields "Main/panel/grid/".
            var uipath = "";
            var current = control;
            while (current != null)
            {
                uipath = current.Name + "/" + uipath;
                current = current.Parent;
            }
            // Ensure path formats ends with "/":
            if (!string.IsNullOrEmpty(subpath) && subpath[subpath.Length - 1] != '/')
                subpath += "/";
            if (!string.IsNullOrEmpty(prefix) && prefix[prefix.Length - 1] != '/')
                prefix += "/";

            // With prefix "Admin", that uipath and an empty subpath, the path is
            // "Admin/Main/panel/grid/", because an empty subpath gets no slash added.
            var vmsHelpPath = prefix + uipath + subpath;
            DoShowHelp(control, vmsHelpPath);
        }

        private void DoShowHelp(Control control, string path)
        {
            var node =FindHelpNode(RootNode, path);
            // FindHelpNode returns the root when no child matched, and in that case no help is
            // shown.
            if (node.Id == "Root")
                return;

            string location;
            // An unregistered or null location also ends the request without showing anything.
            if (!HelpLocationDictionary.TryGetValue(node.HelpLocationId, out location) || location == null)
                return;
            switch (node.HelpType)
            {
                case VideoOS.Administrator.PluginInterfaces.HelpType.HtmlHelp:
                    // HtmlHelp opens the topic whose id is the node's Context. PdfHelp and TOC
                    // pass no parameter, Search opens the search page with an empty keyword, and
                    // any other help type shows nothing.
                    System.Windows.Forms.Help.ShowHelp(control, location, HelpNavigator.TopicId, node.Context.ToString());
                    break;
                case VideoOS.Administrator.PluginInterfaces.HelpType.PdfHelp:
                    System.Windows.Forms.Help.ShowHelp(control, location, HelpNavigator.Topic, null);
                    break;
                case VideoOS.Administrator.PluginInterfaces.HelpType.Search:
                    System.Windows.Forms.Help.ShowHelp(control, location, HelpNavigator.Find, "");
                    break;
                case VideoOS.Administrator.PluginInterfaces.HelpType.TOC:
                    System.Windows.Forms.Help.ShowHelp(control, location, HelpNavigator.TableOfContents, null);
                    break;
                default:
                    break;
            }

        }

        private IHelpNode10 FindHelpNode(IHelpNode10 node, string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // The first child whose fragment matches anywhere in the path wins, and later
                // siblings are not tried.
                foreach (IHelpNode10 child in node)
                {
                    try
                    { 
                        var regex = new Regex(child.RegularExpressionFragment);
                        if (regex.IsMatch(path))
                        {
                            // Only the first match is removed, and what remains is matched against
                            // that child's own children.
                            var remainingPath = regex.Replace(path, "", 1);
                            return FindHelpNode(child, remainingPath);
                        }
                    }
                    catch (ArgumentException)
                    { 
                        // skip the node as it has an invalid regexp.
                    }
                }
            }
            // Returns the deepest node reached, which is the given node itself when the path is
            // empty or no child matches.
            return node;
        }

    }
}
