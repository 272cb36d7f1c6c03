using System;
using System.Collections;
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Summary description for HelpNode.
    /// </summary>
    public class HelpNode : IHelpNode10, IEnumerable
    {
        #region Private Members
        private Dictionary<string,IHelpNode10> HelpNodeChildren = new Dictionary<string,IHelpNode10>();
        #endregion
        #region Public Constructors
        /// <summary>
        /// Constructor for help node which uses Wizard documentation help file.
        /// </summary>
        /// <param name="regularExpressionFragment">Regular expresson for the forque txt source file</param>
        /// <param name="contextId">Ids mapped in TopicIds.strings file</param>
        public HelpNode(string regularExpressionFragment, string contextId)
        {
            int id = 0;
            // If the topic id is missing or is not an integer, TryParse leaves id at 0, and
            // Context becomes 0 without an exception being thrown.
            int.TryParse(Plugin.HelpTopicIds.GetString(contextId,Plugin.Culture), out id);
            Context = id;
            HelpType = default(HelpType);
            HelpLocationId = "UserAccess_Helpfile";
            RegularExpressionFragment = regularExpressionFragment;

        }

        /// <summary>
        /// Constructor for help node without having a specific help topic
        /// </summary>
        /// <param name="regularExpressionFragment">Regular expression, which looks for a specific view in the help file.</param>
        public HelpNode(string regularExpressionFragment, HelpType helpType)
        {
            // Context is never set by this constructor, so it stays at 0.
            HelpType = helpType;
            HelpLocationId = "UserAccess_Helpfile";
            RegularExpressionFragment = regularExpressionFragment;
        }
        #endregion

        #region IHelpNode10 Members

        /// <summary>
        /// Returns a specific HelpNode, since they are used as children on the current HelpNode
        /// </summary>
        /// <param name="id">Id is used to store and retrieve a help node</param>
        /// <returns>requested HelpNode</returns>
        public IHelpNode10 this[string id] 
        { 
            // The getter throws KeyNotFoundException for an unknown id. It does not return null.
            get {  return HelpNodeChildren[id]; } 
            set
            { 
                // Attaching a child overwrites its Id and ParentId. ParentId is this node's Id at
                // the moment the child is assigned, so set this node's Id before adding children.
                value.Id  = id;
                value.ParentId = Id;
                // A child with no fragment of its own falls back to its key. For example, a child
                // added as this["Upload"] with an empty fragment searches for "Upload".
                value.RegularExpressionFragment = (String.IsNullOrEmpty(value.RegularExpressionFragment))?id:value.RegularExpressionFragment;
                // Assigning to an existing key replaces the earlier child.
                HelpNodeChildren[id] = value;

            }
        }

        /// <summary>
        /// Id of the current HelpNode
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Id of the HelpNode which the current HelpNode is child of
        /// </summary>
        public string ParentId
        {
            get;
            set;
        }

        /// <summary>
        /// HelpNode ID used in the help "html" help file
        /// </summary>
        public string RegularExpressionFragment
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies what type of help
        /// </summary>
        public HelpType HelpType
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies help file id, if this is a Wizard help then it would be "UserAccess_Helpfile"
        /// </summary>
        public string HelpLocationId
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies which context this help would have
        /// </summary>
        public int Context
        {
            get;
            set;
        }


        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Used to enumerate all HelpNode children
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Only the direct children are enumerated, not the whole subtree. The order is the
            // dictionary's order, which is not guaranteed to match the order the children were
            // added.
            return HelpNodeChildren.Values.GetEnumerator();
        }

        #endregion
    }
}
