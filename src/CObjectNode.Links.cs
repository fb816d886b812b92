/*
 * Maintains a doubly linked chain of node components. SetNext and SetPrevious link both sides at
 * once by calling the single-side OnlySet methods on the other node, and the unlink methods clear
 * both sides. Position and rotation come from the transform cached in Awake.
 */
using UnityEngine;

public partial class CObjectNode : MonoBehaviour
{
    public CObjectNode Next
    {
        get { return _next; }
    }

    public CObjectNode Previous
    {
        get { return _previous; }
    }

    private void Awake()
    {
        _transform = transform;
    }

    public void OnlySetNext(CObjectNode aNode)
    {
        _next = aNode;
    }

    public void OnlySetPrevious(CObjectNode aNode)
    {
        _previous = aNode;
    }

    public void SetNext(CObjectNode aNode)
    {
        _next = aNode;
        // Unity's object test skips null or destroyed nodes, so passing null just clears this
        // side.
        if(aNode)
        {
            aNode.OnlySetPrevious(this);
        }
    }

    public void SetPrevious(CObjectNode aNode)
    {
        _previous = aNode;
        if (aNode)
        {
            aNode.OnlySetNext(this);
        }
    }

    public void UnlinkPrevious()
    {
        // Clears the neighbour's pointer back to this node before dropping this side of the link.
        _previous.OnlySetNext(null);
        _previous = null;
    }

    public void UnlinkNext()
    {
        _next.OnlySetPrevious(null);
        _next = null;
    }

    public Vector3 GetPos()
    {
        return _transform.position;
    }

    /// <summary>
    /// Recurses along previous links until it reaches a node with none, so the chain must not loop
    /// back on itself.
    /// </summary>
    public CObjectNode GetFirstNode()
    {
        if (Previous == null)
        {
            return this;
        }

        return Previous.GetFirstNode();
    }

    public CObjectNode GetLastNode()
    {
        if (Next == null)
        {
            return this;
        }

        return Next.GetLastNode();
    }

    public Quaternion GetRotation()
    {
        return _transform.rotation;
    }
}
