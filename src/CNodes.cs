/*
 * Component holding a list of Node entries, with an index lookup by reference.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CNodes : MonoBehaviour
{
    public List<Node> nodes;

    /// <summary>
    /// Compares references and returns the first match, or -1 when the node is absent.
    /// </summary>
    public int GetNodeIndex(Node aNode)
    {
        for(int i = 0; i < nodes.Count; i++)
        {
            if(nodes[i] == aNode)
            {
                return i;
            }
        }

        return -1;
    }
}
