/*
 * Shows departments and colleagues in a tree, keeping only colleagues who hold one of the filter
 * positions and whose name or user name contains the filter text. Once the base build has run, it
 * prunes empty child nodes and can expand the first root.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using AlvaLix.Entities;
using AlvaLix.Common.Nodes;

namespace AlvaLix.Common.Trees
{

    public class SelectColleagueTreeView : DepartAndEmpTreeView
    {
        private IList filterPositions;

        public IList FilterPositions
        {
            get { return filterPositions; }
            set { filterPositions = value; }
        }

        private string filterName;

        public string FilterName
        {
            get { return filterName; }
            set { filterName = value; }
        }

        private bool expandAll;

        public bool NeedExpandAll
        {
            get { return expandAll; }
            set { expandAll = value; }
        }

        protected override void AfterBuildTree(DepartmentNode node)
        {
            base.AfterBuildTree(node);
            // Runs after the base build so that empty child nodes are pruned from the finished
            // tree.
            node.RemoveEmptyChildNode();
            if (expandAll)
            {
                // Expands only the first root node, so it needs at least one root.
                Nodes[0].ExpandAll();
            }
        }

        protected override bool IsVisibe(IColleague colleague)
        {
            bool filterpo = false;
            bool filtername = false;
            // A null or empty position list turns this filter off, so every colleague passes it.
            if (filterPositions != null && filterPositions.Count > 0)
            {
                foreach (IPosition po in colleague.Positions)
                {
                    // Matching uses the list's Contains, so positions compare by their own
                    // equality.
                    if (filterPositions.Contains(po))
                    {
                        filterpo = true;
                        break;
                    }
                }
            }
            else
            {
                filterpo = true;
            }
            if (!string.IsNullOrEmpty(filterName))
            {
                // Case-sensitive substring test; for example, "an" matches "Jane" but not "ANN".
                filtername = colleague.Name.Contains(filterName) ||
                                   (colleague.UserName != null && colleague.UserName.Contains(filterName));
            }
            else
            {
                filtername = true;
            }
            // Both tests must pass for the colleague to be visible.
            if (filterpo)
            {
                return filtername;
            }
            return false;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // SelectColleagueTreeView
            this.ResumeLayout(false);
        }
    }
}
