/*
 * Link fields serialized for the inspector, plus the transform cached for position and rotation
 * reads.
 */
using UnityEngine;

public partial class CObjectNode : MonoBehaviour
{
    [SerializeField]
    [ReadOnly]
    public CObjectNode _previous;
    [SerializeField]
    [ReadOnly]
    public CObjectNode _next;

    protected Transform _transform;  
}
