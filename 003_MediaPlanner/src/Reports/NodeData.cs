/*
 * Builds a tree of name/value nodes for reports. Each node owns a list of children, and nodes are
 * matched by exact name and value equality. InsertChild keeps depths consistent, and the lookup
 * methods search one or two levels below the node they are called on.
 */
using System;
using System.Collections.Generic;

namespace MediaPlanner.Reports
{
	/// <summary>
	/// Report tree node. Its depth is set by InsertChild from the parent's depth.
	/// </summary>
	public class NodeData
	{
		public int depth = 0;
		public string nodeName = string.Empty;
		public string nodeValue = string.Empty;

		public List<NodeData> internalNodes = new List<NodeData>();

		public NodeData()
		{
		}

		public NodeData(string nodeName)
		{
			this.nodeName = nodeName;
		}

		public NodeData(string nodeName, string nodeValue)
		{
			this.nodeName = nodeName;
			this.nodeValue = nodeValue;
		}

		public bool IsEmptyNode
		{
			get
			{
				// A value made only of whitespace also counts as empty.
				return string.IsNullOrEmpty(nodeValue.Trim());
			}
		}	

		public NodeData InsertChild(NodeData data)
		{
			// Only the inserted node is renumbered. Any children it already holds keep their old
			// depths, so subtrees should be filled after insertion. The call returns the same
			// object that was passed in.
			data.depth = depth + 1;
			internalNodes.Add(data);
			return internalNodes[internalNodes.Count - 1];
		}
		public bool ChildNodeExists(NodeData data)
		{
			return internalNodes.Exists(
				delegate(NodeData internalNode)
				{
					// The comparison is ordinal and case-sensitive on both name and value.
					return internalNode.nodeName.Equals(data.nodeName) &&
						internalNode.nodeValue.Equals(data.nodeValue);
				}
			);
		}

		public NodeData GetFirstExistingChildNode(NodeData data)
		{
			// Returns null when no child matches.
			return internalNodes.Find(
				delegate(NodeData internalNode)
				{
					return internalNode.nodeName.Equals(data.nodeName) &&
						internalNode.nodeValue.Equals(data.nodeValue); }
			);
		}

		public NodeData TryToGetNode(string parentNodeName, string childNodeName, string compareChildNodeValue)
		{
			// Searches direct children named parentNodeName. The first one holding a child with
			// the given name and value is returned: the matching parent, not that grandchild.
			List<NodeData> nodes = internalNodes.FindAll(
										delegate(NodeData internalNode)
										{
											return internalNode.nodeName.Equals(parentNodeName);
										}
									);
			foreach (NodeData node in nodes)
			{
				// This local list shadows the field and refers to the candidate's children, not
				// this node's.
				List<NodeData> internalNodes = node.internalNodes;
				NodeData res = internalNodes.Find(
							delegate(NodeData internalNode)
							{
								return internalNode.nodeName.Equals(childNodeName) &&
									internalNode.nodeValue.Equals(compareChildNodeValue);
							}
						);
				if (res != null)
					return node;
			}
			return null;
		}
	}
}
