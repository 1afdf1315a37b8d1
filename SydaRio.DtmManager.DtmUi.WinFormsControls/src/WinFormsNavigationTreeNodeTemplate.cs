using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// WinForms specific navigation tree node template.
    /// If you implement your own NavigationTreeNode derived control use this class as the
    /// template type when creating your own template.
    /// </summary>
    /// <typeparam name="TNode">The new NavigationTreeNode derived type.</typeparam>
    public class WinFormsNavigationTreeNodeTemplate<TNode> : IWinFormsNavigationTreeNodeTemplate
        where TNode : NavigationTreeNode, new()
    {
        /// <summary>
        /// Creates the navigation tree node.
        /// </summary>
        /// <param name="viewModel">The view model that belongs to the navigation tree node.</param>
        /// <returns>The created navigation tree node.</returns>
        public NavigationTreeNode CreateNavigationTreeNode(NavigationElementViewModel viewModel)
        {
            // The view model is not passed to the node; a new TNode is built through its
            // parameterless constructor each call.
            return new TNode();
        }
    }
}
