/*
 * Draws editor gizmos for a linked node. A green sphere inside a red wire sphere marks the node,
 * and a white line runs to the next node. Thin blue plates, set 0.2 units out toward each
 * neighbour, mark the links.
 */
using UnityEngine;

public partial class CObjectNode : MonoBehaviour
{
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, .1f);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, .2f);
        if (Next)
        {
            Gizmos.color = Color.white;
            Gizmos.DrawLine(transform.position, Next.transform.position);

            Gizmos.color = Color.blue;
            Vector3 dir = Next.transform.position - transform.position;
            dir.Normalize();
            // Shortens the unit direction to 0.2 so the marker is centred on the surface of the
            // 0.2-radius wire sphere.
            dir *= .2f;
            // Scale (0.01, 0.1, 0.1) makes a thin square plate. LookRotation aims it along the
            // link, and the extra 45 degrees about x turns it into a diamond pointing along the
            // link.
            DrawCube(transform.position + dir, Quaternion.LookRotation(dir) * Quaternion.Euler(Vector3.right * 45), Vector3.right * .01f + (Vector3.forward + Vector3.up) * .1f);
        }
        if (Previous)
        {
            Gizmos.color = Color.blue;
            Vector3 dir = Previous.transform.position - transform.position;
            dir.Normalize();
            dir *= .2f;
            DrawCube(transform.position + dir, Quaternion.LookRotation(dir) * Quaternion.Euler(Vector3.right * 45), Vector3.right * .01f + (Vector3.forward + Vector3.up) * .1f);
        }
    }

    private void DrawCube(Vector3 aPosition, Quaternion aRotation, Vector3 aScale)
    {
        Matrix4x4 cubeTransform = Matrix4x4.TRS(aPosition, aRotation, aScale);
        Matrix4x4 oldGizmosMatrix = Gizmos.matrix;

        // Multiplies onto the current matrix so the unit cube lands in whatever space is already
        // set; restoring the old matrix afterward keeps later gizmos unaffected.
        Gizmos.matrix *= cubeTransform;

        Gizmos.DrawCube(Vector3.zero, Vector3.one);

        Gizmos.matrix = oldGizmosMatrix;
    }
}
