/*
 * Shows a NavigationViewModel as a WinForms tree. A shared template makes one NavigationTreeNode
 * per element, and each node keeps its text in step with its element's Label. Selecting a node
 * calls Activate on its element. When the view model reports an activated element, the control
 * finds and selects the matching node, and the _selecting flag stops that selection from
 * activating the element again. Attaching subscribes and builds the nodes; releasing or disposing
 * unsubscribes the control and every node, then empties the tree.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Creates the tree node for a navigation element.
    /// </summary>
    public interface IWinFormsNavigationTreeNodeTemplate
    {
        /// <summary>
        /// The template only creates the node; NavigationTreeControl attaches the element to it
        /// afterwards.
        /// </summary>
        NavigationTreeNode CreateNavigationTreeNode(NavigationElementViewModel viewModel);
    }

    /// <summary>
    /// Tree node showing the label of a navigation element.
    /// </summary>
    public class NavigationTreeNode : TreeNode, IDtmUiArea<NavigationElementViewModel>
    {
        public NavigationElementViewModel ViewModelElement { get; private set; }

        /// <summary>
        /// Releasing first means a second attach moves the subscription instead of leaving the node
        /// subscribed to two elements.
        /// </summary>
        public void AttachViewModelElement(NavigationElementViewModel viewModelElement)
        {
            this.ReleaseViewModelElement();
            this.ViewModelElement = viewModelElement;
            viewModelElement.PropertyChanged += this.HandlePropertyChanged;
            this.Text = viewModelElement.Label;
        }

        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                this.ViewModelElement.PropertyChanged -= this.HandlePropertyChanged;
                this.ViewModelElement = null;
            }
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is matched against the one NavigationElementViewModel passes to
            // SetProperty; other property changes leave the node text as it is.
            if (e.PropertyName == "Label")
            {
                this.Text = this.ViewModelElement.Label;
            }
        }
    }

    /// <summary>
    /// Tree of the navigation elements; selecting a node activates its element, and an element activated
    /// elsewhere selects its node.
    /// </summary>
    public class NavigationTreeControl : UserControl, IDtmUiArea<NavigationViewModel>
    {
        /// <summary>
        /// Static, so one template serves every tree control.
        /// </summary>
        private static readonly IWinFormsNavigationTreeNodeTemplate NodeTemplate = new WinFormsNavigationTreeNodeTemplate<NavigationTreeNode>();
        /// <summary>
        /// HideSelection off keeps the active node highlighted after the tree loses focus.
        /// </summary>
        private readonly TreeView _treeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = BorderStyle.None };
        /// <summary>
        /// True only while HandleNavigationElementActivated sets SelectedNode itself. Without it,
        /// that selection would call Activate again and raise the activation event once more.
        /// </summary>
        private bool _selecting;

        public NavigationTreeControl()
        {
            this.Controls.Add(_treeView);
            _treeView.AfterSelect += this.HandleAfterSelect;
        }

        [Browsable(false)]
        public NavigationViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(NavigationViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new System.ArgumentNullException("viewModelElement");
            }

            // Old subscriptions and nodes go before the new model is wired up, so no handler stays
            // on the previous model.
            this.ReleaseViewModelElement();
            this.ViewModelElement = viewModelElement;
            viewModelElement.PropertyChanged += this.HandlePropertyChanged;
            viewModelElement.NavigationElementActivated += this.HandleNavigationElementActivated;
            this.BuildNodes();
        }

        public void ReleaseViewModelElement()
        {
            if (this.ViewModelElement != null)
            {
                this.ViewModelElement.PropertyChanged -= this.HandlePropertyChanged;
                this.ViewModelElement.NavigationElementActivated -= this.HandleNavigationElementActivated;
                this.ViewModelElement = null;
            }
            // Each node is released before the tree is cleared, so no element keeps a handler
            // pointing at a removed node.
            this.ReleaseNodes(_treeView.Nodes);
            _treeView.Nodes.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseViewModelElement();
            }
            base.Dispose(disposing);
        }

        private void BuildNodes()
        {
            this.ReleaseNodes(_treeView.Nodes);
            _treeView.Nodes.Clear();
            // Runs only from AttachViewModelElement and HandlePropertyChanged, where
            // ViewModelElement is set.
            this.AddNodes(_treeView.Nodes, this.ViewModelElement.RootElements);
            _treeView.ExpandAll();
        }

        private void AddNodes(TreeNodeCollection nodes, IEnumerable<NavigationElementViewModel> elements)
        {
            foreach (var element in elements)
            {
                // Depth first: each node joins its parent collection before its own children are
                // added under it.
                var node = NodeTemplate.CreateNavigationTreeNode(element);
                node.AttachViewModelElement(element);
                nodes.Add(node);
                this.AddNodes(node.Nodes, element.ChildItems);
            }
        }

        private void ReleaseNodes(TreeNodeCollection nodes)
        {
            // Children are released before their parent. Nodes that are not NavigationTreeNodes
            // are skipped, but their children are still visited.
            foreach (TreeNode node in nodes)
            {
                this.ReleaseNodes(node.Nodes);
                var navigationNode = node as NavigationTreeNode;
                if (navigationNode != null)
                {
                    navigationNode.ReleaseViewModelElement();
                }
            }
        }

        /// <summary>
        /// Depth-first search that returns the first node holding the element, or null when no node
        /// does.
        /// </summary>
        private NavigationTreeNode FindNode(TreeNodeCollection nodes, NavigationElementViewModel element)
        {
            foreach (TreeNode node in nodes)
            {
                var navigationNode = node as NavigationTreeNode;
                if (navigationNode != null && navigationNode.ViewModelElement == element)
                {
                    return navigationNode;
                }
                var found = this.FindNode(node.Nodes, element);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void HandleAfterSelect(object sender, TreeViewEventArgs e)
        {
            var node = e.Node as NavigationTreeNode;
            // Ignores selections made by the control itself, nodes of other types, and nodes
            // already released.
            if (!_selecting && node != null && node.ViewModelElement != null)
            {
                node.ViewModelElement.Activate();
            }
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            var node = this.FindNode(_treeView.Nodes, e.Element);
            // The selection is skipped when the node is already selected, so AfterSelect does not
            // fire for no change.
            if (node != null && _treeView.SelectedNode != node)
            {
                _selecting = true;
                try
                {
                    _treeView.SelectedNode = node;
                }
                finally
                {
                    // finally clears the flag even if setting the selection throws, so later user
                    // selections still activate.
                    _selecting = false;
                }
            }
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty or null name means all properties changed, so the tree is rebuilt. Changes
            // to an element's ChildItems raise "ChildItems" on that element, which this control
            // does not watch.
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "RootElements")
            {
                this.BuildNodes();
            }
        }
    }
}
