/*
 * Rebuilds a TreeView from GroupProvider in two levels: each root group and its direct children.
 * Each node's Text is set to the group name and its Name to the group id as text. The forms read
 * that Name back with int.Parse to act on the selected group.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WelneVik.WorkShop.BusinessLayer;
namespace WelneVik.WorkShop.PhoneBook
{
    public class TreeOfGroups
    {
        public static void BindGroups(ref TreeView treeofgroups)
        {
            // clear the tree
            treeofgroups.Nodes.Clear();
            // add roots to the tree with their childs
            GroupInfo[] roots = GroupProvider.Instance().GetRoots();
            foreach (GroupInfo group in roots)
            {
                // add the root to the tree
                TreeNode root= new TreeNode();
                // A root's children are gathered here and added in one AddRange before the root
                // joins the tree.
                List<TreeNode > childNodes=new List<TreeNode>();
                root.Text = group.Name;
                root.Name = group.AutoId.ToString();
                // get childs of the  root
                GroupInfo[] childs = GroupProvider.Instance().GetChilds(group.AutoId);
                foreach (GroupInfo child in childs)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Text = child.Name;
                    childNode.Name = child.AutoId.ToString();
                    childNodes.Add(childNode);

                }
                root.Nodes.AddRange(childNodes.ToArray());
                treeofgroups.Nodes.Add(root);
            }
            // Expanding all nodes shows every child without the user opening each root.
            treeofgroups.ExpandAll();
        }
    }
}
