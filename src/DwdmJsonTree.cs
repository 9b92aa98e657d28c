/*
 * Turns a JSON string into the nodes of an ASP.NET TreeView. BindTreeView fills the view's top
 * level and AddTreeChildNode fills one node's children. Both hand every nested object or array on
 * to AddTreeChildNode as JSON text, so the recursion follows the depth of the JSON. IsJOjbect and
 * IsJArray tell the two kinds of text apart by trying to parse them.
 */
using System;

namespace DbSql
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Web.UI.WebControls;
    public class DwdmJsonTree
    {
        /// <summary>
        /// Replaces the content of treeView with the tree of strJson. For
        /// {"a":{"b":1},"c":[1,{"d":2}]} the top nodes are "a", with child "b:1", and "c", with
        /// children "1" and an empty-text node whose child is "d:2".
        /// </summary>
        public static void BindTreeView(TreeView treeView, string strJson)
        {
            // Clearing first makes each call rebuild the view instead of adding to an earlier
            // binding.
            treeView.Nodes.Clear();
            // No text parses both as an object and as an array, so at most one of the two branches
            // runs. Scalar or unparseable text leaves the view empty.
            if (IsJOjbect(strJson))
            {
                foreach (var item in (JObject)JsonConvert.DeserializeObject(strJson))
                {
                    // The exact type test keeps JValue scalars out of this branch. Object and
                    // array values get a node titled by the key alone, with children built from
                    // the value's JSON text.
                    if (item.Value.GetType() == typeof(JObject))
                    {
                        TreeNode treenode = new TreeNode(item.Key);
                        AddTreeChildNode(ref treenode, item.Value.ToString());
                        treeView.Nodes.Add(treenode);
                    }

                    else if (item.Value.GetType() == typeof(JArray))
                    {
                        TreeNode treenode = new TreeNode(item.Key);
                        AddTreeChildNode(ref treenode, item.Value.ToString());
                        treeView.Nodes.Add(treenode);
                    }
                    else
                    {
                        // Scalars show key and value joined by a colon, such as "b:1". A string
                        // value appears without its JSON quotes, and a JSON null gives "a:".
                        TreeNode treenode = new TreeNode(item.Key + ":" + item.Value.ToString());
                        treeView.Nodes.Add(treenode);
                    }
                }
            }

            if (IsJArray(strJson))
            {
                foreach (var j in (JArray)JsonConvert.DeserializeObject(strJson))
                {
                    // An object element gets empty text and one child per property. Any other
                    // element, a nested array included, shows its JSON text and has no children.
                    JObject objitem = j as JObject;
                    TreeNode listnode = new TreeNode(objitem == null ? j.ToString() : "");
                    foreach (var item in objitem ?? new JObject())
                    {
                        if (item.Value.GetType() == typeof(JObject))
                        {
                            TreeNode treenode = new TreeNode(item.Key);
                            AddTreeChildNode(ref treenode, item.Value.ToString());
                            listnode.ChildNodes.Add(treenode);
                        }

                        else if (item.Value.GetType() == typeof(JArray))
                        {
                            TreeNode treenode = new TreeNode(item.Key);
                            AddTreeChildNode(ref treenode, item.Value.ToString());
                            listnode.ChildNodes.Add(treenode);
                        }
                        else
                        {
                            TreeNode treenode = new TreeNode(item.Key + ":" + item.Value.ToString());
                            listnode.ChildNodes.Add(treenode);
                        }
                    }
                    treeView.Nodes.Add(listnode);
                }

            }
            // Opens every level so the whole structure is visible after binding.
            treeView.ExpandAll();
        }

        /// <summary>
        /// Adds the tree of value under parantNode by the same rules as BindTreeView, calling
        /// itself for each nested object or array. The ref parameter needs a variable from the
        /// caller, but the method only adds children and never assigns a new node to it.
        /// </summary>
        public static void AddTreeChildNode(ref TreeNode parantNode, string value)
        {
            if (IsJOjbect(value))
            {
                foreach (var subItem in (JObject)JsonConvert.DeserializeObject(value))
                {
                    if (subItem.Value.GetType() == typeof(JObject))
                    {
                        TreeNode subtreenode = new TreeNode(subItem.Key);
                        AddTreeChildNode(ref subtreenode, subItem.Value.ToString());
                        parantNode.ChildNodes.Add(subtreenode);
                    }
                    else if (subItem.Value.GetType() == typeof(JArray))
                    {
                        TreeNode subtreenode = new TreeNode(subItem.Key);
                        AddTreeChildNode(ref subtreenode, subItem.Value.ToString());
                        parantNode.ChildNodes.Add(subtreenode);
                    }
                    else
                    {
                        TreeNode subtreenode = new TreeNode(subItem.Key + ":" + subItem.Value.ToString());
                        parantNode.ChildNodes.Add(subtreenode);
                    }
                }
            }
            if (IsJArray(value))
            {
                foreach (var j in (JArray)JsonConvert.DeserializeObject(value))
                {
                    JObject objitem = j as JObject;
                    TreeNode listnode = new TreeNode(objitem == null ? j.ToString() : "");
                    parantNode.ChildNodes.Add(listnode);
                    foreach (var item in objitem ?? new JObject())
                    {
                        if (item.Value.GetType() == typeof(JObject))
                        {
                            TreeNode treenode = new TreeNode(item.Key);
                            AddTreeChildNode(ref treenode, item.Value.ToString());
                            listnode.ChildNodes.Add(treenode);
                        }

                        else if (item.Value.GetType() == typeof(JArray))
                        {
                            TreeNode treenode = new TreeNode(item.Key);
                            AddTreeChildNode(ref treenode, item.Value.ToString());
                            listnode.ChildNodes.Add(treenode);
                        }
                        else
                        {
                            TreeNode treenode = new TreeNode(item.Key + ":" + item.Value.ToString());
                            listnode.ChildNodes.Add(treenode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether value parses as a JSON object. Any exception thrown while parsing yields
        /// false instead of propagating.
        /// </summary>
        public static bool IsJOjbect(string value)
        {
            try
            {
                JObject.Parse(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The same test for a JSON array, so object text returns false here.
        /// </summary>
        public static bool IsJArray(string value)
        {
            try
            {
                JArray.Parse(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
