/*
 * Serializable list element holding links to its neighbours and a position.
 */
using UnityEngine;


public partial class CNodes
{
    [System.Serializable]
    public class Node
    {
        public Node     next;
        public Node     previous;
        public Vector3  position;
    }
}
