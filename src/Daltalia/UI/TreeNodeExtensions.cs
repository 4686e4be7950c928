/*
 * Edits and searches a node's children by copying ChildNodes into a list, changing the copy and
 * assigning it back, so the ChildNodes setter does the reparenting. Name lookup checks NodeName on
 * direct children only, and path lookup repeats that once per path segment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;

namespace Daltalia.UI
{
	public static class TreeNodeExtensions
	{
		public static void AddNode(this TreeNode thisNode, TreeNode childNode)
		{
			var items = thisNode.ChildNodes.ToList();
			// Skips duplicates; if the child is already present, the same sequence is assigned
			// back and the setter returns without changing anything.
			if(!items.Contains(childNode))
			{ 
				items.Add(childNode);
			}
			thisNode.ChildNodes = items;
		}

		public static void RemoveNode(this TreeNode thisNode, TreeNode childNode)
		{
			var items = thisNode.ChildNodes.ToList();
			items.Remove(childNode);
			thisNode.ChildNodes = items;
		}

		public static void MoveUp(this TreeNode thisNode)
		{
			if (thisNode.Parent == null)
			{
				return;
			}

			var items = thisNode.Parent.ChildNodes.ToList();

			// IndexOf gives -1 when the node is not in its parent's list, and the check below
			// treats that like the first position.
			int index = items.IndexOf(thisNode);

			// We checkout if we aren't a first child node or no child at all
			if (index <= 0)
			{
				return;
			}

			items.Remove(thisNode);

			// Example: children [A,B,C], moving C up: index 2, C is removed, then reinserted at 1,
			// giving [A,C,B].
			items.Insert(index - 1, thisNode);

			thisNode.Parent.ChildNodes = items;
		}
		
		public static TreeNode FindNode(this TreeNode thisNode, string pathName, char separator)
		{
			var nodeNames = pathName.Split(new char[]{ separator });

			if(nodeNames.Length == 0)
			{
				return null;
			}

			TreeNode currentNode = thisNode;

			// Example: path "a/b" with separator '/' finds child a, then a's child b; any missing
			// segment returns null.
			foreach(var nodeName in nodeNames)
			{
				var node = currentNode.FindNode(nodeName);
				if(node == null)
				{
					return null;
				}

				currentNode = node;
			}

			return currentNode;
		}

		public static TreeNode FindNode(this TreeNode thisNode, string nodeName)
		{
			foreach (var childNode in thisNode.ChildNodes)
			{
				if (childNode.NodeName == nodeName)
				{
					return childNode;
				}
			}

			return null;
		}

		public static void MoveDown(this TreeNode thisNode)
		{
			if (thisNode.Parent == null)
			{
				return;
			}

			var items = thisNode.Parent.ChildNodes.ToList();

			int index = items.IndexOf(thisNode);

			if (index >= items.Count - 1)
			{
				return;
			}

			items.Remove(thisNode);

			items.Insert(index + 1, thisNode);

			thisNode.Parent.ChildNodes = items;
		}
	}
}
