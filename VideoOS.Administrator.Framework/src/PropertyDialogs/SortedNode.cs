/*
 * Tree-view node carrying a Priority value and a separate SubNodes list.
 */
namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    public class SortedNode:Aga.Controls.Tree.Node
    {
        public int Priority { get;set;}
        public FrameTreeNodeList SubNodes = new FrameTreeNodeList();
    }
}
